/*
 * Cuts the range start..end out of an audio file with FFmpeg. When the target ends in .m4r, FFmpeg
 * writes to a temporary .m4a path instead; that output is then copied over the target and deleted.
 */
using System;
using System.IO;
using Evrefen.App;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.Helpers;

namespace Evrefen.MediaToolkit
{
    public class M4ACutter: IAudioCutter
    {
        async Task IAudioCutter.CutAsync(string sourceFilePath, string targetFilePath, bool overwriteTargetIfExists, TimeSpan start, TimeSpan end, CancellationToken token)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath, overwriteTargetIfExists, start, end);
            string m4ATargetFilePath = FFMpegCommander.CopyM4RToM4AIfNeeded(targetFilePath);
            // -ss before -i seeks in the input; -t gives the duration. For example, start 00:10
            // and end 00:40 give "-ss 00:10.00 ... -t 00:30.00".
            await FFMpegCommander.ExecuteAsync(" -ss " + start.ToString(FFMpegCommander.TimeFormat, System.Globalization.CultureInfo.InvariantCulture) + " " +
                                               "-i \"" + sourceFilePath + "\" " +
                                               "-t " + (end - start).ToString(FFMpegCommander.TimeFormat, System.Globalization.CultureInfo.InvariantCulture) + " " +
                                               "\"" + m4ATargetFilePath + "\"", token);

            // The paths differ only when CopyM4RToM4AIfNeeded made a temp path, that is, when the
            // target is .m4r.
            if (targetFilePath != m4ATargetFilePath)
            {
                File.Copy(m4ATargetFilePath, targetFilePath, true);
                DeleteFile(m4ATargetFilePath);
            }
        }

        /// <summary>
        /// Does nothing if the file is already gone.
        /// </summary>
        private static void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
