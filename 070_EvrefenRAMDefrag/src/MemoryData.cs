using System;
using System.Diagnostics;
using System.IO;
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
                if (TotalPhysicalMem == 0)
                {
                    return 0;
                }

                return (UInt32)(UsedPhysicalMem * 100 / TotalPhysicalMem);
            }
        }

        /// <summary>
        /// Reads the memory status from WMI (Win32_OperatingSystem). Where WMI gives nothing, as
        /// under Mono, the figures come from /proc/meminfo.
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
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, ex);
            }

            if (data.TotalPhysicalMem == 0)
            {
                data.ReadProcMeminfo();
            }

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

        /// <summary>
        /// Figures in kilobyte from /proc/meminfo; swap stands for the page file, RAM plus swap for
        /// virtual memory.
        /// </summary>
        private void ReadProcMeminfo()
        {
            const string meminfo = "/proc/meminfo";

            try
            {
                if (!File.Exists(meminfo))
                {
                    return;
                }

                ulong memFree = 0, buffers = 0, cached = 0, memAvailable = 0;

                foreach (string line in File.ReadAllLines(meminfo))
                {
                    string[] parts = line.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 2)
                    {
                        continue;
                    }

                    ulong value;
                    if (!UInt64.TryParse(parts[1], out value))
                    {
                        continue;
                    }

                    switch (parts[0])
                    {
                        case "MemTotal": TotalPhysicalMem = value; break;
                        case "MemFree": memFree = value; break;
                        case "MemAvailable": memAvailable = value; break;
                        case "Buffers": buffers = value; break;
                        case "Cached": cached = value; break;
                        case "SwapTotal": TotalPageFile = value; break;
                        case "SwapFree": AvailPageFile = value; break;
                    }
                }

                AvailPhysicalMem = memAvailable > 0 ? memAvailable : memFree + buffers + cached;
                TotalVirtualMem = TotalPhysicalMem + TotalPageFile;
                AvailVirtualMem = AvailPhysicalMem + AvailPageFile;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }
    }
}
