using System;
using System.Diagnostics;
using System.IO;

using Evrefen.Common;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.RAMDefrag
{
    /// <summary>
    /// Settings of the automatic memory defragmentation, kept in an XML file of the user.
    /// </summary>
    [Serializable()]
    public class AutoRAMDefrag
    {
        public AutoRAMDefrag()
        {
            Model = AutoRAMDefragModel.ByTimer;
            MinimumMemory = 25;
            StartTime = DateTime.Today.AddHours(12);
            TimerInterval = MemoryDefragInterval.MemoryDefragIntervalList[3].Seconds;
        }

        public bool IsActive { get; set; }

        public AutoRAMDefragModel Model { get; set; }

        /// <summary>Free memory in percent from which a run starts (ByMinimumMemory).</summary>
        public UInt32 MinimumMemory { get; set; }

        /// <summary>Time of day of a run (AtTime).</summary>
        public DateTime StartTime { get; set; }

        /// <summary>Timer interval in milliseconds (ByTimer), see MemoryDefragInterval.Seconds.</summary>
        public Int32 TimerInterval { get; set; }

        /// <summary>%APPDATA%\Evrefen\RAMDefrag\AutoRAMDefrag.xml</summary>
        public static string FilePath
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Evrefen"), "RAMDefrag"), "AutoRAMDefrag.xml");
            }
        }

        /// <summary>
        /// Loads the stored settings; a missing or unreadable file gives the defaults.
        /// </summary>
        public static AutoRAMDefrag Deserialize()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    AutoRAMDefrag settings = XMLSerializer<AutoRAMDefrag>.Deserialize(FilePath);
                    if (settings != null)
                    {
                        return settings;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }

            return new AutoRAMDefrag();
        }

        public void Serialize()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                XMLSerializer<AutoRAMDefrag>.Serialize(this, FilePath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }
    }
}
