/*
 * Reads the header fields of a PNG chunk from its data bytes: width and height first, then one
 * byte each for bit depth and colour type, whose low three bits answer the palette, colour and
 * alpha flags.
 */
using System.IO;

namespace Evrefen.IPhoneLib
{
  public class IHDRChunk : PNGChunk
  {
    public int BitDepth { get; private set; }
    public int ColorType { get; private set; }
    public bool HasAlpha
    {
      get { return (this.ColorType & 0x04) != 0; }
    }
    public bool HasColor
    {
      get { return (this.ColorType & 0x02) != 0; }
    }
    public bool HasPalette
    {
      get { return (this.ColorType & 0x01) != 0; }
    }
    public uint Height { get; private set; }
    public uint Width { get; private set; }

    public IHDRChunk(PNGChunk c)
        : base(c)
    {
      MemoryStream ms = new MemoryStream(c.Data);
      BinaryReader br = new BinaryReader(ms);
      Width = ReadUInt32BE(br);
      Height = ReadUInt32BE(br);
      BitDepth = br.ReadByte();
      ColorType = br.ReadByte();
    }
  }
}
