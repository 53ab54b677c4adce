/*
 * Decodes the leading IHDR fields from a generic PNGChunk's data, in PNG order: width and height
 * as big-endian 32-bit values, then one byte each for bit depth and color type. The Has*
 * properties test single color-type bits. For example, color type 6 gives HasColor and HasAlpha
 * true and HasPalette false, while type 3 gives HasColor and HasPalette true.
 */
using System.IO;

namespace Evrefen.IDeviceLib.Data
{
    public class IHDRChunk : PNGChunk
    {
        public IHDRChunk(PNGChunk c)
            : base(c)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(c.Data));
            Width = ReadUInt32BE(reader);
            Height = ReadUInt32BE(reader);
            BitDepth = reader.ReadByte();
            ColorType = reader.ReadByte();
        }

        public int BitDepth
        {
            get;
            private set;
        }

        public int ColorType
        {
            get;
            private set;
        }

        public bool HasAlpha
        {
            get { return (ColorType & 4) != 0; }
        }

        public bool HasColor
        {
            get { return (ColorType & 2) != 0; }
        }

        public bool HasPalette
        {
            get { return (ColorType & 1) != 0; }
        }

        public uint Height
        {
            get;
            private set;
        }

        public uint Width
        {
            get;
            private set;
        }
    }
}
