// Stand-in for Firebase's task extensions (Firebase.Extensions), which run a task's continuation on Unity's main thread.
// The stand-in services' tasks are complete when returned, so the continuation runs at once on the calling thread.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return task.ContinueWith(continuation, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Current);
        }
    }
}
