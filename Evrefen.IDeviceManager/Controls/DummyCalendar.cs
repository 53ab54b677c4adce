/*
 * An ICalendar implementation whose constructor fills every member with fixed values: the
 * localized "All" text for Title and Type, null for Id and the identifier, color and email fields,
 * the largest uint for Number, and an empty item list. Every property keeps a public setter, so
 * callers can change any of these values after construction.
 */
using System;
using Evrefen.Common.PList;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    [Serializable]
    internal class DummyCalendar : ICalendar {
        #region ICalendar Members

        /// <summary>
        /// Nullable so the constructor can leave it with no Id at all, unlike StoreId, which starts
        /// at zero.
        /// </summary>
        public uint? Id { get; set; }
        public uint StoreId { get; set; }

        public string Title { get; set; }

        public uint Number { get; set; }

        public string Color { get; set; }

        public bool IsColorDisplayed { get; set; }

        public string Type { get; set; }

        public string ExternalId { get; set; }

        public string ExternalIdTag { get; set; }

        public PlistRoot ExternalRepository { get; set; }

        public string UUId { get; set; }

        public string Self_Identify_Email { get; set; }

        public string Owner_Identify_Email { get; set; }

        public ICalendarItem[] Items { get; set; }

        #endregion

        internal DummyCalendar() {
            this.Id = null;
            this.StoreId = 0;
            this.Title = Strings.All;
            // uint.MaxValue (4294967295) is the largest value a uint can hold.
            this.Number = uint.MaxValue;
            this.Color = null;
            this.IsColorDisplayed = false;
            this.Type = Strings.All;
            this.ExternalId = null;
            this.ExternalIdTag = null;
            this.ExternalRepository = null;
            this.UUId = null;
            this.Self_Identify_Email = null;
            this.Owner_Identify_Email = null;

            // An empty array rather than null, so code looping over Items sees zero entries
            // instead of failing.
            this.Items = new ICalendarItem[0];
        }
    }
}
