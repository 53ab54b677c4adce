/*
 * Runs one external device tool at a time and turns its console output into a FinishResult.
 * StartAsync waits on a static semaphore shared by every instance, picks the restore or backup2
 * executable, kills any running process of that name and starts a new one with redirected output.
 * Each non-empty stdout line goes to the caller's delegate, whose return value replaces the
 * current result until one comes back completed. Stderr lines are only logged. After the process
 * exits or the timeout ends, the exit code or the timeout can override the parsed status.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice.Backup.Dtos;

namespace Evrefen.MobileDevice.Backup
{
    internal sealed class CommandExecutor
    {
        /// <summary>
        /// Static, so commands from every service in the process that uses CommandExecutor run one
        /// after another.
        /// </summary>
        private static readonly SemaphoreSlim CommandExecutionLock = new SemaphoreSlim(1, 1);
        private const string DeviceBackup2FileName = "idevicebackup2.exe";
        private const string DeviceRestoreFileName = "idevicerestore.exe";
        private readonly ILogging _logging;

        internal CommandExecutor(ILogging logging)
        {
            _logging = logging;
        }
        
        internal async Task<FinishResult> StartAsync(Command command, Func<string, FinishResult> messageDelegate)
        { 
            bool lockTaken = false;
            try
            {
                // If the lock is not taken within the timeout, the command fails without running,
                // and the finally block releases nothing.
                lockTaken = await CommandExecutionLock.WaitAsync(command.ExecutionTimeout);
                if (!lockTaken)
                {
                    return new FinishResult { Status = ParseResult.Failed };
                }
                string exePath;
                if (command.Service == CommandService.Restore)
                {
                    exePath = GetDeviceRestoreFilePath();
                }
                else
                {
                    exePath = GetDeviceBackup2FilePath();
                }
                // Every process with the tool's name is killed before the new run begins,
                // including processes this class did not start.
                KillRunningProcesses(exePath);
                FinishResult status = new FinishResult();

                ProcessStartInfo startInfo = new ProcessStartInfo(exePath, command.Arguments)
                {
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    RedirectStandardInput = true
                };
                var process = new Process
                {
                    StartInfo = startInfo,
                    EnableRaisingEvents = true
                };
                process.ErrorDataReceived += (sender, args) =>
                {
                    if (string.IsNullOrEmpty(args.Data))
                    {
                        return;
                    }
                    _logging.Error(args.Data);
                };
                process.OutputDataReceived += (sender, args) =>
                {
                    // Once a completed result has been returned, later lines are ignored and the
                    // result is no longer replaced.
                    if (string.IsNullOrEmpty(args.Data) || status.Completed)
                    {
                        return;
                    }
                    _logging.Debug(args.Data);
                    status = messageDelegate.Invoke(args.Data);
                };
                process.Start();
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();
                
                // The same ExecutionTimeout bounds both the lock wait and the process run; 20
                // minutes becomes 1200000 ms.
                Task<Tuple<bool, int>> waitForExitTask = WaitForExitAsync(process, command.ExecutionTimeout.TotalMilliseconds);
                // Waits until the process exits and its output is handled, or its timeout elapses.
                Tuple<bool, int> waitForExitResult = await waitForExitTask;
                // Item1 is false when the process was still running after the timeout.
                if (waitForExitResult.Item1)
                {
                    status.Completed = true;
                    // A normal exit always marks the result completed. A non-zero code outside
                    // ValidErrorCodes overrides the parsed status with UnexpectedProcessExit,
                    // while zero is always accepted.
                    if (waitForExitResult.Item2 != 0 && !command.ValidErrorCodes.Contains(waitForExitResult.Item2))
                    {                                                
                        status.Status = ParseResult.UnexpectedProcessExit;
                    }
                }
                else if (!status.Completed)
                {
                    // After a timeout, a result the parser already completed keeps its status; any
                    // other result becomes Failed.
                    status.Status = ParseResult.Failed;
                }
                return status;
            }
            finally
            {
                // Also reached when the executable lookup throws, so the lock is released on that
                // path too.
                if (lockTaken)
                {
                    CommandExecutionLock.Release();
                }
            }
        }

        private static void KillRunningProcesses(string exePath)
        {
            string exeName = Path.GetFileNameWithoutExtension(exePath);
            foreach (var process in Process.GetProcessesByName(exeName))
            {
                process.Kill();
            }
        }

        private static Task<Tuple<bool, int>> WaitForExitAsync(Process process, double timeoutMilliseconds)
        {
            return Task.Run(() =>
            {
                // A process still running after the timed wait is killed.
                if (!process.WaitForExit((int) timeoutMilliseconds))
                {
                    process.Kill();
                    return new Tuple<bool, int>(false, -1);
                }
                // Calling WaitForExit without a timeout, after the timed call has returned true,
                // makes Process wait until the redirected output streams reach their end.
                process.WaitForExit();
                return new Tuple<bool, int>(true, process.ExitCode);
            });
        }

        private static string GetDeviceBackup2FilePath()
        {
            return GetDeviceServiceFilePath(DeviceBackup2FileName);
        }

        private static string GetDeviceRestoreFilePath()
        {
            return GetDeviceServiceFilePath(DeviceRestoreFileName);
        }

        private static string GetDeviceServiceFilePath(string serviceFileName)
        {
            // Searches the working directory and all its subdirectories. It takes the first match
            // whose path contains x64 on a 64-bit OS and x86 otherwise; no match throws
            // MobileDeviceBackupException.
            string[] files = Directory.GetFiles(Environment.CurrentDirectory, serviceFileName, SearchOption.AllDirectories);
            string filePath; 
            if (Environment.Is64BitOperatingSystem)
            {
                filePath = files.FirstOrDefault(p => p.Contains("x64"));
            }
            else
            {
                filePath = files.FirstOrDefault(p => p.Contains("x86"));
            }
            if (filePath == null)
            {
                throw new MobileDeviceBackupException(MobileDeviceBackupError.BackupCommandFailed, $"The {serviceFileName} file could not be found in directory {Environment.CurrentDirectory} and their sub directories.");
            }
            return filePath;
        }
    }
}
