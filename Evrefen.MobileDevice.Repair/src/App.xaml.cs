using System;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Windows;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Repair.MVVM;
using Evrefen.MobileDevice.Repair.Strings;
using Evrefen.MobileDevice.Repair.ViewModels;
using Unity;

namespace Evrefen.MobileDevice.Repair
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		public App()
		{
			Strings.Resources.Culture = CultureInfo.CurrentUICulture;

			ServicePointManager.DefaultConnectionLimit = int.MaxValue;
			ServicePointManager.CheckCertificateRevocationList = false;
			ServicePointManager.ServerCertificateValidationCallback +=
				(sender, certificate, chain, errors) =>
				{
					return errors == SslPolicyErrors.None;
				};
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;

			AppDomain.CurrentDomain.UnhandledException += (s, e) =>
			{
				var logging = ViewModelLocator.UnityContainer.Resolve<ILogging>();
				logging.Error("Fatal application crash", e.ExceptionObject as Exception);
				Environment.Exit(1);
			};
		}

		[System.STAThreadAttribute()]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public static void Main()
		{
			var splashScreen = new SplashScreen("assets/idm-mobilerepair-splashscreen.png");
			splashScreen.Show(true);
			var app = new Evrefen.MobileDevice.Repair.App();
			app.InitializeComponent();
			app.Run();
		}
	}
}
