/*
 * Keeps one stored object per type on top of an IIORepository, using the type's short name as the
 * file name. On read, storage errors are swallowed and replaced by a new instance of the type.
 */
using System;
using System.Threading.Tasks;

namespace Evrefen.IO
{
    public sealed class LimitationRepository : ILimitationRepository
    {
        private readonly IIORepository _repository;

        public LimitationRepository(IIORepository repository)
        {
            _repository = repository;
        }

        async Task ILimitationRepository.SaveAsync<T>(T source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            await _repository.SaveAsync(source, GetFileName<T>());
        }

        async Task<T> ILimitationRepository.ReadAsync<T>()
        {
            T result = default;

            try
            {
                result = await _repository.ReadAsync<T>(GetFileName<T>());
            }
            catch
            {
            }

            // A null result, including one left by a swallowed exception, is replaced through
            // Activator.CreateInstance. That call needs a public parameterless constructor and
            // throws from here otherwise.
            return result ?? (T) Activator.CreateInstance(typeof(T));
        }

        async Task ILimitationRepository.DeleteAsync<T>()
        {
            await _repository.DeleteAsync(GetFileName<T>());
        }

        private static string GetFileName<T>()
        {
            // Only the simple name is used, so two classes named Settings in different namespaces
            // share one file.
            return typeof(T).Name;
        }
    }
}
