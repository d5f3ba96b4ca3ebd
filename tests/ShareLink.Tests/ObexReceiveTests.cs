/*
 * Checks that a receive session goes on when the file list sent to it cannot be parsed. A
 * TcpClient connects to a loopback listener, and the accepted socket backs the server session
 * while the client backs a ClientSession. The client connects with a count of two, puts a bad list
 * and then a text file, and expects both puts to succeed and the file to be saved under a fresh
 * save folder.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ShareLink.Transfer;
using ShareLink.TrustList;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// The receive job: a ClientSession puts the list and the items over loopback to a
    /// BluetoothOppObexServerSession, which saves them under the save folder.
    /// </summary>
    [Collection("Engine")]
    public class ObexReceiveTests
    {
        /// <summary>
        /// Sends one object with name, type and length headers, writes its body, and closes the
        /// stream before reading the response code.
        /// </summary>
        private static int Put(ClientSession session, string name, string type, string body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            HeaderSet header = new HeaderSet();
            header.setHeader(HeaderSet.NAME, name);
            header.setHeader(HeaderSet.TYPE, type);
            header.setHeader(HeaderSet.LENGTH, (long)data.Length);
            ClientOperation op = (ClientOperation)session.put(header);
            Stream output = op.openOutputStream();
            output.Write(data, 0, data.Length);
            output.Close();
            return op.getResponseCode();
        }

        [Fact]
        public void AnItemAfterAListThatFailsToParseIsSaved()
        {
            // A Guid makes the folder new, so an old a.txt cannot satisfy the final check.
            string save = Path.Combine(Path.GetTempPath(), "receive-" + Guid.NewGuid());
            RegistryUtil.setSaveFilePath(save);
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient();
            // Connects before AcceptTcpClient; the pending connection waits in the listener's
            // backlog, so the accept below does not block.
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            ObservableCollection<ReceiveItem> rows = new ObservableCollection<ReceiveItem>();
            EventHandler callback = (Message msg) => { };
            new BluetoothOppObexServerSession(new TCPTransport(listener.AcceptTcpClient()),
                new TrustListSQLiteItem("Peer", null, "sid"), ref rows, ref callback).start(0);
            // Only the listener stops; the accepted connection stays open.
            listener.Stop();
            ClientSession session = new ClientSession(new TCPTransport(client));
            HeaderSet count = new HeaderSet();
            // A count of 2 matches the two puts that follow.
            count.setHeader(HeaderSet.COUNT, 2L);
            session.connect(count);

            // The list body is not JSON, yet the put must still be answered OK.
            Assert.Equal(ResponseCodes.OBEX_HTTP_OK, Put(session, "SendingFileList.json", ConstantValue.MIME_FILELIST, "not a list"));
            Assert.Equal(ResponseCodes.OBEX_HTTP_OK, Put(session, "a.txt", "text/plain", "hello"));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(save, "a.txt")));
            session.close();
        }
    }
}
