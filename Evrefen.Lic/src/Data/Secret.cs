/*
 * Reads a length-prefixed string hidden in a seekable stream. It scans byte by byte for 0x21
 * directly followed by 0xFE. It then reads one length byte and up to that many following bytes,
 * turning each byte into one char.
 */
using System;
using System.IO;

namespace Evrefen.Lic.Data
{
    public static class Secret
    {
        public static string Read(Stream stream)
        {
            int b;
            bool bOld = false;
            long pos = -1;
            while ((b = stream.ReadByte()) != -1)
            {
                var hexValue = Convert.ToString(b, 16);
                if ((string.Equals(hexValue, "fe", StringComparison.InvariantCultureIgnoreCase)) & bOld)
                {
                    pos = stream.Position;
                    break;
                }
                bOld = string.Equals(hexValue, "21", StringComparison.InvariantCultureIgnoreCase);
            }

            // Without the marker, reading starts at the end of the stream, so the length read is
            // -1 and null is returned.
            if (pos == -1)
            {
                pos = stream.Length;
            }
            stream.Position = pos;
            var size = stream.ReadByte();
            var i = 0;
            string dummyValue = null;
            while ((b = stream.ReadByte()) != -1)
            {
                dummyValue += Convert.ToChar(b).ToString();
                i++;
                // A length byte of 0 never equals i, so every remaining byte is read.
                if (i == size)
                {
                    break;
                }
            }
            return dummyValue;
        }
    }
}
