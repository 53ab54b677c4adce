using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Progress of a load: item <see cref="Value"/> of <see cref="Maximum"/> (from <see cref="Minimum"/>), with the item.
    /// </summary>
    public sealed class Progress2EventArgs<T> : EventArgs
    {
        public Progress2EventArgs(long value, long maximum, long minimum)
        {
            Value = value;
            Maximum = maximum;
            Minimum = minimum;
        }

        public long Value { get; }

        public long Maximum { get; }

        public long Minimum { get; }

        public T Data { get; set; }
    }
}
