/*
 * Grabs a single video frame as an image file through the MediaToolkit Engine. One overload writes
 * to a path the caller chooses; the other builds a temp file name ending in .jpg and returns it.
 * Both go through the private ExtractImage, which reads the metadata, takes a thumbnail at the
 * seek offset and then copies the source's timestamps onto the image.
 */
using System;
using System.IO;
using Evrefen.Media;
using MediaToolkit;
using MediaToolkit.Model;
using MediaToolkit.Options;

using Trace = System.Diagnostics.Trace;

namespace Evrefen.MediaToolkit
{
    public class VideoConverter : IVideoConverter
    {
        string IVideoConverter.ExtractImage(string sourceFilePath, uint seekSeconds)
        {
            // GetTempFileName creates a zero-byte .tmp file and returns its path. Replace turns
            // "...\X.tmp" into "...\X.jpg"; it is case-sensitive and acts on every ".tmp" in the
            // full path. Path.Combine with one argument returns that argument unchanged.
            var imageFile = Path.Combine(Path.GetTempFileName().Replace(".tmp", ".jpg"));
            ExtractImage(sourceFilePath, imageFile, seekSeconds);
            return imageFile;
        }

        void IVideoConverter.ExtractImage(string sourceFilePath, string targetFilePath, uint seekSeconds)
        {
            ExtractImage(sourceFilePath, targetFilePath, seekSeconds);
        }

        private void ExtractImage(string sourceFilePath, string targetFilePath, uint seekSeconds)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            if (targetFilePath == null)
            {
                throw new ArgumentNullException(nameof(targetFilePath));
            }

            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException("The file " + sourceFilePath + " couldn't be find.\'");
            }

            MediaFile inputFile = new MediaFile { Filename = sourceFilePath },
                      outputFile = new MediaFile { Filename = targetFilePath };

            using (var engine = new Engine())
            {
                // Fills inputFile's metadata before the frame is taken. The seek offset is whole
                // seconds, so seekSeconds 90 seeks to 00:01:30.
                engine.GetMetadata(inputFile);
                ConversionOptions options = new ConversionOptions { Seek = TimeSpan.FromSeconds(seekSeconds) };
                engine.GetThumbnail(inputFile, outputFile, options);
            }

            // Copying the timestamps is best-effort. Any failure, for example a missing output
            // file, is logged through Trace and swallowed, so the method still returns normally.
            try
            {
                var sourceFileInfo = new FileInfo(sourceFilePath);
                File.SetCreationTime(targetFilePath, sourceFileInfo.CreationTime);
                File.SetLastWriteTime(targetFilePath, sourceFileInfo.LastWriteTime);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }
    }
}
