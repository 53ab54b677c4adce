using System;
using System.IO;
using System.Threading.Tasks;
using Evrefen.Media;
using Evrefen.MediaToolkit.Helpers;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// A converter for <see cref="Evrefen.App.Constants.Mp3FileExtension"/> to <see cref="Evrefen.App.Constants.M4aFileExtension"/> files.
    /// </summary>
    /// <example>Converting an audio file from mp3 to aac via ffmpeg.
    /// <code>ffmpeg -i "source_file.mp3" "target_file.m4a"</code></example>
    [UsedImplicitly]
    public sealed class Mp3Converter: IAudioConverter
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the value is handed to the FFmpeg
        /// engine as it is.
        /// </summary>
        private readonly string _ffmpegFilePath;

        /// <summary>
        /// Instantiates an instance of <see cref="Mp3Converter"/>.
        /// </summary>
        public Mp3Converter(){}
        /// <summary>
        /// Instantiates an instance of <see cref="Mp3Converter"/>.
        /// </summary>
        public Mp3Converter(string ffmpegFilePath) : this()
        {
            _ffmpegFilePath = ffmpegFilePath;
        }

        /// <inherit-doc />
        async Task IAudioConverter.ConvertAsync(string sourceFilePath, string targetFilePath)
        {
            // Checks nulls, identical paths and a missing source only. An existing target is not
            // checked here.
            ArgumentValidator.Validate(sourceFilePath, targetFilePath);
            //File extensions \ codec types:
            //https://stackoverflow.com/questions/7885176/what-are-the-audio-formats-supported-by-the-iphone-as-ringtone
            //Convert it and create a m4a file for iphone ringtone.
            await FFMpegCommander.ExecuteAsync(_ffmpegFilePath,$" -i \"{sourceFilePath}\" -c:a aac -b:a 192k \"{targetFilePath}\"");
        }
    }
}
