/*
 * Scans a seekable stream for the byte pair 0x21 0xFE and returns the bytes after it as a string.
 * The first byte after the pair gives the string's length.
 */
using System;
using System.IO;

namespace Evrefen.Lima.Crypto
{
    public static class Secret
    {
        public static String Read(Stream stream)
        {
            int read;

            Boolean found = false;
            Int64 last = -1;
            
			while ((read = stream.ReadByte()) != -1)
            {
                string cout;
                cout = Convert.ToString(read, 16);
                if (string.Equals(cout, "fe", StringComparison.InvariantCultureIgnoreCase) && found)
                {
                    last = stream.Position; 
                    break;
                }
                // found only records whether the previous byte was 0x21, so a match needs the two
                // bytes to be adjacent.
                found = string.Equals(cout, "21", StringComparison.InvariantCultureIgnoreCase);
            }

            // Without the marker, reading starts at the end of the stream and the method returns
            // null.
            if (last == -1)
                last = stream.Length;
            stream.Position = last;
            int lenSize = stream.ReadByte();
            int j = 0;
            string sb = null;
            while ((read = stream.ReadByte()) != -1)
            {
                // Each byte becomes one char. For example, the bytes 03 41 42 43 after the marker
                // give length 3 and the string "ABC".
                sb += Convert.ToChar(read).ToString();
                ++j;
                if (j == lenSize)
                    break;
            }
            return (sb);
        }
    }
}
