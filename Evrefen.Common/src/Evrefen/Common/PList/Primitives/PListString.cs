namespace Evrefen.Common.PList.Primitives
{
    /// <summary>
    /// A plist &lt;string&gt; value.
    /// </summary>
    public class PListString : IPListElement
    {
        public PListString(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override string ToString()
        {
            // Returns Value itself, null included.
            return System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
