/*
 * Extracts a single frame from a video as a JPEG image using MediaToolkit. Both interface methods
 * call the private ExtractImage, and the overload without a target builds a temporary path and
 * returns it. After extraction, the source file's creation and last-write times are copied onto
 * the image.
 */
using MediaToolkit.Model;
using MediaToolkit.Options;
using System;
using System.Diagnostics;
using System.IO;

namespace Evrefen.App
{
    /// <summary>
    /// Provides methods for extracting a still image from a video file.
    /// </summary>
    public class VideoFileConverter : IVideoFileConverter
    {
        string IVideoFileConverter.ExtractImage(string sourceFilePath, uint seekSeconds)
        {
            // GetTempFileName yields a unique .tmp name, and replacing that extension gives a
            // unique JPEG path.
            var targetFilePath = Path.Combine(Path.GetTempFileName().Replace(".tmp", Constants.JpgFileExtension));
            ExtractImage(sourceFilePath, targetFilePath, seekSeconds);
            return targetFilePath;
        }

        void IVideoFileConverter.ExtractImage(string sourceFilePath, string targetFilePath, uint seekSeconds)
        {
            ExtractImage(sourceFilePath, targetFilePath, seekSeconds);
        }


        /// <summary>
        /// seekSeconds is unsigned, so the seek position is never negative. For example, a value of
        /// 5 takes the frame at 00:00:05.
        /// </summary>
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
                throw new FileNotFoundException($"The file {sourceFilePath} couldn't be find.'");
            }


            var mediaToRead = new MediaFile { Filename = sourceFilePath };
            var mediaToWrite = new MediaFile { Filename = targetFilePath };
            using (var engine = new MediaToolkit.Engine())
            {
                // Reads the source metadata before requesting the thumbnail at the seek position.
                engine.GetMetadata(mediaToRead);

                var options = new ConversionOptions()
                {
                    Seek = TimeSpan.FromSeconds(seekSeconds),
                };

                engine.GetThumbnail(mediaToRead, mediaToWrite, options);
            }

            // A failure to copy the timestamps is only traced, so an extracted frame is kept even
            // when its times cannot be copied.
            try
            {
                var fileInfo = new FileInfo(sourceFilePath);

                File.SetCreationTime(targetFilePath, fileInfo.CreationTime);
                File.SetLastWriteTime(targetFilePath, fileInfo.LastWriteTime);
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }
        }
    }
}
