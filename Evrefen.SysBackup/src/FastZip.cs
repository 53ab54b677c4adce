using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace Evrefen.Arc.Zip
{
    /// <summary>
    /// Packs a single file into a password protected zip archive and unpacks it again (over SharpZipLib).
    /// </summary>
    public class FastZip
    {
        /// <summary>
        /// Writes <paramref name="sourceFile"/> as the only entry of the archive
        /// <paramref name="zipFileName"/>, protected with <paramref name="password"/> when one is given.
        /// </summary>
        /// <returns>Size of the archive in bytes</returns>
        public long CreateZip(string zipFileName, string sourceFile, string password)
        {
            FileInfo source = new FileInfo(sourceFile);

            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFileName)))
            {
                zipStream.SetLevel(9);

                if (!string.IsNullOrEmpty(password))
                {
                    zipStream.Password = password;
                }

                ZipEntry entry = new ZipEntry(ZipEntry.CleanName(source.Name));
                entry.DateTime = source.LastWriteTime;
                entry.Size = source.Length;
                zipStream.PutNextEntry(entry);

                using (FileStream input = source.OpenRead())
                {
                    input.CopyTo(zipStream);
                }

                zipStream.CloseEntry();
                zipStream.Finish();
            }

            return new FileInfo(zipFileName).Length;
        }

        /// <summary>
        /// Writes the only entry of the archive <paramref name="zipFileName"/> to
        /// <paramref name="targetFile"/>, opened with <paramref name="password"/>.
        /// </summary>
        public void ExtractZip(string zipFileName, string targetFile, string password)
        {
            using (ZipFile zipFile = new ZipFile(zipFileName))
            {
                zipFile.Password = password;

                using (Stream input = zipFile.GetInputStream(zipFile[0]))
                using (FileStream output = File.Create(targetFile))
                {
                    input.CopyTo(output);
                }
            }
        }
    }
}
