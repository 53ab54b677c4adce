using System;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// This class represents the progress of a thumbnail transfer for a given source.
    /// </summary>
    public sealed class ThumbnailTransferProgress<TIn>
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>An <see cref="int"/> that represents the current position.</returns>
        public int Value { get; }

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <value>The minimum.</value>
        public int Minimum { get; }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <value>The maximum.</value>
        public int Maximum { get; }

        /// <summary>
        /// The object for which this progress is being made.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public TIn Source { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailTransferProgress{TIn}" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="value">The current value.</param>
        /// <param name="maximum">Indicates the maximum size.</param>
        /// <param name="minimum">Indicates the minimum size.</param>
        public ThumbnailTransferProgress(TIn source, long value, long maximum, long minimum)
        {
            Source = source;

            // The bounds are checked in order: the minimum against the maximum first, then the
            // value against each end, so a bad range is reported before a bad value.
            if (minimum > maximum)
            {
                throw new ArgumentOutOfRangeException(nameof(minimum),
                    "The minimum can not be larger than maximum.");
            }

            if (value > maximum)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    "The value can not be larger than maximum.");
            }

            if (value < minimum)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    "The value can not be smaller than minimum.");
            }

            // A non-positive maximum is replaced by 0.0001 to avoid dividing by zero. With value
            // 50 and maximum 200 the result is 25 percent.
            var percent = ((value * 100d) / (maximum <= 0 ? 0.0001 : maximum));

            // A zero percent is raised to one so that progress always shows some movement at the
            // start.
            if (percent <= 0)
                percent = 1;

            // The percent is spread over the full int range, so 25 percent becomes about 536870912
            // and 100 percent becomes int.MaxValue.
            Value = Convert.ToInt32(int.MaxValue * percent / 100.0);

            Maximum = int.MaxValue;
            // The minimum is clamped to zero when it does not fit in an int.
            Minimum = minimum < 0L || minimum > int.MaxValue ? 0 : Convert.ToInt32(minimum);
        }


    }
}
