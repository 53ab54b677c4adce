/*
 * Extracts a length-prefixed run of text from a GIF comment extension in a stream; the license
 * provider uses it to recover key material. Read scans for byte 0x21 followed directly by 0xFE,
 * keeps the position just after them, then reads one length byte and that many following bytes as
 * characters.
 */
using System;
using System.IO;
using System.Text;

namespace Evrefen.Common.GetLicense
{
    public class Secret
    {
        /// <summary>
        /// Offset just after the comment marker; -1 means not found yet.
        /// </summary>
        long position;

        public Secret()
        {
            position = -1;
        }


        public string Read(Stream stream)
        {
            int b = 0;
            string h = null;
            bool firstb = false;
            string result = null;
            int i = 0;
            int length = 0;
            StringBuilder sb = new StringBuilder();

            try
            {
                // detect comment extension block of gif image
                if (stream == null)
                {
                    return result;
                }
                while ((b = stream.ReadByte()) != -1)
                {
                    h = Convert.ToString(b, 16).ToLower();
                    // 0xFE counts only when the byte immediately before it was 0x21; any other
                    // byte clears the flag.
                    if (h.CompareTo("fe") == 0 && firstb)
                    {
                        position = stream.Position;
                        break;
                    }
                    else
                    {
                        firstb = false;
                        if (h.CompareTo("21") == 0)
                        {
                            firstb = true;
                        }
                        else
                        {
                            firstb = false;
                        }
                    }
                }
                // Without a marker, reading starts at the end of the stream, so the result is
                // empty.
                if (position == -1)
                {
                    position = stream.Length;
                }
                stream.Position = position;
                // Example: a length byte of 5 yields the next five bytes as five characters, or
                // fewer if the stream ends first. A length of 0 never matches the counter, so the
                // rest of the stream is read.
                length = stream.ReadByte();
                while ((b = stream.ReadByte()) != -1)
                {
                    sb.Append(System.Convert.ToChar(b));
                    i++;
                    if (i == length)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return sb.ToString();
        }
    }
}
