/*
 * Cuts start..end from an MP3 with FFmpeg and encodes the piece as AAC at 192 kbps. An .m4r target
 * is first written to a temporary .m4a path, then copied over the target, and the temp file is
 * deleted.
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
    public class Mp3Cutter : IAudioCutter
    {
        async Task IAudioCutter.CutAsync(string sourceFilePath, string targetFilePath, bool overwriteTargetIfExists, TimeSpan start, TimeSpan end, CancellationToken token)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath, overwriteTargetIfExists, start, end);
            string m4ATargetFilePath = FFMpegCommander.CopyM4RToM4AIfNeeded(targetFilePath);
            // "-c copy" sets stream copy for all streams, and the later "-c:a aac -b:a 192k"
            // overrides it for audio. For example, start 00:05 and end 01:20 give "-t 01:15.00".
            await FFMpegCommander.ExecuteAsync(" -ss " 
                                               + start.ToString(FFMpegCommander.TimeFormat, System.Globalization.CultureInfo.InvariantCulture) + 
                                               " -i \"" + sourceFilePath + "\" -t " + (end - start).ToString(FFMpegCommander.TimeFormat, System.Globalization.CultureInfo.InvariantCulture) + 
                                               " -c copy -c:a aac -b:a 192k \"" + m4ATargetFilePath + "\"", token);

            // The paths differ only for an .m4r target; otherwise FFmpeg has already written the
            // target directly.
            if (targetFilePath != m4ATargetFilePath)
            {
                File.Copy(m4ATargetFilePath, targetFilePath, true);
                DeleteFile(m4ATargetFilePath);
            }
        }

        private static void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
