/*
 * Converts a file by handing the source and target to FFmpeg after the two-path check. No codec
 * options are given, so FFmpeg chooses the output format from the target's extension.
 */
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.Helpers;

namespace Evrefen.MediaToolkit
{
    public class M4AConverter : IAudioConverter
    {
        async Task IAudioConverter.ConvertAsync(string sourceFilePath, string targetFilePath, CancellationToken token)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath);
            // Both paths are wrapped in double quotes so that spaces in them stay part of one
            // argument.
            await FFMpegCommander.ExecuteAsync(" -i \"" + sourceFilePath + "\" \"" + targetFilePath + "\"", token);
        }
    }
}
