// Stand-in helper shared by the framework and host stand-ins in this folder: runs the work of a
// Begin/End pair on a Task, which is the IAsyncResult that the caller hands back to End.
namespace Stubs
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Begin/End pattern over tasks.
    /// </summary>
    internal static class AsyncCall
    {
        /// <summary>
        /// Runs the work on the thread pool and calls the callback when it has ended.
        /// </summary>
        public static IAsyncResult Begin<T>(Func<T> work, AsyncCallback callback, object state)
        {
            Task<T> task = Task.Factory.StartNew(s => work(), state, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        /// <summary>
        /// Completes at once on the calling thread, for work that must stay on that thread.
        /// </summary>
        public static IAsyncResult Completed<T>(T value, AsyncCallback callback)
        {
            Task<T> task = Task.FromResult(value);
            callback?.Invoke(task);
            return task;
        }

        /// <summary>
        /// Waits for the work and returns its result, throwing the exception that it raised.
        /// </summary>
        public static T End<T>(IAsyncResult result)
        {
            return ((Task<T>)result).GetAwaiter().GetResult();
        }
    }
}
