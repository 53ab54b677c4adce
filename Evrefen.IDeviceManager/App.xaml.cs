/*
 * Configures process-wide HTTPS settings, registers the process with Windows restart and recovery,
 * and sets up two exit paths that each start a fresh copy of the entry executable. A RestartApp
 * message starts the copy and then shuts down normally. Any unhandled exception is logged, starts
 * the copy and ends the process with exit code 1.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Unity;

namespace Evrefen.iDeviceManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            Strings.Resources.Culture = CultureInfo.CurrentUICulture;
            ServicePointManager.DefaultConnectionLimit = int.MaxValue;
            ServicePointManager.CheckCertificateRevocationList = false;
            // Accepts a server certificate only when the TLS handshake reported no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // Only TLS 1.2 and 1.1 are offered, so older protocols are refused.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;

            RestartManager.RegisterApplicationForRestart();
            RestartManager.RegisterForRecovery();

            // The lockdown repair window and the settings reset ask for a restart: a new instance
            // starts and this one ends.
            ViewModelLocator.UnityContainer.Resolve<IMessagingService>().Subscribe(this, message =>
            {
                if (message.Notification == Notification.RestartApp)
                {
                    RestartManager.Recover();
                    Shutdown();
                }
            }, true);

            // Recover must run before Environment.Exit, because Exit ends the process at once
            // without normal WPF shutdown.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                                                          {
                                                              ViewModelLocator.UnityContainer.Resolve<ILogging>().Error("Fatal application crash", e.ExceptionObject as Exception);

                                                              RestartManager.Recover();

                                                              Environment.Exit(1);
                                                          };
        }
    }
}
