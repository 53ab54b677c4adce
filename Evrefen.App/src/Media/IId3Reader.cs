using System.Threading.Tasks;

namespace Evrefen.Media
{
    public interface IId3Reader
    {
        /// <summary>
        /// Reads the tag and stream properties of one file into an AudioTrack.
        /// </summary>
        Task<AudioTrack> ReadAsync(string audioFilePath);
    }
}
