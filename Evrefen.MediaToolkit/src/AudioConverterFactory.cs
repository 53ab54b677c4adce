using System;
using System.IO;
using Evrefen.App;
using Evrefen.Media;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Provides a service to the application for creating and instances of <see cref="IAudioConverter"/>.
    /// </summary>
    public sealed class AudioConverterFactory: IAudioConverterFactory
    {
        /// <summary>
        /// Creates an instance of an <see cref="IAudioConverter"/>.
        /// </summary>
        /// <param name="sourceFileName">The full file name of the source audio file.</param>
        /// <exception cref="ArgumentNullException">The argument <paramref name="sourceFileName"/> is null.</exception>
        /// <exception cref="NotSupportedException">There is not a related implementation for the given file or alike is not supported yet.</exception>
        /// <returns>Returns the related instance casted to <see cref="IAudioConverter"/>.</returns>
        IAudioConverter IAudioConverterFactory.Create(string sourceFileName)
        {
            // The null check comes first because Path.GetExtension would not reject a null path
            // here.
            if(sourceFileName == null)
                throw new ArgumentNullException(nameof(sourceFileName));
            // The extension keeps its leading dot, and the comparisons below ignore case, so
            // upper- and lower-case names pick the same converter.
            var extension = Path.GetExtension(sourceFileName);
            if (string.Equals(extension, Constants.Mp3FileExtension, StringComparison.OrdinalIgnoreCase))
                return new Mp3Converter();
            if (string.Equals(extension, Constants.M4aFileExtension, StringComparison.OrdinalIgnoreCase))
                return new M4AConverter();
            // .m4r files are handled by the same converter as .m4a.
            if (string.Equals(extension, Constants.M4rFileExtension, StringComparison.OrdinalIgnoreCase))
                //not really possible, but this library supports it for the future.
                return new M4AConverter();
            // Every other extension ends here, including a file name with no extension at all.
            throw new NotSupportedException($"The file type {sourceFileName} is not supported yet.");
        }
    }
}
