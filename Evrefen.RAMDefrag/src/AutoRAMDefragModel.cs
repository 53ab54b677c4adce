using System;

namespace Evrefen.RAMDefrag
{
    /// <summary>
    /// When the automatic memory defragmentation starts.
    /// </summary>
    [Serializable()]
    public enum AutoRAMDefragModel : byte
    {
        /// <summary>Every day at a time of day</summary>
        AtTime = 0,
        /// <summary>When at least the given share of memory is free</summary>
        ByMinimumMemory,
        /// <summary>In a fixed interval</summary>
        ByTimer
    }
}
