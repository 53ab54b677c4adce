using System;

namespace Evrefen.IDeviceLib.Data
{
    public enum MessageMode : int
    {
        /// <summary>
        /// Unknown is 0, yet the notes below say a raw 0 can also be a received message.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Number of this value isnt complete
        /// 0: Possible on address of local user
        /// 2: Everything with service different than SMS and not send by yourself
        /// </summary>
        Received = 2,

        /// <summary>
        /// Number of this value isnt complete
        /// 2: Possible on address of local user
        /// 3: Everything send by yourself
        /// </summary>
        Sent = 3,

        /// <summary>
        /// Other names of Sent used by the callers.
        /// </summary>
        Outgoing = Sent,

        Send = Sent
    }


    /// <summary>
    /// Flags, so types can combine. For example, SMS | iMessage gives 0x05.
    /// </summary>
    [Flags]
    public enum MessageType : byte
    {
        SMS = 0x01,

        MMS = 0x02,

        iMessage = 0x04,

        /// <summary>
        /// Other name of iMessage used by the callers.
        /// </summary>
        IMessage = iMessage
    }


    /// <summary>
    /// Values are 0x2d and 0x2b, not sequential, so any other raw number maps to no name except
    /// Unknown at 0.
    /// </summary>
    [Serializable]
    public enum MessageStyle : ushort
    {
        Unknown = 0,

        /// <summary>
        /// Message will be sent to one address. Content will be TEXT or BINARY
        /// </summary>
        Single = 0x2d,

        /// <summary>
        /// Message will be sent to one and mores address. Content will be TEXT or BINARY
        /// </summary>
        Multi = 0x2b
    }



    public enum SMSContentType : int
    {
        Text = 0,

        Image = 4,

        Unknown = 5,
    }
}
