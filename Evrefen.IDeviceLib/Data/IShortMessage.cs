/*
 * Read-only short message record: IDs, style and state, raw and normalized address with email and
 * phone flags, chat room name, archive flag and message count.
 */
namespace Evrefen.IDeviceLib.Data
{
    public interface IShortMessage
    {
        #region "Properties"
        uint ID { get; }
        MessageStyle Style { get; }
        uint State { get; }
        string AccountID { get; }
        string Address { get; }
        PhoneNumber AddressNormalized { get; }
        bool IsEmailAddress { get; }
        bool IsPhoneNumber { get; }
        string ChatRoomName { get; }
        bool IsArchived { get; }
        int MessageCount { get; }
        bool IsIMessage { get; }

        #endregion
    }
}
