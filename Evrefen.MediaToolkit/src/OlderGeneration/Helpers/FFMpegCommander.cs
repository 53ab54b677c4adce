/*
 * Runs FFmpeg commands through the MediaToolkit Engine and, for the cutters, maps .m4r paths to
 * temporary .m4a paths. ExecuteAsync runs one command on the thread pool and creates a fresh
 * Engine for each call, disposing it afterwards.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MediaToolkit;
using Evrefen.App;

namespace Evrefen.MediaToolkit.Helpers
{
    internal class FFMpegCommander
    {
        /// <summary>
        /// Minutes, seconds and hundredths, with no hours field: 65.25 seconds formats as
        /// "01:05.25", and a value of an hour or more loses its hour part.
        /// </summary>
        internal const string TimeFormat = @"mm\:ss\.ff";

        internal static async Task ExecuteAsync(string ffMpegCommand, CancellationToken token)
        {
            // The token goes to Task.Run, so it only stops a command that has not started yet; an
            // FFmpeg call that is already running is not interrupted.
            await Task.Run(() =>
            {
                using (var converter = new Engine())
                {
                    converter.CustomCommand(ffMpegCommand);
                }
            }, token);
        }

        /// <summary>
        /// Returns null for null and the very same path for anything that is not .m4r. For .m4r it
        /// returns a new path in the temp folder with the .m4a extension. Callers compare the
        /// result with their input to decide whether to copy back.
        /// </summary>
        internal static string CopyM4RToM4AIfNeeded(string filePath)
        {
            if (filePath == null)
            {
                return null;
            }
            var extension = Path.GetExtension(filePath);
            if (!string.Equals(extension, Constants.M4rFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return filePath;
            }

            // The random base name comes from Path.GetTempFileName, which also creates a zero-byte
            // .tmp file; only that file's name without its extension is reused here.
            string m4ATargetFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + Constants.M4aFileExtension);
            if (File.Exists(m4ATargetFilePath))
            {
                File.Delete(m4ATargetFilePath);
            }

            return m4ATargetFilePath;
        }
    }
}
