namespace Evrefen.Net
{
    /// <summary>
    /// Storage quota in bytes.
    /// </summary>
    public class Quota
    {
        public ulong Remaining { get; set; }

        public ulong Total { get; set; }

        public ulong Used { get; set; }
    }
}
