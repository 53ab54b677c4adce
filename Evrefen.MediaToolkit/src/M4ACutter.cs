using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.Helpers;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Represents a service to cut an *.M4A file to a given range.
    /// </summary>
    [UsedImplicitly]
    public sealed class M4ACutter : IAudioCutter
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the value is handed to the FFmpeg
        /// engine as it is.
        /// </summary>
        private readonly string _ffmpegFilePath;

        /// <summary>
        /// Initializes a new instance of a <see cref="M4ACutter"/>.
        /// </summary>
        public M4ACutter() { }

        /// <summary>
        /// Initializes a new instance of a <see cref="M4ACutter"/>.
        /// </summary>
        public M4ACutter(string ffmpegFilePath) : this()
        {
            _ffmpegFilePath = ffmpegFilePath;
        }
        /// <summary>
        /// Cuts an *.M4A file to the given length.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source audio file.</param>
        /// <param name="targetFilePath">The full file name of the destination audio file.</param>
        /// <param name="overwriteTargetIfExists">Set to <see cref="bool.True"/>, if the file <paramref name="targetFilePath"/> should be overwritten.</param>
        /// <param name="start">The start time to cut from.</param>
        /// <param name="end">The end time to cut to.</param>
        /// <exception cref="ArgumentNullException">One of the file was null.</exception>
        /// <exception cref="ArgumentException">The argument <paramref name="targetFilePath"/> is equal with argument <paramref name="sourceFilePath"/>.</exception>
        /// <exception cref="FileNotFoundException">The source file <paramref name="sourceFilePath"/> or the target file <paramref name="targetFilePath"/> already exists and the <paramref name="overwriteTargetIfExists"/> is <see cref="bool.False"/>.</exception>
        async Task IAudioCutter.CutAsync(string sourceFilePath, string targetFilePath, bool overwriteTargetIfExists, TimeSpan start, TimeSpan end)
        {
            // With overwrite on, validation already deletes an existing target.
            ArgumentValidator.Validate(sourceFilePath, targetFilePath, overwriteTargetIfExists, start, end);
            //m4m must be renamed to m4a if necessary. Otherwise FFMpeg makes problems because it can not detect the correct file type.
            var m4ATargetFilePath = FFMpegCommander.CopyM4RToM4AIfNeeded(targetFilePath);
            //File extensions \ codec types:
            //https://stackoverflow.com/questions/7885176/what-are-the-audio-formats-supported-by-the-iphone-as-ringtone
            //Convert it and create a m4a file for iphone ringtone.
            await FFMpegCommander.ExecuteAsync(_ffmpegFilePath, $" -ss {start.ToString(FFMpegCommander.TimeFormat,CultureInfo.InvariantCulture)} -i \"{sourceFilePath}\" -t {(end-start).ToString(FFMpegCommander.TimeFormat,CultureInfo.InvariantCulture)} \"{m4ATargetFilePath}\"");
            // The paths differ only when the target ends in .m4r. FFmpeg then wrote to a temporary
            // .m4a, which is copied over the target and removed.
            if (targetFilePath != m4ATargetFilePath)
            {
                File.Copy(m4ATargetFilePath, targetFilePath, true);
                DeleteFile(m4ATargetFilePath);
            }
        }
        /// <summary>
        /// Deletes the file if it exists.
        /// </summary>
        /// <param name="filePath">The full file name of the file which should be deleted.</param>
        private static void DeleteFile(string filePath)
        {
            // Used only on the temporary file, never on the caller's source.
            if (File.Exists(filePath))
                File.Delete(filePath);
        }
    }
}
