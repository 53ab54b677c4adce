namespace Evrefen.Common.PList.Primitives
{
    /// <summary>
    /// A plist &lt;data&gt; value.
    /// </summary>
    public class PListData : IPListElement
    {
        public PListData(byte[] value)
        {
            // The array is kept by reference, so later changes to it show in Value.
            Value = value;
        }

        public byte[] Value { get; set; }

        public override string ToString()
        {
            return System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
