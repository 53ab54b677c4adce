namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// iMessage default flags (0x1000 to 0x1057)
    /// Send using the iPhone you get value 0x9005 (36869)
    /// Received you get value 0x3001 (12289)
    /// </summary>
    public enum IMessageFlags
    {
        /// <summary>
        /// Unknown (0) is the default. Any other flag value has no name and shows as its number.
        /// </summary>
        Unknown = 0,
        Received = 0x3001,
        Sent = 0x9005
    }
}
