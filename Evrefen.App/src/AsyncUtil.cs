/*
 * Runs async delegates to completion from synchronous code, blocking the caller until the inner
 * task finishes and returning its result or rethrowing its exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.App
{
    public static class AsyncUtil
    {
        /// <summary>
        /// The default scheduler queues each delegate on the thread pool, so its awaits do not
        /// resume on the blocked caller's context.
        /// </summary>
        private static readonly TaskFactory _taskFactory = new TaskFactory(CancellationToken.None,
            TaskCreationOptions.None,
            TaskContinuationOptions.None,
            TaskScheduler.Default);

        public static void RunSync(Func<Task> task)
            => _taskFactory.StartNew
            (task)
            .Unwrap()
            .GetAwaiter()
            .GetResult();

        public static TResult RunSync<TResult>(Func<Task<TResult>> task)
            => _taskFactory.StartNew
            (task)
            .Unwrap()
            .GetAwaiter()
            .GetResult();
    }
}
