using System.Threading;

namespace Intel.STC.Utils
{
    /// <summary>
    /// A LimitedPriorityQueue shared between threads: popOrWait blocks until an item is pushed,
    /// and once signal has been called an empty queue pops default(T) at once.
    /// </summary>
    public class ThreadPriorityQueue<T, P>
    {
        private readonly LimitedPriorityQueue<T, P> queue;
        private bool signalled = false;

        public ThreadPriorityQueue(IPriorityConverter<P> converter)
        {
            queue = new LimitedPriorityQueue<T, P>(converter);
        }

        public void push(T item, P priority)
        {
            lock (queue)
            {
                queue.Enqueue(item, priority);
                Monitor.Pulse(queue);
            }
        }

        /// <summary>
        /// Waits at most milliseconds (-1 for ever) for an item; default(T) on timeout or when
        /// signalled and empty.
        /// </summary>
        public T popOrWait(int milliseconds)
        {
            lock (queue)
            {
                while (queue.IsEmpty && !signalled)
                {
                    if (!Monitor.Wait(queue, milliseconds))
                        return default(T);
                }
                return queue.Dequeue();
            }
        }

        /// <summary>
        /// Wakes every waiter; from now on an empty queue no longer blocks.
        /// </summary>
        public void signal()
        {
            lock (queue)
            {
                signalled = true;
                Monitor.PulseAll(queue);
            }
        }
    }
}
