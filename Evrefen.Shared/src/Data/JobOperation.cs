using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public enum JobOperation : byte
    {
        [EnumMember]
        New = 0,

        [EnumMember]
        Update = 1,

        [EnumMember]
        Delete = 2,

        // A file the PC sends to the phone app (Evrefen.iDeviceManager.Core Net/FileTransfer).
        [EnumMember]
        UploadToDevice = 3
    }
}
