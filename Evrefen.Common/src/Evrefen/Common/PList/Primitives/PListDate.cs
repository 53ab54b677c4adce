namespace Evrefen.Common.PList.Primitives
{
    /// <summary>
    /// A plist &lt;date&gt; value.
    /// </summary>
    public class PListDate : IPListElement
    {
        public PListDate(System.DateTime value)
        {
            Value = value;
        }

        public System.DateTime Value { get; set; }

        public override string ToString()
        {
            // Uses the invariant culture, so the text does not vary with the machine's regional
            // settings.
            return System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
