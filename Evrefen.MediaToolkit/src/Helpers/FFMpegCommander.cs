using System;
using System.IO;
using System.Threading.Tasks;
using Evrefen.MediaToolkit.FFmpeg;

namespace Evrefen.MediaToolkit.Helpers
{
    /// <summary>
    /// Provides the ability to execute ffmpeg command line tools.
    /// </summary>
    internal sealed class FFMpegCommander
    {
        /// <summary>
        /// Only minutes, seconds and hundredths are written, never hours: 1:02:03.5 formats as
        /// 02:03.50.
        /// </summary>
        internal const string TimeFormat = "mm\\:ss\\.ff";
        /// <summary>
        /// Executes a ffmpeg command and waits until it is completed.
        /// </summary>
        /// <param name="ffMpegFilePath">The full file name of the executable of ffmpeg.</param>
        /// <param name="ffMpegCommand">The command to execute with ffmpeg.</param>
        internal static async Task ExecuteAsync(string ffMpegFilePath, string ffMpegCommand)
        {
            // A new engine is created for every command.
            var engine = new Engine(ffMpegFilePath);
            await engine.CustomCommandAsync(ffMpegCommand);
        }

        /// <summary>
        /// Returns a temporary file name with the file extension *.m4a if the given file has the extension *.m4r.
        /// </summary>
        internal static string CopyM4RToM4AIfNeeded(string filePath)
        {
            // Null passes through, so callers get null back.
            if (filePath == null)
                return null;
            // Anything other than .m4r is returned unchanged, so callers detect the temporary case
            // by comparing paths.
            if (!string.Equals(Path.GetExtension(filePath), App.Constants.M4rFileExtension, StringComparison.OrdinalIgnoreCase))
                return filePath;
            // GetTempFileName creates an empty .tmp file in the temp folder. Only its base name is
            // reused here, with the .m4a extension.
            var m4APath = Path.Combine(Path.GetTempPath(),
                $"{Path.GetFileNameWithoutExtension(Path.GetTempFileName())}{App.Constants.M4aFileExtension}");
            // A leftover file is removed so that FFmpeg and File.Copy without overwrite do not
            // find an existing file.
            if (File.Exists(m4APath))
                File.Delete(m4APath);
            return m4APath;
        }
    }
}
