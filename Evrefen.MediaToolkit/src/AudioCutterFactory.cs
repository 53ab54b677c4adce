using System;
using System.IO;
using Evrefen.App;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Provides a service to the application for creating and instances of <see cref="IAudioCutter"/>.
    /// </summary>
    public sealed class AudioCutterFactory: IAudioCutterFactory
    {
        /// <summary>
        /// Creates an instance of an <see cref="IAudioCutter"/>.
        /// </summary>
        /// <param name="sourceFileName">The full file name of the source audio file.</param>
        /// <exception cref="ArgumentNullException">The argument <paramref name="sourceFileName"/> is null.</exception>
        /// <exception cref="NotSupportedException">There is not a related implementation for the given file or alike is not supported yet.</exception>
        /// <returns>Returns the related instance casted to <see cref="IAudioCutter"/>.</returns>
        IAudioCutter IAudioCutterFactory.Create(string sourceFileName)
        {
            // The null check comes first because Path.GetExtension would not reject a null path
            // here.
            if(sourceFileName == null)
                throw new ArgumentNullException(nameof(sourceFileName));
            // The comparisons below ignore case, so upper- and lower-case extensions pick the same
            // cutter.
            var extension = Path.GetExtension(sourceFileName);
            if (string.Equals(extension, Constants.Mp3FileExtension, StringComparison.OrdinalIgnoreCase))
                return new Mp3Cutter();
            if (string.Equals(extension, Constants.M4aFileExtension, StringComparison.OrdinalIgnoreCase))
                return new M4ACutter();
            // .m4r gets its own cutter because it runs FFmpeg on temporary .m4a copies of both
            // source and target.
            if (string.Equals(extension, Constants.M4rFileExtension, StringComparison.OrdinalIgnoreCase))
                return new M4RCutter();
            throw new NotSupportedException($"The file type {sourceFileName} is not supported yet.");
        }
    }
}
