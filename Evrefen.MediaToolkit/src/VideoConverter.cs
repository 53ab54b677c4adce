using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.FFmpeg;
using Evrefen.MediaToolkit.FFmpeg.Model;
using Evrefen.MediaToolkit.FFmpeg.Options;
using Evrefen.MediaToolkit.Helpers;
using Strings = Evrefen.MediaToolkit.FFmpeg.Resources.Strings;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Provides a service for converting video files.
    /// </summary>
    [UsedImplicitly]
    public sealed class VideoConverter: IVideoConverter
    {
        /// <summary>
        /// Null when the parameterless constructor is used; passed on to FFmpeg and the Engine as
        /// it is.
        /// </summary>
        private readonly string _ffmpegFilePath;
        /// <summary>
        /// Creates an instance of a video converter.
        /// </summary>
        public VideoConverter() { }

        /// <summary>
        /// Creates an instance of a video converter.
        /// </summary>
        public VideoConverter(string ffmpegFilePath) : this()
        {
            _ffmpegFilePath = ffmpegFilePath;
        }

        /// <summary>
        /// Extracts an image file from an video file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source video file.</param>
        /// <param name="seekSeconds">The time in seconds where the image should be generated.</param>
        /// <returns>Returns the full file name of the extracted image file.</returns>
        async Task<string> IVideoConverter.ExtractImageAsync(string sourceFilePath, uint seekSeconds)
        {
            // GetTempFileName creates an empty .tmp file. The image is written to the name with
            // .jpg in place of .tmp, which is a separate file.
            var targetFilePath = Path.Combine(Path.GetTempFileName().Replace(".tmp", ".jpg"));
            await ExtractImageAsync(sourceFilePath,targetFilePath,seekSeconds);
            return targetFilePath;
        }

        /// <summary>
        /// Extracts an image file from an video file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source video file.</param>
        /// <param name="targetFilePath">The full file name of the image file.</param>
        /// <param name="seekSeconds">The time in seconds where the image should be generated.</param>
        async Task IVideoConverter.ExtractImageAsync(string sourceFilePath, string targetFilePath, uint seekSeconds)
        {
            await ExtractImageAsync(sourceFilePath,targetFilePath,seekSeconds);
        }

        /// <summary>
        /// Converts a video file to another video file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source file.</param>
        /// <param name="targetFilePath">The full destination file name.</param>
        /// <param name="options">Additional video options. <seealso cref="VideoOptions"/></param>
        async Task IVideoConverter.ConvertAsync(string sourceFilePath, string targetFilePath, VideoOptions options)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath);
            if(options == null)
                throw new ArgumentNullException(nameof(options));
            // Quality is passed as the -crf value; anything above 63 is rejected before FFmpeg
            // runs.
            if(options.Quality > 63)
                throw new ArgumentOutOfRangeException(nameof(VideoOptions.Quality), Strings.Exception_QualityOutOfRange);
            // Checked here so that a refused overwrite fails before FFmpeg starts.
            if(options.OverwriteIfExists == false && File.Exists(targetFilePath))
                throw new IOException($"The file {targetFilePath} already exists, but overwriting option is false.");
            var encoderType = GetEncoder(options.EncoderType);
            // -y is added only when overwriting is allowed; a null string interpolates as nothing.
            var overwrite = options.OverwriteIfExists ? "-y " : null;
            // -map 0 takes every stream of the input. Video is re-encoded with the superfast
            // preset, and audio is copied unchanged.
            await FFMpegCommander.ExecuteAsync(_ffmpegFilePath,$" -i \"{sourceFilePath}\" -map 0 -c:v {encoderType} -crf {options.Quality} -preset superfast -c:a copy {overwrite}\"{targetFilePath}\"");
            // The timestamps are applied after FFmpeg has finished writing, so they are not
            // replaced by the write.
            SetFileTime(sourceFilePath,targetFilePath);
        }

        /// <summary>
        /// Extracts an image file from an video file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source video file.</param>
        /// <param name="targetFilePath">The full file name of the image file.</param>
        /// <param name="seekSeconds">The time in seconds where the image should be generated.</param>
        private async Task ExtractImageAsync(string sourceFilePath, string targetFilePath, uint seekSeconds)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath);
            var inputFile = new MediaFile {Filename = sourceFilePath};
            var outputFile = new MediaFile {Filename = targetFilePath};
            var engine = new Engine(_ffmpegFilePath);
            // The input's metadata is read before the thumbnail is taken from it.
            await engine.GetMetadataAsync(inputFile);
            // Whole seconds only, for example 90 becomes 00:01:30.
            var options = new ConversionOptions {Seek = TimeSpan.FromSeconds(seekSeconds)};
            await engine.GetThumbnailAsync(inputFile, outputFile, options);
            SetFileTime(sourceFilePath, targetFilePath);
        }
        
        /// <summary>
        /// Applies the creation date and the last modified date of the source file to the traget file.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source file.</param>
        /// <param name="targetFilePath">The full file name of the target file.</param>
        private static void SetFileTime(string sourceFilePath, string targetFilePath)
        {
            // Failures are only traced, so an output that was already written is not reported as
            // failed because of its timestamps.
            try
            {
                var fileInfo = new FileInfo(sourceFilePath);
                File.SetCreationTime(targetFilePath, fileInfo.CreationTime);
                File.SetLastWriteTime(targetFilePath, fileInfo.LastWriteTime);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            } 
        }
        /// <summary>
        /// Generates the encoder if some special types like hev1 are requested.
        /// </summary>
        /// <param name="type">The type of encoder.</param>
        private static string GetEncoder(VideoEncoderType type)
        {
            // Iso selects libx265 with the hvc1 tag; every other value selects libx264.
            if (type == VideoEncoderType.Iso)
                return "libx265 -vtag hvc1";
            return "libx264";
        }

    }
}
