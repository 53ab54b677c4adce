/*
 * Carries one progress step as event data: a value with its minimum and maximum, plus a Hive
 * reference. The constructor sets every property once, and none can be changed from outside.
 */
using System;

namespace Evrefen.Registry
{
    /// <summary>Defragmentation progress; Hive is set when a hive has been finished.</summary>
    public class ProcessHiveEventArgs : EventArgs
    {
        public ProcessHiveEventArgs(int value, int minimum, int maximum, Hive hive)
        {
            Value = value;
            Minimum = minimum;
            Maximum = maximum;
            Hive = hive;
        }

        public int Value { get; private set; }

        public int Minimum { get; private set; }

        public int Maximum { get; private set; }

        public Hive Hive { get; private set; }
    }
}
