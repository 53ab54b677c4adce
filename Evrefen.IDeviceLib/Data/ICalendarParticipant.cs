using System;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Members shared by the entity classes of every iOS version that implement it.
    /// </summary>
    public interface ICalendarParticipant
    {
        string Email { get; }
        uint EntityType { get; }
        uint? Id { get; }
        uint IdentityId { get; }
        bool IsSelf { get; }
        uint OwnerId { get; }
        uint PendingStatus { get; }
        uint Role { get; }
        uint Status { get; }
        uint Type { get; }
        string UUId { get; }
    }
}
