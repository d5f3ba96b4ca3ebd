/*
 * Tests the bug-report path against an HTTP listener the test runs itself. PostToLoopback starts
 * Answer on a task, points the UserVoiceUrl setting at it and returns what PostTicket gives.
 * Answer reads one request, passes the body text back to the test and replies with the chosen
 * status. Other cases check that LogCompression's archive holds a .log file from the local data
 * folder and leaves out another file type, and that EmailVerifier refuses a malformed address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// Report a bug (UI/ReportBug.xaml.cs): the address check, the log archive and the ticket post,
    /// against a ticket service the test runs on loopback.
    /// </summary>
    public class ReportBugTests
    {
        [Fact]
        public void TicketArrivesWithItsFieldsAndTheArchive()
        {
            // The attachment is a plain text file with a .zip name; its text is looked for in the
            // posted body.
            string attachment = Path.Combine(Path.GetTempPath(), "ShareLinkLog_test_" + Guid.NewGuid() + ".zip");
            File.WriteAllText(attachment, "archive bytes");
            try
            {
                string body = null;
                bool accepted = PostToLoopback(200, request => body = request, attachment);

                Assert.True(accepted);
                // The body carries email, message and attachment fields, the attachment with both
                // its file name and its contents.
                Assert.Contains("name=email", body);
                Assert.Contains("user@example.com", body);
                Assert.Contains("name=message", body);
                Assert.Contains("It crashed.", body);
                Assert.Contains("name=attachment", body);
                Assert.Contains(Path.GetFileName(attachment), body);
                Assert.Contains("archive bytes", body);
            }
            finally
            {
                File.Delete(attachment);
            }
        }

        [Fact]
        public void RefusedTicketGivesFalse()
        {
            // A 500 answer makes PostTicket return false.
            Assert.False(PostToLoopback(500, request => { }, null));
        }

        [Fact]
        public void ArchiveHoldsTheLogs()
        {
            // The data folder is created first in case it does not exist yet.
            Directory.CreateDirectory(SystemUtil.LocalDataPath);
            string log = Path.Combine(SystemUtil.LocalDataPath, "test_" + Guid.NewGuid().ToString("N") + ".log");
            // A non-log file beside the log, which the archive must leave out.
            string other = Path.Combine(SystemUtil.LocalDataPath, "test_" + Guid.NewGuid().ToString("N") + ".queue");
            File.WriteAllText(log, "a log line");
            File.WriteAllText(other, "not a log");
            string archive = null;
            try
            {
                // GetNeededLogs returns the path of the zip it wrote.
                archive = new LogCompression().GetNeededLogs();

                using (ZipArchive zip = ZipFile.OpenRead(archive))
                {
                    ZipArchiveEntry entry = zip.GetEntry(Path.GetFileName(log));
                    Assert.NotNull(entry);
                    using (StreamReader reader = new StreamReader(entry.Open()))
                    {
                        Assert.Equal("a log line", reader.ReadToEnd());
                    }
                    Assert.Null(zip.GetEntry(Path.GetFileName(other)));
                }
            }
            finally
            {
                File.Delete(log);
                File.Delete(other);
                // archive stays null if GetNeededLogs threw, and then there is nothing to delete.
                if (archive != null)
                {
                    File.Delete(archive);
                }
            }
        }

        /// <summary>
        /// An address whose domain has no dot is refused.
        /// </summary>
        [Theory]
        [InlineData("user@example.com", true)]
        [InlineData("user@example", false)]
        public void MalformedAddressIsRefused(string email, bool valid)
        {
            Assert.Equal(valid, EmailVerifier.IsValidEmail(email));
        }

        /// <summary>
        /// Points the UserVoiceUrl setting at a one-shot HTTP listener on 127.0.0.1 that hands the
        /// request text to seen and answers with status, then posts a ticket.
        /// </summary>
        private static bool PostToLoopback(int status, Action<string> seen, string attachment)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The server runs on its own task so it can accept while PostTicket blocks on the
                // request.
                Task server = Task.Run(() => Answer(listener, status, seen));

                ShareLink.Properties.Settings.Default["UserVoiceUrl"] = "http://127.0.0.1:" + port + "/tickets";
                bool accepted = ShareLink.UserVoice.UserVoice.PostTicket("user@example.com", "", "It crashed.", attachment);

                // Wait rethrows a failed assert from Answer wrapped in an AggregateException, so a
                // bad request fails the test.
                Assert.True(server.Wait(10000));
                return accepted;
            }
            finally
            {
                listener.Stop();
            }
        }

        private static void Answer(TcpListener listener, int status, Action<string> seen)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                List<byte> head = new List<byte>();
                // Reads one byte at a time until the blank line, so no body byte is taken with the
                // headers.
                while (!Encoding.ASCII.GetString(head.ToArray()).EndsWith("\r\n\r\n"))
                {
                    int b = stream.ReadByte();
                    Assert.True(b >= 0, "request ended early");
                    head.Add((byte)b);
                }
                string headers = Encoding.ASCII.GetString(head.ToArray());
                Assert.StartsWith("POST /tickets ", headers);
                // A client that sends Expect: 100-continue waits for this interim reply before
                // sending the body.
                if (headers.IndexOf("Expect: 100-continue", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                }
                // First throws when there is no Content-Length line, so a request without one
                // fails the test.
                string lengthLine = headers.Split(new[] { "\r\n" }, StringSplitOptions.None)
                    .First(line => line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
                byte[] body = new byte[int.Parse(lengthLine.Substring("Content-Length:".Length).Trim())];
                // Read may return fewer bytes than asked, so it loops until the body is full.
                for (int read = 0; read < body.Length; )
                {
                    read += stream.Read(body, read, body.Length - read);
                }
                seen(Encoding.UTF8.GetString(body));
                // Content-Length 0 and Connection: close let the client finish reading the
                // response without waiting for more.
                Write(stream, "HTTP/1.1 " + status + " X\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            }
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
