namespace Evrefen.Common.PList.Primitives
{
    /// <summary>
    /// A plist &lt;true/false&gt; value.
    /// </summary>
    public class PListBool : IPListElement
    {
        public PListBool(bool value)
        {
            Value = value;
        }

        public bool Value { get; set; }

        /// <summary>
        /// Always "True" or "False", whatever the current culture.
        /// </summary>
        public override string ToString()
        {
            return System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
