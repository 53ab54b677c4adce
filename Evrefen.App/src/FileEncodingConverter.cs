/*
 * Re-encodes a text file as UTF-8 with a byte order mark. The detector first guesses the source
 * encoding, then the content streams in chunks into the target, or into a new temporary file whose
 * path is returned.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Evrefen.App
{
    public class FileEncodingConverter : IFileConverter
    {
        async Task<string> IFileConverter.ConvertAsync(string sourceFilePath, string? targetFilePath)
        {
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException();
            }
            try
            {
                FileEncodingDetector det = new FileEncodingDetector();
                var sourceEncoding = await det.GetEncodingAsync(sourceFilePath);
                // GetTempFileName creates an empty file, so the existence check below deletes it
                // before the copy recreates it.
                targetFilePath ??= Path.GetTempFileName();
                if (File.Exists(targetFilePath))
                    File.Delete(targetFilePath);
                await this.CopyFileContentAsync(sourceFilePath, targetFilePath, sourceEncoding);
            }
            catch (DecoderFallbackException)
            {
                // A decoding failure retries the whole copy reading the source as code page 1252,
                // and File.Create truncates any partial output first.
                var sourceEncoding = Encoding.GetEncoding(1252);
                await CopyFileContentAsync(sourceFilePath, targetFilePath, sourceEncoding);
            }

            return targetFilePath;
        }

        private async Task CopyFileContentAsync(string sourceFilePath, string targetFilePath, Encoding sourceEncoding)
        {

            char[] buffer = new char[4096];
            // Disposing both streams at block end flushes the writer, and UTF8Encoding(true) emits
            // a BOM as the first output bytes.
            using (StreamReader reader = new StreamReader(File.OpenRead(sourceFilePath), sourceEncoding))
            using (StreamWriter writer = new StreamWriter(File.Create(targetFilePath), new System.Text.UTF8Encoding(true)))
            {
                int readNum;
                while ((readNum = await reader.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                {
                    await writer.WriteAsync(buffer, 0, readNum).ConfigureAwait(false);
                }
            }
        }

    }
}
