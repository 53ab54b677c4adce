using System;
using Evrefen.MobileDevice.Annotations;

namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Date and Transferred together track usage for one day; the shown code leaves it to callers
    /// to compare Transferred with MaxItemsPerDay and to reset it when the day changes.
    /// </summary>
    public abstract class LimitationBase
    {
        /// <summary>When implemented on concrete class the limitation type.</summary>
        /// <value>The type.</value>
        public abstract LimitationType Type { get; }

        /// <summary>When implemented on concrete class gets maximum items limit it can handle.</summary>
        /// <value>The maximum items per day.</value>
        public abstract uint MaxItemsPerDay { get; }

        /// <summary>Gets or sets the date.</summary>
        public DateTime Date { get; set; }

        /// <summary>Gets or sets the total transferred today.</summary>
        public uint Transferred { get; set; }
    }
}
