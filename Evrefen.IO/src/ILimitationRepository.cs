/*
 * Saves, reads and deletes one stored object per type, without file names.
 */
using System.Threading.Tasks;

namespace Evrefen.IO
{
    public interface ILimitationRepository
    {
        Task SaveAsync<T>(T source);

        Task<T> ReadAsync<T>();

        Task DeleteAsync<T>();
    }
}
