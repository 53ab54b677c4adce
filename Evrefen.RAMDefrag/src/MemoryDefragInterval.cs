using System;
using System.Collections.Generic;

namespace Evrefen.RAMDefrag
{
    /// <summary>
    /// Entry of the interval list for the timed automatic memory defragmentation.
    /// </summary>
    public class MemoryDefragInterval
    {
        /// <summary>
        /// Built on first use and shared, so every caller gets the same list and the same entries.
        /// </summary>
        private static List<MemoryDefragInterval> _list;

        public MemoryDefragInterval(string name, Int32 seconds)
        {
            Name = name;
            Seconds = seconds;
        }

        public string Name { get; private set; }

        /// <summary>The interval as the timer takes it, in milliseconds.</summary>
        public Int32 Seconds { get; private set; }

        public static List<MemoryDefragInterval> MemoryDefragIntervalList
        {
            get
            {
                if (_list == null)
                {
                    _list = new List<MemoryDefragInterval>();
                    foreach (int minutes in new[] { 5, 10, 15, 30, 60, 120, 240 })
                    {
                        // Below one hour the name is in minutes, otherwise in whole hours: 120
                        // gives 2 in IntervalHours.
                        string name = minutes < 60
                            ? String.Format(Resources.strings.IntervalMinutes, minutes)
                            : String.Format(Resources.strings.IntervalHours, minutes / 60);
                        // Minutes to milliseconds: 5 gives 300,000, and 240 gives 14,400,000, well
                        // within Int32.
                        _list.Add(new MemoryDefragInterval(name, minutes * 60 * 1000));
                    }
                }

                return _list;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
