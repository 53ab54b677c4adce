/*
 * Repairs the Apple mobile device Windows service: it stops the service, moves its Lockdown folder
 * under the common application data directory aside to Lockdown.old, and starts the service again.
 * It also reports whether that service is installed or running. Each step finds the service anew
 * by enumerating all services, so nothing is cached between calls. The order stop, move, start
 * matters: the folder is moved only after the service reports Stopped.
 */
using Evrefen.Diagnostics;
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.MobileDevice.AMD
{
    public sealed class AmdRepairService : IRepairService, IAmdService
    {
        private const string AmdServiceName = "Apple Mobile Device Service";
        private readonly ILogging _logging;

        public AmdRepairService(ILogging logging)
        {
            _logging = logging;
        }

        /// <summary>
        /// Blocks the caller until the task ends, 20 seconds pass or the token is cancelled. A
        /// timeout goes unreported because the bool that Wait returns is discarded.
        /// </summary>
        void IRepairService.StartAsync(CancellationToken token)
        {
            Task.Factory.StartNew(
                () =>
                {
                    try
                    {
                        // With no such service there is nothing to stop or restart, so the
                        // Lockdown folder is left untouched as well.
                        if (!this.ExistsService(AmdServiceName))
                        {
                            return;
                        }

                        this.StopService(AmdServiceName);

                        this.RenameLockdownFolder();

                        this.StartService(AmdServiceName);
                    }
                    catch (Exception exception)
                    {
                        _logging.Error(exception);
                        // Rethrowing after logging faults the task, so the Wait below throws an
                        // AggregateException instead of returning.
                        throw;
                    }
                },
                token)
                .Wait((int)TimeSpan.FromSeconds(20).TotalMilliseconds, token);
        }

        bool IAmdService.IsInstalled() => ExistsService(AmdServiceName);

        /// <summary>
        /// A missing service yields null, which never equals Running, so this returns false.
        /// </summary>
        bool IAmdService.IsRunning() => GetService(AmdServiceName)?.Status == ServiceControllerStatus.Running;

        private void RenameLockdownFolder()
        {
            string lockdownPath = this.GetLockdownPath();
            string oldLockdownPath = lockdownPath + ".old";

            // The old copy is removed first because Directory.Move fails when the destination
            // exists. For example, ...\Apple\Lockdown becomes ...\Apple\Lockdown.old and replaces
            // any earlier copy.
            this.DeleteFolderPath(oldLockdownPath);

            // With no Lockdown folder, only the stale .old copy is removed.
            if (Directory.Exists(lockdownPath))
            {
                Directory.Move(lockdownPath, oldLockdownPath);
            }
        }

        private void DeleteFolderPath(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        private string GetLockdownPath()
        {
            var commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var lockdownPath = Path.Combine(commonApplicationData, "Apple\\Lockdown");

            return lockdownPath;
        }

        private ServiceController GetService(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();

            // Compares ServiceName, not the display name, ignoring case; returns null if nothing
            // matches.
            return services.FirstOrDefault(s => string.Equals(s.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
        }

        private void StopService(string serviceName)
        {
            ServiceController service = this.GetService(serviceName);
            if (service != null && service.CanStop)
            {
                // Stop sends the request, then this waits for the service to reach Stopped
                // before the folder move.
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped);
            }
        }

        private void StartService(string serviceName)
        {
            ServiceController service = this.GetService(serviceName);
            // Starts the service only if it is not already running; a missing service is skipped
            // by the null-conditional call.
            if (service?.Status != ServiceControllerStatus.Running)
            {
                service?.Start();
            }
        }

        private bool ExistsService(string serviceName)
        {
            ServiceController service = this.GetService(serviceName);

            return service != null;
        }
    }
}
