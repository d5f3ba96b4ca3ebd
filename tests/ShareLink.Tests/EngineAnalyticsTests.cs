/*
 * Checks that an analytics event the host rejects is saved to a queue file and sent again later. A
 * LoopbackProxy, set as the process's http_proxy, first answers every request with an error, so
 * the event ends up in the queue. The test then switches the proxy's Status to success and calls
 * flushQueuedData. It expects the replayed request to arrive and the queue file to be deleted.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ShareLink.GoogleAnalytics;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    [Collection("Engine")]
    public class EngineAnalyticsTests
    {
        [Fact]
        public async Task FailedEventIsQueuedAndReplayedWithoutValue()
        {
            EngineTestEnv.LayDeviceID();
            LoopbackProxy proxy = new LoopbackProxy();
            // The port is the one the OS gave the listener when it bound to port 0. The variable
            // is set before any event is sent, so the SDK's HTTP goes through the loopback proxy.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.Listener.LocalEndpoint).Port + "/");
            string queue = SystemUtil.LocalDataPath + "\\ga\\GA.queue";

            GoogleAnalyticsSDK sdk = GoogleAnalyticsSDK.getInstance();
            // Deletes any queue left by an earlier run, so the polling below sees only this test's
            // event.
            if (File.Exists(queue))
            {
                File.Delete(queue);
            }

            // The host answers with an error: the event is written to the queue
            await sdk.sendEvent(true, Category.UserOperation.ToString(), UserOperation.Menu.ToString(), "Tutorial");
            string first;
            Assert.True(proxy.Requests.TryTake(out first, 20000));
            Assert.Contains("ea=Menu", first);
            // The file may be written after the failed request returns, so this waits up to about
            // 10 s (100 × 100 ms). The queue stores pairs as key:value, while the request carries
            // key=value.
            for (int i = 0; i < 100 && !(File.Exists(queue) && File.ReadAllText(queue).Contains("ea:Menu")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains("el:Tutorial", File.ReadAllText(queue));

            // A replay sends the queued event, which has no value, and empties the queue
            proxy.Status = "200 OK";
            sdk.flushQueuedData();
            string replay;
            Assert.True(proxy.Requests.TryTake(out replay, 20000));
            Assert.Contains("ec=UserOperation", replay);
            Assert.Contains("ea=Menu", replay);
            Assert.Contains("el=Tutorial", replay);
            // No ev= pair means the queued event is sent again without a value field.
            Assert.DoesNotContain("ev=", replay);
            // Waits up to about 5 s (50 × 100 ms) for the successful replay to remove the queue
            // file.
            for (int i = 0; i < 50 && File.Exists(queue); i++)
            {
                Thread.Sleep(100);
            }
            Assert.False(File.Exists(queue));
        }
    }
}
