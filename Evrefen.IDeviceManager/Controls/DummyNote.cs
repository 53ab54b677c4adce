using System;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The first entry of the notes view's account list: all notes of every account.
    /// </summary>
    [Serializable]
    internal class DummyNote : INoteAccount
    {
        public uint DefaultStoreId { get; set; }

        /// <summary>
        /// uint.MaxValue, an id no stored account is expected to use.
        /// </summary>
        public uint Id { get; set; }

        public INote[] Items { get; set; }

        public string Name { get; set; }

        internal DummyNote()
        {
            Id = uint.MaxValue;
            Name = Strings.All;
            Items = new INote[0];
        }
    }
}
