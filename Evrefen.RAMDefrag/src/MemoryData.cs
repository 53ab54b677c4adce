using System;
using System.Diagnostics;
using System.Management;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.RAMDefrag
{
    /// <summary>
    /// Snapshot of physical, page file and virtual memory.
    /// </summary>
    [Serializable()]
    public class MemoryData
    {
        /// <summary>
        /// Divisor from kilobytes to megabytes. Win32_OperatingSystem gives all six figures in
        /// kilobytes.
        /// </summary>
        private const ulong KILOBYTE = 1024;

        public UInt64 TotalPhysicalMem { get; private set; }

        public UInt64 AvailPhysicalMem { get; private set; }

        public UInt64 UsedPhysicalMem
        {
            get { return TotalPhysicalMem - AvailPhysicalMem; }
        }

        public UInt64 TotalPageFile { get; private set; }

        public UInt64 AvailPageFile { get; private set; }

        public UInt64 UsedPageFile
        {
            get { return TotalPageFile - AvailPageFile; }
        }

        public UInt64 TotalVirtualMem { get; private set; }

        public UInt64 AvailVirtualMem { get; private set; }

        public UInt64 UsedVirualMem
        {
            get { return TotalVirtualMem - AvailVirtualMem; }
        }

        /// <summary>
        /// Share of physical memory in use, 0 to 100.
        /// </summary>
        public UInt32 UsedMemoryPercent
        {
            get
            {
                // A failed WMI read leaves every figure at 0, and this guard avoids a division by
                // zero.
                if (TotalPhysicalMem == 0)
                {
                    return 0;
                }

                // Multiplies before dividing so integer division loses only the fraction. For
                // example, 8,388,608 KB total and 2,097,152 KB free gives 6,291,456 * 100 /
                // 8,388,608 = 75.
                return (UInt32)(UsedPhysicalMem * 100 / TotalPhysicalMem);
            }
        }

        /// <summary>
        /// Reads the memory status from WMI (Win32_OperatingSystem).
        /// </summary>
        /// <param name="inMegabyte">true: figures in megabyte, false: in kilobyte</param>
        public static MemoryData GetMemoryStatusByWMI(bool inMegabyte)
        {
            MemoryData data = new MemoryData();

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    "SELECT TotalVisibleMemorySize, FreePhysicalMemory, SizeStoredInPagingFiles, FreeSpaceInPagingFiles, TotalVirtualMemorySize, FreeVirtualMemory FROM Win32_OperatingSystem"))
                {
                    foreach (ManagementObject os in searcher.Get())
                    {
                        data.TotalPhysicalMem = Convert.ToUInt64(os["TotalVisibleMemorySize"]);
                        data.AvailPhysicalMem = Convert.ToUInt64(os["FreePhysicalMemory"]);
                        data.TotalPageFile = Convert.ToUInt64(os["SizeStoredInPagingFiles"]);
                        data.AvailPageFile = Convert.ToUInt64(os["FreeSpaceInPagingFiles"]);
                        data.TotalVirtualMem = Convert.ToUInt64(os["TotalVirtualMemorySize"]);
                        data.AvailVirtualMem = Convert.ToUInt64(os["FreeVirtualMemory"]);
                        // Win32_OperatingSystem has one instance, so only the first result is
                        // read.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the figures stay 0 and a MemoryData is still returned, never null.
                Trace.WriteLine(null, TraceLevel.Verbose, ex);
            }

            // Integer division truncates. 8,388,608 KB becomes 8,192 MB, while 1,023 KB becomes 0.
            if (inMegabyte)
            {
                data.TotalPhysicalMem /= KILOBYTE;
                data.AvailPhysicalMem /= KILOBYTE;
                data.TotalPageFile /= KILOBYTE;
                data.AvailPageFile /= KILOBYTE;
                data.TotalVirtualMem /= KILOBYTE;
                data.AvailVirtualMem /= KILOBYTE;
            }

            return data;
        }
    }
}
