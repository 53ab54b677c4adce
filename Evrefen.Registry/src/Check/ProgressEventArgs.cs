using System;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// Progress of one check: Value of Maximum (Minimum is 0 unless given).
    /// </summary>
    internal class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int value, int maximum)
            : this(value, maximum, 0)
        {
        }

        public ProgressEventArgs(int value, int maximum, int minimum)
        {
            Value = value;
            Maximum = maximum;
            Minimum = minimum;
        }

        public int Value { get; private set; }

        public int Maximum { get; private set; }

        public int Minimum { get; private set; }
    }
}
