/*
 * Declares byte-backed enumerations for content areas, list kinds and message export formats,
 * where members without a set value count up from zero in declaration order.
 */
namespace Evrefen.IDeviceManager.Controls
{
    public enum ContentType : byte
    {
        Music,
        Video,
        Picture,
        Ringtones,
        RingtoneMaker,
        SMS,
        Email,
        Explorer,
        Storage,
        Contacts,
        RingtoneAssignment,
        IMessages,
        Backup,
        WhatsApp,
        iManager,
        HeiConverter,
    }

    public enum ListType : byte
    {
        Ignore,
        All,
        Music,
        Video,
        Picture,
        Ringtone,
        Email,
        SMS,
        iMessage,
        Contact,
        Video2,
        ALBUMS
    }

    [System.Serializable]
    public enum MessageExportFormat : byte
    {
        TXT,
        CSV,
        TXTAllInOne,
        /// <summary>
        /// Text is an alias with TXT's value 0, so both compare equal.
        /// </summary>
        Text = TXT
    }
}
