using System.Threading.Tasks;

namespace Evrefen.Net
{
    public interface IRatingService
    {
        /// <summary>
        /// Sends the given rating request; the task carries no result.
        /// </summary>
        Task SendAsync(RatingRequest source);
    }
}
