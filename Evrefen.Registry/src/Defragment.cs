/*
 * Start records the caller's synchronization context and culture, sets the running flag and starts
 * Run on a new background thread. Run reads the hive list, enables the backup and restore
 * privileges, then calls Compact for each hive in turn, raising status, error and progress events
 * through Raise. Compact works out the hive's root and subkey from its display name, saves it to a
 * stamped .new file and queues the replacement only when that file is smaller. The running flag
 * and the captured context are shared between the caller's thread and the worker thread, and
 * DefragFinish is raised after the flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Registry
{
    /// <summary>
    /// Compacts the registry hives of the hive list: each hive is saved to a new file through
    /// RegSaveKeyEx, which leaves out the unused space, and where that file is smaller it replaces
    /// the hive at the next start of Windows (RegReplaceKey). Runs on a background thread; the
    /// events come on the thread that called Start when that thread has a synchronization context
    /// (a form), otherwise on the background thread.
    /// </summary>
    public class Defragment
    {
        /// <summary>
        /// This option lets RegOpenKeyEx open a key through the backup privilege instead of the
        /// key's access list, which is why Run enables SeBackupPrivilege before any Compact.
        /// </summary>
        private const int REG_OPTION_BACKUP_RESTORE = 0x4;
        private const int KEY_READ = 0x20019;
        private const int REG_LATEST_FORMAT = 2;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x20;
        private const int TOKEN_QUERY = 0x8;
        private const int SE_PRIVILEGE_ENABLED = 0x2;
        /// <summary>
        /// The unchecked cast is needed because these values exceed int.MaxValue; new IntPtr(int)
        /// sign-extends them on 64-bit, as the predefined handles expect.
        /// </summary>
        private static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));
        private static readonly IntPtr HKEY_USERS = new IntPtr(unchecked((int)0x80000003));

        // One LUID_AND_ATTRIBUTES; the LUID follows the count at offset 4.
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct TOKEN_PRIVILEGES
        {
            public int PrivilegeCount;
            /// <summary>
            /// LookupPrivilegeValue writes the LUID directly into this field through its out
            /// parameter.
            /// </summary>
            public long Luid;
            public int Attributes;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, IntPtr returnLength);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string subKey, int options, int samDesired, out IntPtr result);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegSaveKeyEx(IntPtr hKey, string file, IntPtr securityAttributes, int flags);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegReplaceKey(IntPtr hKey, string subKey, string newFile, string oldFile);

        [DllImport("advapi32.dll")]
        private static extern int RegCloseKey(IntPtr hKey);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Set by Start on the caller's thread; null when that thread has no context, and then
        /// Raise invokes handlers on the worker thread.
        /// </summary>
        private SynchronizationContext _context;
        /// <summary>
        /// Volatile because Start sets it on one thread while Run clears it on the worker thread,
        /// and IsRunning may be read from either.
        /// </summary>
        private volatile bool _isRunning;

        public event EventHandler DefragFinish;
        public event EventHandler<RegistryExceptionEventArgs> DefragException;
        public event EventHandler<ProcessHiveEventArgs> Progress;
        public event StringReturnEventHandler SetStatusText;

        public Defragment()
            : this(CultureInfo.CurrentUICulture)
        {
        }

        public Defragment(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
        }

        public CultureInfo CultureInfo { get; set; }

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        /// <summary>
        /// Starts the compaction. A failure of the whole run or of one hive raises DefragException;
        /// DefragFinish ends every run.
        /// </summary>
        public void Start(CultureInfo cultureInfo)
        {
            // A second Start during a run throws on the calling thread and does not go through the
            // DefragException event.
            if (IsRunning)
                throw new DefragException("Defragmentation is already running.");
            // A null argument keeps the current culture; the parameterless Start passes
            // CultureInfo itself, so nothing changes.
            CultureInfo = cultureInfo ?? CultureInfo;
            _context = SynchronizationContext.Current;
            _isRunning = true;
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            // With no culture, the thread keeps its default culture.
            if (CultureInfo != null)
            {
                thread.CurrentCulture = CultureInfo;
                thread.CurrentUICulture = CultureInfo;
            }
            thread.Start();
        }

        public void Start()
        {
            Start(CultureInfo);
        }

        private void Run()
        {
            try
            {
                // A null or empty list counts as a failure of the whole run: the outer catch
                // raises DefragException, then DefragFinish follows.
                List<RegHive> hives = RegHive.GetRegHives();
                if (hives == null || hives.Count == 0)
                    throw new DefragException("The registry hives could not be read.");
                try
                {
                    // Backup rights are needed to open and save the hives and restore rights to
                    // replace them. Any failure is rewrapped, so the event carries the rights
                    // message with the Win32 error as inner exception.
                    EnablePrivilege("SeBackupPrivilege");
                    EnablePrivilege("SeRestorePrivilege");
                }
                catch (Exception ex)
                {
                    throw new DefragException("The registry hives can't be saved and replaced: administrator rights on Windows are needed.", ex);
                }
                // One 14-digit stamp for the whole run, so every .new and .old file of this run
                // shares the same suffix.
                string stamp = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                for (int i = 0; i < hives.Count; i++)
                {
                    RegHive regHive = hives[i];
                    // If Compact throws, SizeAfter stays 0.
                    Hive hive = new Hive { Name = regHive.Name, DisplayName = regHive.DisplayName, FileName = regHive.FileName, SizeBefore = regHive.Size };
                    // regHive is declared inside the loop, so each posted callback keeps its own
                    // hive even when it runs after the loop has moved on.
                    Raise(state => SetStatusText?.Invoke(this, new StringReturnEventArgs(regHive.DisplayName)));
                    try
                    {
                        hive.SizeAfter = Compact(regHive, stamp);
                    }
                    catch (Exception ex)
                    {
                        // The hive keeps its file (SizeAfter 0: no result); the next hive goes on.
                        Trace.WriteLine(null, TraceLevel.Warning, ex, regHive.DisplayName);
                        Raise(state => DefragException?.Invoke(this, new RegistryExceptionEventArgs(ex)));
                    }
                    // Copied into a loop-local because i changes before a posted callback runs;
                    // the third hive reports 3.
                    int value = i + 1;
                    Raise(state => Progress?.Invoke(this, new ProcessHiveEventArgs(value, 0, hives.Count, hive)));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
                Raise(state => DefragException?.Invoke(this, new RegistryExceptionEventArgs(ex)));
            }
            finally
            {
                // Cleared before DefragFinish is raised, so a DefragFinish handler can call Start
                // again.
                _isRunning = false;
                Raise(state => DefragFinish?.Invoke(this, EventArgs.Empty));
            }
        }

        /// <summary>
        /// Saves the hive ("\REGISTRY\MACHINE\SOFTWARE" is HKEY_LOCAL_MACHINE\SOFTWARE,
        /// "\REGISTRY\USER\…" lies under HKEY_USERS) beside its file and, when the saved file is
        /// smaller, sets it to replace the hive at the next start; the old hive is kept as .old.
        /// Returns the size of the hive after the next start.
        /// </summary>
        private static long Compact(RegHive regHive, string stamp)
        {
            // "\REGISTRY\MACHINE\SOFTWARE" splits into REGISTRY, MACHINE and SOFTWARE; the limit
            // of 3 keeps deeper paths whole, so "\REGISTRY\USER\X\Y" gives "X\Y" as the subkey.
            string[] parts = regHive.DisplayName.TrimStart('\\').Split(new[] { '\\' }, 3);
            if (parts.Length < 3)
                throw new DefragException(String.Format("The hive {0} is not a registry key.", regHive.DisplayName));
            // Any second part other than USER, such as MACHINE, is opened under
            // HKEY_LOCAL_MACHINE.
            IntPtr root = String.Equals(parts[1], "USER", StringComparison.OrdinalIgnoreCase) ? HKEY_USERS : HKEY_LOCAL_MACHINE;
            // A hive file "SOFTWARE" gives "SOFTWARE.<stamp>.new" and "SOFTWARE.<stamp>.old" in
            // the same folder.
            string newFile = String.Format("{0}.{1}.new", regHive.FileName, stamp);
            string oldFile = String.Format("{0}.{1}.old", regHive.FileName, stamp);
            IntPtr key;
            int result = RegOpenKeyEx(root, parts[2], REG_OPTION_BACKUP_RESTORE, KEY_READ, out key);
            // The key is not open on this path, so the try that closes it starts only after a
            // successful open.
            if (result != 0)
                throw new Win32Exception(result);
            try
            {
                result = RegSaveKeyEx(key, newFile, IntPtr.Zero, REG_LATEST_FORMAT);
                if (result != 0)
                    throw new Win32Exception(result);
                long size = new FileInfo(newFile).Length;
                // An equal size also counts as no gain: a 40 MB hive saved as 40 MB has its new
                // file deleted and reports 40 MB as its size after.
                if (size >= regHive.Size)
                {
                    File.Delete(newFile);
                    return regHive.Size;
                }
                // A null subkey targets the hive of the open key itself; Windows moves the current
                // file to oldFile and loads newFile at the next start.
                result = RegReplaceKey(key, null, newFile, oldFile);
                if (result != 0)
                    throw new Win32Exception(result);
                return size;
            }
            finally
            {
                // Runs on every path, including thrown errors; files already written stay as they
                // are.
                RegCloseKey(key);
            }
        }

        private static void EnablePrivilege(string privilege)
        {
            IntPtr token;
            // Adjust rights are needed for AdjustTokenPrivileges, and query rights come with them.
            if (!OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
                throw new Win32Exception();
            try
            {
                TOKEN_PRIVILEGES privileges = new TOKEN_PRIVILEGES { PrivilegeCount = 1, Attributes = SE_PRIVILEGE_ENABLED };
                if (!LookupPrivilegeValue(null, privilege, out privileges.Luid))
                    throw new Win32Exception();
                // Succeeds without the privilege too; the last error then says it was not assigned.
                if (!AdjustTokenPrivileges(token, false, ref privileges, 0, IntPtr.Zero, IntPtr.Zero) || Marshal.GetLastWin32Error() != 0)
                    throw new Win32Exception();
            }
            finally
            {
                // The token is closed even when the lookup or the adjustment throws.
                CloseHandle(token);
            }
        }

        /// <summary>
        /// Post does not wait for the handlers, so the worker goes on at once; without a context
        /// the handler runs inline on the worker thread.
        /// </summary>
        private void Raise(SendOrPostCallback raise)
        {
            if (_context != null)
                _context.Post(raise, null);
            else
                raise(null);
        }
    }
}
