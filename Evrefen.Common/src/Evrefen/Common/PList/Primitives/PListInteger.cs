namespace Evrefen.Common.PList.Primitives
{
    /// <summary>
    /// A plist &lt;integer&gt; value.
    /// </summary>
    public class PListInteger : IPListElement
    {
        public PListInteger(long value)
        {
            Value = value;
        }

        public long Value { get; set; }

        public override string ToString()
        {
            // Invariant culture: a plain digit string with an optional minus sign and no group
            // separators.
            return System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
