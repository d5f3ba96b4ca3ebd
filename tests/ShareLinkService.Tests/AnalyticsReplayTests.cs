/*
 * Checks that queued analytics hits are sent again from the GA.queue file and that refused ones
 * stay queued. The static field starts a listener and sets http_proxy to it before the static
 * constructor moves the data folder, so the SDK's requests reach Serve. Serve records each body
 * and answers 500 when the body contains fail. Each test writes queue lines of tab-separated
 * key:value pairs and runs a load or flush on the SDK singleton. It then checks the recorded
 * bodies, which carry those pairs as key=value, and what is left in the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ShareLinkService.Tests
{
    public class AnalyticsReplayTests
    {
        // The analytics host is stood in for by a proxy on loopback: hits whose body names
        // "fail" are refused, the others accepted. The proxy is read at the first request, so
        // all cases share it.
        private static readonly List<string> bodies = new List<string>();
        /// <summary>
        /// Static field initializers run before the static constructor body, so http_proxy is set
        /// before the data folder changes.
        /// </summary>
        private static readonly TcpListener listener = StartProxy();

        static AnalyticsReplayTests()
        {
            // ShareLink's tests may run at the same time in another process and keep their own
            // queue under the same data folder, so these cases use a folder of their own.
            SystemUtil.LocalDataPath = Path.Combine(Path.GetTempPath(), "ShareLinkService-" + Guid.NewGuid());
            // The installer leaves the DeviceID file that the client reads when it is made.
            Directory.CreateDirectory("/BRIVERIA/Share Link");
            File.WriteAllText("/BRIVERIA/Share Link/DeviceID", "device-007\n");
        }

        [Fact]
        public async Task ReplaySendsQueuedHitsAgainAndKeepsTheFailedOnes()
        {
            // Cleared so the count below holds only this test's hits; the other tests only use
            // Contains.
            lock (bodies)
                bodies.Clear();

            GoogleAnalyticsSDK sdk = GoogleAnalyticsSDK.getInstance();
            string queue = SystemUtil.LocalDataPath + "\\ga\\GA.queue";
            File.WriteAllLines(queue, new[] {
                "ct:False\tt:event\tec:Connection\tea:Send\tel:Windows\tev:1\tcd1:Windows\tcd2:Send\tcd5:TCP",
                "ct:True\tt:event\tec:Setting\tea:Reset",
                "ct:True\tt:timing\tutc:Discovery\tutv:fail\tutt:3000"
            });

            // Traced: each of the three lines becomes one request, so three bodies are recorded
            // whether each is accepted or refused.
            await sdk.loadFromFile();

            lock (bodies)
            {
                Assert.Equal(3, bodies.Count);
                Assert.Contains(bodies, b => b.Contains("ea=Send") && b.Contains("cd1=Windows") && b.Contains("cd5=TCP"));
                // The Reset line has no ev key, so its body has no ev parameter.
                Assert.Contains(bodies, b => b.Contains("ea=Reset") && !b.Contains("ev="));
            }
            string[] left = File.ReadAllLines(queue);
            // Only the refused timing hit stays, since its utv value makes the proxy answer 500.
            Assert.Single(left);
            Assert.Contains("utv:fail", left[0]);
        }

        [Fact]
        public void FlushReturnsAfterTheQueuedHitsAreSent()
        {
            GoogleAnalyticsSDK sdk = GoogleAnalyticsSDK.getInstance();
            string queue = SystemUtil.LocalDataPath + "\\ga\\GA.queue";
            File.WriteAllLines(queue, new[] { "ct:True\tt:event\tec:Setting\tea:Flush" });

            // flushQueuedData returns only after the hits are sent, so the body is already
            // recorded here.
            sdk.flushQueuedData();

            lock (bodies)
                Assert.Contains(bodies, b => b.Contains("ea=Flush"));
            // With every hit accepted, the queue file is removed.
            Assert.False(File.Exists(queue));
        }

        [Fact]
        public void FlushKeepsAnOversizedQueueWhoseLineCannotBeParsed()
        {
            GoogleAnalyticsSDK sdk = GoogleAnalyticsSDK.getInstance();
            string queue = SystemUtil.LocalDataPath + "\\ga\\GA.queue";
            var lines = new List<string>();
            // Six lines of over 1 MiB each put the queue above 6 MiB.
            for (int i = 0; i < 6; i++)
                lines.Add("ct:True\tt:event\tec:Fill\tea:" + new string('x', 1024 * 1024));
            // A blank line, then a hit that must not be trimmed and that the host refuses.
            lines.Add("");
            lines.Add("ct:False\tt:event\tec:Keep\tea:fail");
            File.WriteAllLines(queue, lines);

            sdk.flushQueuedData();

            // The refused Keep hit is still in the file after the flush.
            Assert.Contains("ec:Keep", File.ReadAllText(queue));
        }

        private static TcpListener StartProxy()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // A background thread does not keep the test process alive once the tests end.
            new Thread(() => Serve(listener, bodies)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpListener listener, List<string> bodies)
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var head = new StringBuilder();
                        // Headers are read one byte per char up to the blank line.
                        while (!head.ToString().EndsWith("\r\n\r\n"))
                            head.Append((char)stream.ReadByte());
                        int length = 0;
                        foreach (string line in head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None))
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                length = int.Parse(line.Substring(15).Trim());
                        byte[] body = new byte[length];
                        // Read may return fewer bytes than asked, so it loops until length bytes
                        // are in.
                        for (int read = 0; read < length; )
                            read += stream.Read(body, read, length - read);
                        string text = Encoding.UTF8.GetString(body);
                        lock (bodies)
                            bodies.Add(text);
                        // A body containing fail is refused, and that decides which hits the queue
                        // keeps.
                        string status = text.Contains("fail") ? "500 Internal Server Error" : "200 OK";
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }
    }
}
