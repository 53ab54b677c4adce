namespace System
{
    /// <summary>
    /// Progress of a running job: Value between Minimum and Maximum (as a progress bar takes it).
    /// </summary>
    public class ProgressEventArgs : EventArgs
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

        /// <summary>
        /// Byte counts: scaled down together until they fit the int range.
        /// </summary>
        public ProgressEventArgs(long value, long maximum, long minimum)
        {
            while (maximum > int.MaxValue || value > int.MaxValue)
            {
                value /= 2;
                maximum /= 2;
                minimum /= 2;
            }
            Value = (int)value;
            Maximum = (int)maximum;
            Minimum = (int)minimum;
        }

        public int Value { get; private set; }

        public int Maximum { get; private set; }

        public int Minimum { get; private set; }
    }
}
