/*
 * Guesses a file's text encoding from its first four bytes by matching known byte order marks,
 * falling back to code page 1252 when none matches.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Evrefen.App
{
    public class FileEncodingDetector
    {
        public async Task<Encoding> GetEncodingAsync(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            byte[] bom = new byte[4];

            using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Unread slots stay zero, so short or empty files fall through to the default
                // unless their leading bytes form a mark.
                await file.ReadAsync(bom, 0, 4);
            }

            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
                return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
                return Encoding.UTF8;
            // Tested before the UTF-16LE mark because FF FE also begins UTF-32LE, so the order of
            // these tests matters.
            if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0 && bom[3] == 0)
                return Encoding.UTF32; //UTF-32LE
            if (bom[0] == 0xff && bom[1] == 0xfe)
                return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff)
                return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff)
                return new UTF32Encoding(true, true); //UTF-32BE
            return Encoding.GetEncoding(1252);
        }

    }
}
