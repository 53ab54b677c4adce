using System;

namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Raised by <see cref="IFileSystem"/> for every file a search finds.
    /// </summary>
    public sealed class ItemFoundEventArgs : EventArgs
    {
        public string ItemName { get; }

        public ItemFoundEventArgs(string itemName)
        {
            ItemName = itemName;
        }
    }
}
