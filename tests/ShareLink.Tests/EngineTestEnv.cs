using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// The engine tests share the registry, the data folder and static tables, so they run one
    /// after another.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    static class EngineTestEnv
    {
        /// <summary>
        /// Lays the DeviceID file the installer leaves in the install folder, as the analytics
        /// client reads it when made.
        /// </summary>
        public static void LayDeviceID()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\BRIVERIA\\Share Link";
            Directory.CreateDirectory(folder);
            if (!File.Exists(folder + "\\DeviceID"))
            {
                File.WriteAllText(folder + "\\DeviceID", "test-device-id\n");
            }
        }
    }

    /// <summary>
    /// Stands in for the analytics host as the process's HTTP proxy on loopback. Answers
    /// with Status and records every request.
    /// </summary>
    class LoopbackProxy
    {
        public readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
        public volatile string Status = "503 Service Unavailable";
        public readonly BlockingCollection<string> Requests = new BlockingCollection<string>();

        public LoopbackProxy()
        {
            Listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient client = Listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        string text = "";
                        byte[] buffer = new byte[8192];
                        int headerEnd;
                        while ((headerEnd = text.IndexOf("\r\n\r\n")) < 0)
                        {
                            text += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                        }
                        int length = 0;
                        foreach (string line in text.Substring(0, headerEnd).Split('\n'))
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            {
                                length = int.Parse(line.Substring(15).Trim());
                            }
                        }
                        while (text.Length < headerEnd + 4 + length)
                        {
                            text += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                        }
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + Status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(reply, 0, reply.Length);
                        Requests.Add(text);
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }
}
