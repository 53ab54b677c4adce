/*
 * Maps a row of the Calendar table to a calendar object and, once the row is read, fills in its
 * parsed external property list and its items. Deserialize reads the rows, and the serializer then
 * calls PostDeserialization. That step refreshes the shared calendar cache from CalendarCacheBase,
 * then prefers cached items whose CalendarId matches before querying the item table. A failure in
 * either step is traced at Info level and leaves that property unset instead of failing the load.
 */
using System;
using System.IO;
using System.Linq;
using Evrefen.Common.PList;
using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data.iOS6
{
    [Serializable]
    [Serialization.Attributes.Table(TableName = "Calendar")]
    internal class Calendar : CalendarCacheBase, ICalendar
    {
        private string _title;

        [Serialization.Attributes.MappingField(FieldName = "rowid", IsIdentity = true, IsPrimaryKey = true)]
        public uint? Id { get; private set; }

        [Serialization.Attributes.MappingField(FieldName = "store_id")]
        public uint StoreId { get; set; }

        [Serialization.Attributes.MappingField]
        public string Title
        {
            // The stored placeholder "DEFAULT_TASK_CALENDAR_NAME" is shown as "Default Task
            // Calendar"; the setter stores what it is given, so writing the shown title back
            // stores the display text.
            get { return _title == "DEFAULT_TASK_CALENDAR_NAME" ? "Default Task Calendar" : _title; }
            set { _title = value; }
        }

        [Serialization.Attributes.MappingField(FieldName = "flags")]
        public uint Number { get; set; }

        [Serialization.Attributes.MappingField]
        public string Color { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "color_is_display")]
        private bool? IsColorDisplayedInternal { get; set; }

        public bool IsColorDisplayed
        {
            // A null color_is_display column reads as false.
            get { return IsColorDisplayedInternal ?? false; }
            set { IsColorDisplayedInternal = value; }
        }

        [Serialization.Attributes.MappingField]
        public string Type { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "External_id")]
        public string ExternalId { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "External_id_tag")]
        public string ExternalIdTag { get; set; }

        /// <summary>
        /// Raw External_rep bytes; PostDeserialization parses them into ExternalRepository, which
        /// stays null when the column is empty or parsing fails.
        /// </summary>
        [Serialization.Attributes.MappingField(FieldName = "External_rep")]
        private byte[] ExternalRepositoryInternal { get; set; }

        public PlistRoot ExternalRepository { get; private set; }

        [Serialization.Attributes.MappingField]
        public string UUId { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "self_identity_id")]
        public uint? Self_Identity_Id { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "self_identity_email")]
        public string Self_Identify_Email { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "owner_identity_id")]
        public uint? Owner_Identity_Id { get; set; }

        [Serialization.Attributes.MappingField(FieldName = "owner_identity_email")]
        public string Owner_Identify_Email { get; set; }

        public ICalendarItem[] Items { get; private set; }

        internal Calendar(IDataAccess dataAccess)
            : base(dataAccess)
        {
        }

        internal static Calendar[] Deserialize(IDataAccess dataAccess)
        {
            return dataAccess.Serializer.DeserializeArray<Calendar>();
        }

        public override string ToString()
        {
            return "Id:{0};StoreId{1};Number:{2};Title:{3};Color:{4};Type:{5};ColorDisplayed:{6}".FormatPlaceHolders(Id, StoreId, Number, Title, Color, Type, IsColorDisplayed);
        }

        [Serialization.Attributes.PostDeserialization]
        private void PostDeserialization()
        {
            // The cache refresh runs first so that CalendarItems is current before items are
            // matched below.
            InitOrUpdateCache();
            try
            {
                if (ExternalRepositoryInternal != null && ExternalRepositoryInternal.Length > 0)
                {
                    using (var stream = new MemoryStream(ExternalRepositoryInternal))
                        ExternalRepository = PlistRoot.Load(stream);
                }
            }
            catch (Exception ex)
            {
                Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
            }
            try
            {
                ICalendarItem[] list;
                // Items are looked up only for a row with an Id and a manager with an analyzer;
                // otherwise the calendar gets an empty array. When no cached item matches, the
                // code falls back to iOS7.CalendarItem.DeserializeByCalendarId, and a null from
                // that becomes an empty array too.
                if (Id != null && Manager.Analyzer != null)
                {
                    var cachedItems = CalendarItems.Where(i => i.CalendarId == Id);
                    list = cachedItems.Any()
                        ? cachedItems.ToArray()
                        : (iOS7.CalendarItem.DeserializeByCalendarId(Manager, Id.Value) ?? new ICalendarItem[0]);
                }
                else
                    list = new ICalendarItem[0];

                // Copies into a fresh array; if an exception is thrown before this point, Items is
                // left null.
                Items = new ICalendarItem[list.Length];
                list.CopyTo(Items, 0);
            }
            catch (Exception ex)
            {
                Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
            }
        }
    }
}
