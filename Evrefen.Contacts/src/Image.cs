using System;

namespace Evrefen.Contacts
{
    /// <summary>
    /// A contact photo: its encoded bytes, or where it can be loaded from.
    /// </summary>
    [Serializable]
    public class Image
    {
        public byte[] Data { get; set; }

        public string Url { get; set; }
    }
}
