using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// This class implements the structure and use of a png file chunk.
    /// </summary>
    public class PNGChunk
    {

        #region fields

        /// <summary>
        /// reflects the data member 'Data'.
        /// </summary>
        private byte[] _data;

        /// <summary>
        /// reflects the member Signature.
        /// </summary>
        private byte[] _signature;

        #endregion

        #region constructors
        
        /// <summary>
        /// Clone of an existing instance.
        /// </summary>
        public PNGChunk(PNGChunk c)
        {
            Length = c.Length;
            _signature = c._signature;
            // The data array is shared with the source chunk, not copied.
            _data = c.Data;
            CRC = c.CRC;
        }

        /// <summary>
        /// This c'tor loads an existing chunk from the png file that streams br holds
        /// </summary>
        /// <param name="br">A stream internaly holds infos on the png file 
        /// (name, opening style, etc).</param>
        public PNGChunk(BinaryReader br)
        {
            // The order here follows the chunk layout: length, four-byte type, data, CRC.
            Length = ReadUInt32BE(br);
            _signature = br.ReadBytes(4);
            // The length is unsigned in the file but arrays are indexed by int, so larger values
            // are refused before any allocation.
            if (Length > int.MaxValue)
                throw new InvalidDataException("The chunk length exceeds the maximum allowed by the png format.");
            _data = ReadChunkData(br, (int)Length);
            CRC = ReadUInt32BE(br);
        }

        /// <summary>
        /// The c'tor to initiate a new, empty chunk, only holding the signature.
        /// </summary>
        /// <param name="signature">the signature of a new chunk for 
        /// later addition to a png file.</param>
        public PNGChunk(string signature)
        {
            // A chunk made this way has null data, so Write fails until Data is set.
            _signature = Encoding.ASCII.GetBytes(signature);
        }

        #endregion

        #region inner workings

        /// <summary>
        /// Reads four bytes from the entry BinaryReader stream and converts this
        /// data from big endian byte stream to host byte order.
        /// </summary>
        /// <param name="br">The reader on the png file stream.</param>
        /// <returns>The value in host byte order.</returns>
        protected static uint ReadUInt32BE(BinaryReader br)
        {
            return (uint)(IPAddress.NetworkToHostOrder(br.ReadInt32()));
        }

        /// <summary>
        /// Reads the data block of a chunk without allocating more than the stream can deliver.
        /// </summary>
        /// <param name="br">The reader on the png file stream.</param>
        /// <param name="length">The length of the data block as given in the chunk header.</param>
        /// <returns>The data bytes of the chunk.</returns>
        private static byte[] ReadChunkData(BinaryReader br, int length)
        {
            Stream s = br.BaseStream;
            if (s.CanSeek)
            {
                // On a seekable stream a length beyond the remaining bytes fails early instead of
                // allocating a huge buffer.
                if (length > s.Length - s.Position)
                    throw new EndOfStreamException("The chunk length exceeds the remaining size of the png stream.");
                return br.ReadBytes(length);
            }

            using (MemoryStream ms = new MemoryStream())
            {
                int remaining = length;
                while (remaining > 0)
                {
                    // Non-seekable streams are read in 80 KB blocks, so a false length can only
                    // allocate as much as actually arrives.
                    byte[] block = br.ReadBytes(Math.Min(remaining, 81920));
                    // A short stream ends the loop, and the result is then shorter than Length.
                    if (block.Length == 0)
                        break;
                    ms.Write(block, 0, block.Length);
                    remaining -= block.Length;
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Converts a UInt value from host byte order into a big-endian byte stream
        /// and writes four bytes from this sequence to the entry stream of a BinaryWriter.
        /// </summary>
        /// <param name="bw">The writer on some host byte order stream.</param>
        /// <param name="ui">A unit value in host byte order</param>
        protected static void WriteUInt32BE(BinaryWriter bw, uint ui)
        {
            int hton = IPAddress.HostToNetworkOrder((int)ui);
            bw.Write((uint)hton);
        }

        #endregion

        #region methods

        /// <summary>
        /// Write this chunk to the end of a BinaryWriter stream.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            WriteUInt32BE(bw, Length);      // 4 bytes
            bw.Write(_signature);           // 4 bytes
            bw.Write(_data);                // Length bytes
            WriteUInt32BE(bw, CRC);        // 4 bytes
        }

        #endregion

        #region data members

        /// <summary>
        /// A cyclic redundancy check summary on the data block.
        /// </summary>
        public uint CRC
        {
            get;
            set;
        }

        /// <summary>
        /// The raw data bytes of this chunk. Setting it also updates the length.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                // Length follows the array, but CRC is not recomputed and must be set by the
                // caller.
                Length = (uint)_data.Length;
            }
        }

        /// <summary>
        /// This is a read only public property. Since this data member should be 
        /// automatically set when the Data member is set.
        /// </summary>
        public uint Length
        {
            get;
            private set;
        }

        /// <summary>
        /// The four byte long string, s.a. IHDR, PLTE, tEXt.
        /// </summary>
        public string Signature
        {
            get
            {
                return Encoding.ASCII.GetString(_signature);
            }
        }

        /// <summary>
        /// Read only property that indicates the size of this chunk in bytes.
        /// </summary>
        public uint Size
        {
            get
            {
                // Twelve covers the length, type and CRC fields of four bytes each; a 13-byte data
                // block gives 25.
                return Length + 12;
            }
        }

        #endregion
    }
}
