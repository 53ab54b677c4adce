using System;
using System.Threading.Tasks;

namespace Evrefen.Media
{
    public interface IAudioCutter
    {
        /// <summary>
        /// Writes the span from start to end of the source to targetFilePath.
        /// overwriteTargetIfExists decides whether an existing target is replaced.
        /// </summary>
        Task CutAsync(string sourceFilePath, string targetFilePath, bool overwriteTargetIfExists, TimeSpan start, TimeSpan end);
    }
}
