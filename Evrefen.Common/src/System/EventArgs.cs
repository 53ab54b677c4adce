namespace System
{
    /// <summary>Event data carrying one value.</summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}

namespace System
{
    /// <summary>
    /// Event data carrying two values.
    /// </summary>
    public class EventArgs<T1, T2> : EventArgs<T1>
    {
        public EventArgs(T1 value, T2 value2)
            : base(value)
        {
            Value2 = value2;
        }

        public T2 Value2 { get; private set; }
    }
}
