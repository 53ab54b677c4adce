/*
 * Read-only chat record: IDs, a deleted flag, total and unread message counts, nullable group
 * info, the last message number and the chat name.
 */
namespace Evrefen.IDeviceLib.Data
{
    public interface IWhatsAppChat
    {
        #region "Properties"
        uint? ID { get; }
        uint ContactID { get; }
        bool IsDeleted { get; }
        uint MessageCount { get; }
        uint UnreadMessageCount { get; }
        uint? GroupInfo { get; }
        uint LastMessageNo { get; }
        string WhatsAppContactID { get; }
        string ChatName { get; }
        #endregion
    }
}
