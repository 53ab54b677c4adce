using System.Threading.Tasks;

namespace Evrefen.Media
{
    public interface IId3Writer
    {
        /// <summary>
        /// Writes track's tag fields into the file. The result tells whether it worked.
        /// </summary>
        Task<bool> WriteAsync(string audioFilePath, AudioTrack track);
    }
}
