using System;
using Evrefen.Common.PList;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface ICalendarItem
    {
        ICalendarAlarm Alarm { get; }
        ICalendarParticipant[] Attendees { get; }
        CalendarItemStatus Availability { get; }
        uint CalendarId { get; }
        DateTime CreateDate { get; }
        string Description { get; }
        DateTime? DueDate { get; }
        string DueTimeZone { get; }
        DateTime EndDate { get; }
        EntityType Entity { get; }
        /// <summary>
        /// Optional parameter defaults are bound from the declared type at the call site, so
        /// callers through this interface get false even if an implementation declares another
        /// default.
        /// </summary>
        string ExportAsiCal( string destinationPath, bool overwrite = false );
        PlistRoot ExternalRepository { get; }
        bool FullDay { get; }
        bool HasAttendees { get; }
        bool HasRepetition { get; }
        /// <summary>
        /// Nullable, unlike CalendarId, so an item may have no row id.
        /// </summary>
        uint? Id { get; }
        ICalendarLocation Location { get; }
        ICalendarParticipant Organizer { get; }
        uint? OrganizerId { get; }
        DateTime? OriginalDate { get; }
        uint? Original_ItemId { get; }
        ICalendarItemRepetition Repetition { get; }
        DateTime StartDate { get; }
        string Summary { get; }
        string TimeZone { get; }
        string UUId { get; }
    }
}
