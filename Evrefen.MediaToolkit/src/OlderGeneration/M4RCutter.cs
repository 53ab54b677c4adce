/*
 * Cuts start..end from an M4R file through FFmpeg, using temporary .m4a paths. The source is
 * copied to one temp path, and FFmpeg reads that copy. FFmpeg writes to a second temp path when
 * the target is also .m4r, and that output is then copied onto the target. Both temporary files
 * are deleted at the end.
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
    public class M4RCutter: IAudioCutter
    {
        async Task IAudioCutter.CutAsync(string sourceFilePath, string targetFilePath, bool overwriteTargetIfExists, TimeSpan start, TimeSpan end, CancellationToken token)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath, overwriteTargetIfExists, start, end);
            string m4ASourceFilePath = FFMpegCommander.CopyM4RToM4AIfNeeded(sourceFilePath);
            string m4ATargetFilePath = FFMpegCommander.CopyM4RToM4AIfNeeded(targetFilePath);
            // Gives FFmpeg the data under an .m4a name. File.Copy without overwrite needs the
            // generated path to be free, which CopyM4RToM4AIfNeeded ensured by deleting any file
            // there.
            File.Copy(sourceFilePath, m4ASourceFilePath);

            // The input is the temporary copy, not the original; e.g. start 01:00 and end 01:30
            // give "-ss 01:00.00 ... -t 00:30.00".
            await FFMpegCommander.ExecuteAsync(" -ss " + start.ToString(FFMpegCommander.TimeFormat, System.Globalization.CultureInfo.InvariantCulture) + " " +
                                               "-i \"" + m4ASourceFilePath + "\" " +
                                               "-t " + (end - start).ToString(FFMpegCommander.TimeFormat, System.Globalization.CultureInfo.InvariantCulture) + " " +
                                               "\"" + m4ATargetFilePath + "\"", token);

            // The temporary source copy is no longer needed once FFmpeg has finished.
            if (sourceFilePath != m4ASourceFilePath)
            {
                DeleteFile(m4ASourceFilePath);
            }
            // The output is moved from its temp .m4a path onto the .m4r target, replacing any file
            // already there.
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
