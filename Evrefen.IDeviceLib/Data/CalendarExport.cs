using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Writes one calendar item as an iCalendar (RFC 5545) VCALENDAR with one VEVENT (VTODO for tasks).
    /// </summary>
    internal class CalendarExport
    {
        /// <summary>
        /// Writes the item into the folder as "&lt;summary or uuid&gt;.ics" and returns the file path;
        /// an existing file is kept (and its path returned) unless overwrite is set.
        /// </summary>
        public string Export(ICalendarItem item, string destinationPath, bool overwrite)
        {
            var name = string.IsNullOrWhiteSpace(item.Summary) ? item.UUId ?? item.Id.ToString() : item.Summary;
            name = Path.GetInvalidFileNameChars().Aggregate(name, (current, c) => current.Replace(c, '_'));
            var fileName = Path.Combine(destinationPath, name + ".ics");
            if (File.Exists(fileName) && !overwrite)
                return fileName;
            using (var stream = File.Create(fileName))
                Export(item, stream);
            return fileName;
        }

        public void Export(ICalendarItem item, Stream targetStream)
        {
            var component = item.Entity == EntityType.Task ? "VTODO" : "VEVENT";
            var text = new StringBuilder();
            text.Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Evrefen//IDeviceLib//EN\r\n");
            text.Append("BEGIN:" + component + "\r\n");
            text.Append("UID:" + (item.UUId ?? item.Id.ToString()) + "\r\n");
            text.Append("DTSTAMP:" + Format(item.CreateDate, true) + "\r\n");
            if (item.FullDay)
            {
                text.Append("DTSTART;VALUE=DATE:" + item.StartDate.ToString("yyyyMMdd") + "\r\n");
                text.Append("DTEND;VALUE=DATE:" + item.EndDate.ToString("yyyyMMdd") + "\r\n");
            }
            else
            {
                text.Append("DTSTART:" + Format(item.StartDate, true) + "\r\n");
                text.Append("DTEND:" + Format(item.EndDate, true) + "\r\n");
            }
            if (item.DueDate.HasValue)
                text.Append("DUE:" + Format(item.DueDate.Value, true) + "\r\n");
            text.Append("SUMMARY:" + Escape(item.Summary) + "\r\n");
            if (!string.IsNullOrEmpty(item.Description))
                text.Append("DESCRIPTION:" + Escape(item.Description) + "\r\n");
            if (item.Location != null && !string.IsNullOrEmpty(item.Location.Title))
                text.Append("LOCATION:" + Escape(item.Location.Title) + "\r\n");
            text.Append("END:" + component + "\r\nEND:VCALENDAR\r\n");
            var bytes = new UTF8Encoding(false).GetBytes(text.ToString());
            targetStream.Write(bytes, 0, bytes.Length);
        }

        private static string Format(DateTime value, bool utc)
        {
            return (utc ? value.ToUniversalTime() : value).ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        private static string Escape(string value)
        {
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }
}
