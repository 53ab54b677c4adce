using System;

namespace Evrefen.Common.PList.Primitives
{
    /// <summary>
    /// A plist &lt;real&gt; value.
    /// </summary>
    public class PListReal : IPListElement
    {
        public PListReal(double value)
        {
            Value = value;
        }

        public double Value { get; set; }

        /// <summary>
        /// The provider is ignored; Value is returned as is.
        /// </summary>
        public double ToDouble(IFormatProvider provider)
        {
            return Value;
        }

        public override string ToString()
        {
            // Invariant culture, so the decimal separator is always a dot.
            return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
