/*
 * Converts a file with FFmpeg after the two-path check, always encoding the audio as AAC at 192
 * kbps; the container follows the target's extension.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.Helpers;

namespace Evrefen.MediaToolkit
{
    public class Mp3Converter : IAudioConverter
    {
        async Task IAudioConverter.ConvertAsync(string sourceFilePath, string targetFilePath, CancellationToken token)
        {
            ArgumentValidator.Validate(sourceFilePath, targetFilePath);
            await FFMpegCommander.ExecuteAsync(" -i \"" + sourceFilePath + "\" -c:a aac -b:a 192k \"" + targetFilePath + "\"", token);
        }
    }
}
