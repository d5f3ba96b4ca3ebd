/*
 * Keeps one FIFO lane per converted priority and dequeues from the lowest-numbered non-empty lane,
 * so earlier lanes always drain first.
 */
using System.Collections.Generic;
namespace Intel.STC.Utils {
    public class LimitedPriorityQueue<T, P> {
        private readonly IPriorityConverter<P> converter;
        private readonly Queue<T>[] queueList;

        public LimitedPriorityQueue(IPriorityConverter<P> converter) {
            this.converter = converter;
            queueList = new Queue<T>[converter.PriorityCount];
            for (int i = 0; i < queueList.Length; i++) {
                queueList[i] = new Queue<T>();
            }
        }

        public void Enqueue(T item, P priority) {
            // Convert's result indexes the lane array, so it must be from 0 to below
            // PriorityCount.
            queueList[converter.Convert(priority)].Enqueue(item);
        }

        /// <summary>
        /// Returns default(T) when every lane is empty; use IsEmpty to tell that case apart from a
        /// stored default value.
        /// </summary>
        public T Dequeue() {
            foreach (var queue in queueList) {
                if (queue.Count != 0) {
                    return queue.Dequeue();
                }
            }

            return default(T);
        }

        public bool IsEmpty
        {
            get
            {
                foreach (var queue in queueList)
                    if (queue.Count > 0) return false;
                return true;
            }
        }
    }
}
