using System;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Evrefen.Common
{
    /// <summary>
    /// Static wrappers around Win32 calls. The only shared state is the saved file-system
    /// redirection value, so the redirection calls affect the whole program.
    /// </summary>
    public class WindowsAPI
    {
        //Imports from Windows32 API
        private static IntPtr _ptr;

        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            internal short Year;
            internal short Month;
            internal short DayOfWeek;
            internal short Day;
            internal short Hour;
            internal short Minute;
            internal short Second;
            internal short Milliseconds;
        }

        [Flags()]
        public enum shlwapi_URL : uint
        {
            URL_DONT_SIMPLIFY = 0X08000000,
            URL_ESCAPE_PERCENT = 0x1000,
            URL_ESCAPE_SPACES_ONLY = 0x04000000,
            URL_ESCAPE_UNSAFE = 0x20000000,
            URL_PLUGGABLE_PROTOCOL = 0x40000000,
            URL_UNESCAPE = 0x10000000
        }

        [DllImport("Kernel32.dll", EntryPoint = "Wow64DisableWow64FsRedirection")]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [DllImport("Kernel32.dll", EntryPoint = "Wow64RevertWow64FsRedirection")]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr procHandle, int min, int max);

        [DllImport("kernel32.dll", EntryPoint = "IsWow64Process")]
        private static extern bool IsWow64Process(IntPtr hProcess, [Out] out bool isWow64Process);

        [DllImport("Kernel32.dll", EntryPoint = "FileTimeToSystemTime", CharSet = CharSet.Auto)]
        private static extern bool FileTimeToSystemTime(ref System.Runtime.InteropServices.ComTypes.FILETIME FileTime, ref SYSTEMTIME SystemTime);

        [DllImport("Kernel32.dll", EntryPoint = "SystemTimeToFileTime", CharSet = CharSet.Auto)]
        private static extern bool SystemTimeToFileTime([In] ref SYSTEMTIME lpSystemTime, out System.Runtime.InteropServices.ComTypes.FILETIME lpFileTime);

        [DllImport("shlwapi.dll", EntryPoint = "UrlCanonicalize")]
        internal static extern int UrlCanonicalize(string pszUrl, System.Text.StringBuilder pszCanonicalized, ref int pcchCanonicalized, shlwapi_URL dwFlags);

        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "SHEmptyRecycleBinA")]
        private static extern long SHEmptyRecycleBin(IntPtr hwnd, string pszRootPath, uint dwFlags);

        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "SHUpdateRecycleBinIcon")]
        private static extern long SHUpdateRecycleBinIcon();

        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "SHAddToRecentDocs")]
        private static extern long SHAddToRecentDocs(uint lFlags, IntPtr lPv);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "DeleteFileW")]
        private static extern long DeleteFile(string lpFileName);

        public static bool RunAs32BitIn64BitEnvironment(Process process)
        {
            // Stays false for a null argument, when Windows.Is64Bit is false, or when no process
            // is found. True means the process runs under WOW64.
            bool procIs64Bit = false;
            if (process != null && Windows.Is64Bit)
            {
                IsWow64Process(process.Handle, out procIs64Bit);
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("process {0}: Wow64: {1}", process.ProcessName, procIs64Bit));
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Info, "process is null");
            }
            return procIs64Bit;
        }

        /// <summary>
        /// Prüft ob der übergebene Prozess unter einem 32Bit Wow64 Emulator ausgführt wird
        /// Diese Funktion ist sinnvoll wenn eine bestimmte Software nur in einem 32Bit Windows
        /// Registry and INI Files berücksichtigt. Diese findet man unter: LocalMachine\Software\WOW6432Node
        /// </summary>
        /// <param name="processName">Prozess Name</param>
        /// <returns>Ergebnis true oder false</returns>
        public static bool RunAs32BitIn64BitEnvironment(string processName)
        {
            bool procIs64Bit = false;
            if (processName != null && Windows.Is64Bit)
            {
                Process[] procs = Process.GetProcessesByName(processName);
                // When several processes share the name, only the first one found is checked.
                if (procs.Length > 0)
                {
                    IsWow64Process(procs[0].Handle, out procIs64Bit);
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("process {0}: Wow64: {1}", procs[0].ProcessName, procIs64Bit));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Info, string.Format("process {0} not found", processName));
                }
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Info, "process is null");
            }
            return procIs64Bit;
        }

        /// <summary>
        /// Prüft ob der übergebene Prozess unter einem 32Bit Wow64 Emulator ausgführt wird
        /// Diese Funktion ist sinnvoll wenn eine bestimmte Software nur in einem 32Bit Windows
        /// Registry and INI Files berücksichtigt. Diese findet man unter: LocalMachine\Software\WOW6432Node
        /// </summary>
        /// <param name="fileName">Datei Name des Prozesses</param>
        /// <returns>Ergebnis true oder false</returns>
        public static bool RunAs32BitIn64BitEnvironmentByFile(string fileName)
        {
            bool procIs64Bit = false;
            if (fileName != null && Windows.Is64Bit)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
                // Strips the extension to get the name GetProcessesByName expects, e.g.
                // C:\Tools\app.exe becomes app.
                string processName = fi.Name.Replace(fi.Extension, string.Empty);
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ermittelter Prozess Name {0}", processName));
                Process[] procs = Process.GetProcessesByName(processName);
                // When several processes share the name, only the first one found is checked.
                if (procs.Length > 0)
                {
                    IsWow64Process(procs[0].Handle, out procIs64Bit);
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("process {0}: Wow64: {1}", procs[0].ProcessName, procIs64Bit));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Info, string.Format("process {0} not found", fileName));
                }
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Info, "process is null");
            }
            return procIs64Bit;
        }

        /// <summary>
        /// Das aktuelle Programm in seinem Speicherverbrauch reduzieren,
        /// Das kann zum einen die Reaktion auf Energiesparoption sein,
        /// oder wenn über längere Zeit keine Benutzeraktinv erfolgt.
        /// </summary>
        public static void ReduceAppMemory()
        {
            ReduceAppMemory(System.Diagnostics.Process.GetCurrentProcess());
        }

        /// <summary>
        /// Das übergebene Programm in seinem Speicherverbrauch reduzieren,
        /// Das kann zum einen die Reaktion auf Energiesparoption sein,
        /// oder wenn über längere Zeit keine Benutzeraktinv erfolgt.
        /// </summary>
        public static void ReduceAppMemory(Process process)
        {
            try
            {
                if (process != null)
                {
                    // Passing -1 for both limits asks Windows to remove as many pages as possible
                    // from the working set. Pages are faulted back in on next use, so the saving
                    // is temporary.
                    SetProcessWorkingSetSize(process.Handle, -1, -1);
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("process {0} RAM reduce", process.ProcessName));
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "process is null");
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, string.Format("process {0} RAM reduce error", process));                
            }
        }

        /// <summary>
        /// Das übergebene Programm in seinem Speicherverbrauch reduzieren,
        /// Das kann zum einen die Reaktion auf Energiesparoption sein,
        /// oder wenn über längere Zeit keine Benutzeraktinv erfolgt.
        /// </summary>
        public static void ReduceAppMemory(String processName)
        {
            try
            {
                if (processName != null)
                {
                    Process[] procs = Process.GetProcessesByName(processName);
                    foreach (Process proc in procs)
                    {
                        // Every process with that name is trimmed. The inner overload catches its
                        // own errors, so one failing process does not stop the rest.
                        ReduceAppMemory(proc);
                    }
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "processName is null");
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e);
            }
        }

        /// <summary>
        /// Kann zur Laufzeit die 64bit Kompatibilität von einer 32bit Applikation unter einem
        /// 64bit Betriebssystem abschalten.
        /// Das kann in speziellen Fällen nötig werden, wenn man Prozesse mit Aufurf von Eigenschaften 
        /// im "System32" ReadOnly Ordner ausführen und man policies und Registry-Zugriffe usw. einspielen will.
        /// Nach der Ausführung kann wieder mit http://msdn.microsoft.com/en-us/library/aa366807.aspx 
        /// die 64bit Kompatibilität wiederhergestellt werden.
        /// http://support.microsoft.com/kb/894435/de 
        /// 
        /// Warnung kann zum Absturz führen weil das System32 Verzeichnis anschließend lesebar wird.
        /// </summary>
        public static bool Disable64BitFsRedirection()
        {
            bool result = true;
            // Only a 32-bit process on 64-bit Windows is redirected. Anywhere else nothing is
            // called and true is returned.
            if (Application.RunThisAs32BitIn64BitEnvironment)
            {
                Trace.WriteLine(null, TraceLevel.Info, "Wow64DisableWow64FsRedirection ->");
                // Saves the previous redirection state in the shared static field. A second
                // Disable before Revert overwrites it, so calls must pair one to one. Redirection
                // applies per thread, so the Revert belongs on the same thread.
                result = Wow64DisableWow64FsRedirection(ref _ptr);
                Trace.WriteLine(null, TraceLevel.Info, "Wow64DisableWow64FsRedirection <-");
            }
            return result;
        }

        /// <summary>
        /// Kann eine 64bit Redirection für 32bit Applikationen wieder einschalten,
        /// dazu gibt es aber eine Vorbedingung. Es muss vorher die 64bit Redirection auch
        /// aufgehoben worden sein.
        /// http://support.microsoft.com/kb/894435/de 
        /// </summary>
        public static bool Revert64BitFsRedirection()
        {
            bool result = true;
            if (Application.RunThisAs32BitIn64BitEnvironment)
            {
                Trace.WriteLine(null, TraceLevel.Info, "Wow64RevertWow64FsRedirection ->");
                // Restores from the value saved by Disable64BitFsRedirection. Without that earlier
                // call there is no saved state to return to.
                result = Wow64RevertWow64FsRedirection(_ptr);
                Trace.WriteLine(null, TraceLevel.Info, "Wow64RevertWow64FsRedirection <-");
            }
            return result;
        }

        /// <summary>
        /// Emptys the windows recycle bin
        /// </summary>
        /// <param name="hwnd">the id number of the message owner window (Owner)</param>
        internal static void EmptyRecycleBin(IntPtr hwnd)
        {
            // A null root path covers the recycle bins of all drives. Flag 1 suppresses the
            // confirmation dialog.
            SHEmptyRecycleBin(hwnd, null, 0x00000001);
        }

        /// <summary>
        /// Send a WM_SETTINGCHANGE message to all windows, requesting a recycle bin icon refresh
        /// </summary>
        internal static void UpdateRecycleBinIcon()
        {
            SHUpdateRecycleBinIcon();
        }

        /// <summary>
        /// Clear the Recently Opened Documents list
        /// </summary>
        internal static void ClearRecentDocs()
        {
            // A null pointer argument clears the list instead of adding an entry.
            SHAddToRecentDocs(0, IntPtr.Zero);
        }

        /// <summary>
        /// Löscht eine Datei über die API
        /// </summary>
        internal static void DeleteFileAPI(string fileName)
        {
            // The file is removed directly, without going to the recycle bin.
            DeleteFile(fileName);
        }

        /// <summary>
        /// COM-Objekt wieder freigeben
        /// </summary>
        internal static void ReleaseComObject(IUrlHistoryStg2 comObject)
        {
            // Decrements the runtime wrapper's reference count. Once it reaches zero the object
            // must not be used again.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
        }

        /// <summary>
        /// URL kanonisch machen
        /// </summary>
        internal static string CannonializeURL(string pszUrl, shlwapi_URL dwFlags)
        {
            StringBuilder szOut = new StringBuilder(260);
            int lenOut = szOut.Capacity;
            // The buffer starts at 260 characters. If the result does not fit, the call fails and
            // lenOut is set to the needed length, so the buffer is grown to that size and the call
            // repeated once.
            int nStatus = UrlCanonicalize(pszUrl, szOut, ref lenOut, dwFlags);            
            if (nStatus == 0) return szOut.ToString();
            szOut.Capacity = lenOut;
            UrlCanonicalize(pszUrl, szOut, ref lenOut, dwFlags);            
            return szOut.ToString();          
        }

        internal static DateTime FileTimeToDateTime(System.Runtime.InteropServices.ComTypes.FILETIME filetime)
        {
            SYSTEMTIME systemTime = new SYSTEMTIME();
            FileTimeToSystemTime(ref filetime, ref systemTime);
            // No time-zone shift happens here. The clock fields of the FILETIME become a DateTime
            // of Kind Unspecified, and anything below one millisecond is lost.
            return new DateTime(systemTime.Year, systemTime.Month, systemTime.Day, systemTime.Hour, systemTime.Minute, systemTime.Second, systemTime.Milliseconds);
        }

        internal static System.Runtime.InteropServices.ComTypes.FILETIME DateTimeToFileTime(DateTime datetime)
        {
            // datetime.Kind is ignored, so a local time is encoded with the same clock fields as a
            // UTC one. Ticks under a millisecond are dropped, so 12:00:00.1234567 comes back as
            // 12:00:00.123.
            SYSTEMTIME systemTime = new SYSTEMTIME() {Year = (short)datetime.Year, Month = (short)datetime.Month, Day = (short)datetime.Day, Hour = (short)datetime.Hour, Minute = (short)datetime.Minute, Second = (short)datetime.Second, Milliseconds = (short)datetime.Millisecond};
            System.Runtime.InteropServices.ComTypes.FILETIME fileTime;            
            SystemTimeToFileTime(ref systemTime, out fileTime);
            return fileTime;
        }
    }
}
