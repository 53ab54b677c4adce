namespace Evrefen.Media
{
    /// <summary>
    /// Creates the <see cref="IAudioCutter"/> that fits the extension of a source file.
    /// </summary>
    public interface IAudioCutterFactory
    {
        IAudioCutter Create(string sourceFileName);
    }
}
