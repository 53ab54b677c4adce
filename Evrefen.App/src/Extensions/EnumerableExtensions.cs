using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.App.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs body for each item, at most options.MaxDegreeOfParallelism at a time (-1: no limit), and ends when
        /// all have ended; after options.CancellationToken is cancelled no further item starts.
        /// </summary>
        public static async Task ParallelForEachAsync<T>(this IEnumerable<T> source, ParallelOptions options, Func<T, Task> body)
        {
            var degree = options.MaxDegreeOfParallelism > 0 ? options.MaxDegreeOfParallelism : int.MaxValue;
            using (var throttle = new SemaphoreSlim(degree, degree))
            {
                var tasks = new List<Task>();
                foreach (var item in source)
                {
                    await throttle.WaitAsync(options.CancellationToken).ConfigureAwait(false);
                    tasks.Add(Run(item));
                }

                await Task.WhenAll(tasks).ConfigureAwait(false);

                async Task Run(T item)
                {
                    try
                    {
                        await body(item).ConfigureAwait(false);
                    }
                    finally
                    {
                        throttle.Release();
                    }
                }
            }
        }
    }
}
