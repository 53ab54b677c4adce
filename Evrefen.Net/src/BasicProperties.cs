using System;

namespace Evrefen.Net
{
    /// <summary>
    /// The dates of a file of an online storage, set after its upload (<see cref="FileInfo.SetBasicPropertiesAsync"/>).
    /// </summary>
    public sealed class BasicProperties
    {
        public DateTimeOffset DateModified { get; set; }

        public DateTimeOffset ItemDate { get; set; }
    }
}
