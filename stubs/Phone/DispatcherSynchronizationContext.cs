// Stand-in for the phone's UI thread: a SynchronizationContext whose work runs on the one thread that pumps it.
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { d(state); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
        }

        /// <summary>Runs the queued work on the calling thread until none has come for the given time.</summary>
        public void RunUntilIdle(TimeSpan quiet)
        {
            Action work;
            while (queue.TryTake(out work, quiet))
            {
                work();
            }
        }
    }
}
