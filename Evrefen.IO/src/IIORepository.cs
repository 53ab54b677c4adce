/*
 * Saves, reads and deletes objects of any type by file name.
 */
using System.Threading.Tasks;

namespace Evrefen.IO
{
    public interface IIORepository
    {
        Task SaveAsync<T>(T source, string fileName);

        Task<T> ReadAsync<T>(string fileName);

        Task DeleteAsync(string fileName);
    }
}
