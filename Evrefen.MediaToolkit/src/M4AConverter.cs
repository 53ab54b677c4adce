using System;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.Helpers;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// A converter for *.m4f files to *.m4a files. Note! This is just a proxy. iPhone does not really have a file type for ringtones.
    /// </summary>
    /// <example>No conversion between file type is required.
    /// <code>Move method is enough.</code></example>
    [UsedImplicitly]
    public sealed class M4AConverter : IAudioConverter
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the value is handed to the FFmpeg
        /// engine as it is.
        /// </summary>
        private readonly string _ffmpegFilePath;

        /// <summary>
        /// Instantiates an instance of <see cref="M4AConverter"/>.
        /// </summary>
        public M4AConverter() { }

        /// <summary>
        /// Instantiates an instance of <see cref="M4AConverter"/>.
        /// </summary>
        public M4AConverter(string ffmpegFilePath) : this()
        {
            _ffmpegFilePath = ffmpegFilePath;
        }

        /// <inherit-doc />
        async Task IAudioConverter.ConvertAsync(string sourceFilePath, string targetFilePath)
        {
            // Checks nulls, identical paths and a missing source only. An existing target is not
            // checked here.
            ArgumentValidator.Validate(sourceFilePath, targetFilePath);
            // No codec options are passed, so FFmpeg chooses the output format and codecs from the
            // target's extension.
            await FFMpegCommander.ExecuteAsync(_ffmpegFilePath, $" -i \"{sourceFilePath}\" \"{targetFilePath}\"");
        }
    }
}
