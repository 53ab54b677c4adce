namespace Evrefen.Media
{
    /// <summary>
    /// Creates the <see cref="IAudioConverter"/> that fits the extension of a source file.
    /// </summary>
    public interface IAudioConverterFactory
    {
        IAudioConverter Create(string sourceFileName);
    }
}
