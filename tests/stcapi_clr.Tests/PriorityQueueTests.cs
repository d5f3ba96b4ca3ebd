/*
 * Tests a queue shared between threads in which lower priority values are served first and equal
 * values keep their arrival order. popOrWait blocks until an item arrives, a signal comes or the
 * timeout passes. After a signal, an empty queue answers null at once.
 */
using System.Threading;
using System.Threading.Tasks;
using Intel.STC.Utils;
using Xunit;

namespace stcapi_clr.Tests
{
    public class PriorityQueueTests
    {
        [Fact]
        public void LowerPriorityIndexIsServedFirstAndEqualPrioritiesInArrivalOrder()
        {
            var queue = new ThreadPriorityQueue<object, int>(new IntPriorityConverter());
            queue.push("low-1", 3);
            queue.push("high-1", 0);
            queue.push("low-2", 3);
            queue.push("mid", 1);
            queue.push("high-2", 0);

            var order = new object[5];
            for (int i = 0; i < order.Length; i++)
                order[i] = queue.popOrWait(0);

            Assert.Equal(new object[] { "high-1", "high-2", "mid", "low-1", "low-2" }, order);
        }

        [Fact]
        public void AWaitingPopIsWokenByAPushFromAnotherThread()
        {
            var queue = new ThreadPriorityQueue<object, int>(new IntPriorityConverter());
            // A timeout of -1 waits without limit; the sleep gives the task time to start blocking
            // before the push.
            Task<object> pop = Task.Run(() => queue.popOrWait(-1));
            Thread.Sleep(200);
            Assert.False(pop.IsCompleted);

            queue.push("item", 2);

            Assert.True(pop.Wait(5000));
            Assert.Equal("item", pop.Result);
        }

        [Fact]
        public void SignalReleasesWaitersAndThenEmptyQueuePopsNullWithoutBlocking()
        {
            var queue = new ThreadPriorityQueue<object, int>(new IntPriorityConverter());
            Task<object> pop = Task.Run(() => queue.popOrWait(-1));
            Thread.Sleep(200);

            // The signal wakes the blocked pop with null and stays in force: later pops on an
            // empty queue return null instead of waiting.
            queue.signal();

            Assert.True(pop.Wait(5000));
            Assert.Null(pop.Result);
            // Items still queued after the signal are handed out before the null.
            queue.push("left", 0);
            Assert.Equal("left", queue.popOrWait(-1));
            Assert.Null(queue.popOrWait(-1));
        }

        [Fact]
        public void PopOnAnEmptyQueueReturnsNullWhenTheWaitTimesOut()
        {
            var queue = new ThreadPriorityQueue<object, int>(new IntPriorityConverter());
            // With nothing queued, a 50 ms wait ends in null.
            Assert.Null(queue.popOrWait(50));
        }
    }
}
