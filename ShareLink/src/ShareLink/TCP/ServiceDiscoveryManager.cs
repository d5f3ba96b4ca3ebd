/*
 * Runs UDP peer discovery on a fixed port. The constructor binds one shared UdpClient and starts a
 * background loop that receives every datagram, and a ServiceQueryThread sends query packets once
 * StartQuery is called. Incoming text is sorted by a two-letter prefix. Queries ("QM" + JSON) are
 * answered with an "RE" packet that describes the local service, and replies ("RE" + JSON) become
 * TCPServiceInfo objects raised through RemoteServiceFound. Replies are addressed to the discovery
 * port, so the same loop receives both kinds of message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using ShareLink.Transfer;
using ShareLink.TrustList;
using ShareLink.Utility;

namespace ShareLink.TCP
{
    public class ServiceDiscoveryManager
    {
        public delegate void TCPServiceListener(ShareLink.TCP.TCPServiceInfo service);
        /// <summary>
        /// Starts with an empty handler so the event can be raised without a null check; StopQuery
        /// puts this empty handler back.
        /// </summary>
        public event TCPServiceListener RemoteServiceFound = new TCPServiceListener(delegate { return; });

        static readonly string TAG = "ServiceDiscovery";

        static readonly string QUERY_PREFIX = "QM";
        static readonly string REPLY_PREFIX = "RE";
        const int DEFAULT_DISCOVERY_PORT = 13001;

        private ServiceQueryThread ServiceQueryThread;
        private Thread ListenQueryThread;

        private UdpClient UdpClient;
        /// <summary>
        /// The receive loop checks this flag on each pass and ends once it is false and Receive has
        /// returned or thrown.
        /// </summary>
        private bool IsListenStart = false;
        private TCPService RegisteredService = null;

        public ServiceDiscoveryManager()
        {
            try
            {
                IsListenStart = true;

                IPEndPoint ep = new IPEndPoint(IPAddress.Any, DEFAULT_DISCOVERY_PORT);
                UdpClient = new UdpClient();
                // ReuseAddress must be set before Bind to let this socket share the port with
                // another one.
                UdpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                UdpClient.Client.Bind(ep);
                BRIVERIADebug.WriteLine(TAG, "Bind UDP Port 13001 to listen to query package.");

                if (ListenQueryThread == null)
                {
                    ListenQueryThread = new Thread(ListenQuery);
                    ListenQueryThread.IsBackground = true;
                    ListenQueryThread.Start();
                }

                // Created only after Bind and the thread start succeed; if anything above throws,
                // it stays null and StartQuery and StopQuery do nothing.
                ServiceQueryThread = new ServiceQueryThread();
            }
            catch (Exception ex)
            {
                BRIVERIADebug.WriteLine(TAG, ex.ToString());
                return;
            }
        }

        /// <summary>
        /// IsListenStart is cleared first so that, when Close makes a blocked Receive throw, the
        /// loop exits instead of running again.
        /// </summary>
        ~ServiceDiscoveryManager()
        {
            IsListenStart = false;

            if (ServiceQueryThread != null)
            {
                ServiceQueryThread.Stop();
                ServiceQueryThread = null;
            }

            if (UdpClient != null)
            {
                UdpClient.Close();
                UdpClient = null;
            }

            if (ListenQueryThread != null)
            {
                ListenQueryThread.Abort();
                ListenQueryThread = null;
            }
        }

        public void StartQuery(TCPServiceListener listener)
        {
            if (ServiceQueryThread == null)
            {
                return;
            }

            // Each call adds the listener again, so two calls with the same listener make it fire
            // twice per reply.
            RemoteServiceFound += listener;

            ServiceQueryThread.Start();
        }

        public void StopQuery()
        {
            if (ServiceQueryThread == null)
            {
                return;
            }

            ServiceQueryThread.Stop();
            // Drops every listener added by StartQuery, not just the latest.
            RemoteServiceFound = new TCPServiceListener(delegate { return; });
        }

        public void RegisterService(ShareLink.TCP.TCPService service)
        {
            RegisteredService = service;
        }

        public void UnregisterService()
        {
            RegisteredService = null;
        }

        /// <summary>
        /// Keeps the text up to and including the last dot and appends 255, so a.b.c.d becomes
        /// a.b.c.255 whatever the real mask is.
        /// </summary>
        private IPAddress GetBroadcastAddress(String remoteAddress)
        {
            int lastIndex = remoteAddress.LastIndexOf(".");
            String sub = remoteAddress.Substring(0, lastIndex + 1);

            return IPAddress.Parse(sub + 255);
        }

        private void HandleQuery(IPAddress remoteAddress, String msg)
        {
            TCPServiceInfo service = JsonConvertor.Deserialize<TCPServiceInfo>(msg);

            // A query is dropped only when the sender is not in the trust list and no service is
            // registered; either one alone is enough to reply.
            if (!TCPService.CheckIfInTrustList(remoteAddress, new TrustListSQLiteItem(service.Name, service.UserID, service.SessionID)) &&
                RegisteredService == null)
            {
                BRIVERIADebug.WriteLine(TAG, "No service registered");
                return;
            }

            using (MemoryStream memStream = new MemoryStream())
            {
                // 1. write message type to stream
                byte[] prefixBytes = Encoding.UTF8.GetBytes(REPLY_PREFIX);
                memStream.Write(prefixBytes, 0, prefixBytes.Length);

                // 2. write message body to stream
                TCPService.GetServiceBroadcastInfo().CopyTo(memStream);

                // 3. send out
                byte[] reply = memStream.ToArray();
                BRIVERIADebug.WriteLine(TAG, "Send reply message: " + Encoding.UTF8.GetString(reply));
                BRIVERIADebug.WriteLine(TAG, "Destination: " + remoteAddress);
                // Sent to the sender's IP on the discovery port, not to its source port, so it
                // reaches the sender's ListenQuery loop.
                UdpClient.Send(reply, reply.Length, new IPEndPoint(remoteAddress, DEFAULT_DISCOVERY_PORT));

                if (RegisteredService != null)
                {
                    // When a service is registered, the same reply also goes to the sender's
                    // last-octet-255 address.
                    UdpClient.Send(reply, reply.Length, new IPEndPoint(GetBroadcastAddress(remoteAddress.ToString()), DEFAULT_DISCOVERY_PORT));
                }
            }

            if (service.UserID != null)
            {
                TransferStateMachine.UpdatePCList(service.UserID);
            }
        }

        private void HandleReply(IPAddress remote, String msg)
        {
            TCPServiceInfo service = JsonConvertor.Deserialize<TCPServiceInfo>(msg);
            // IP is not a DataMember, so the JSON never carries it; it comes from the datagram's
            // source.
            service.IP = remote;

            RemoteServiceFound(service);
        }

        private void HandleReceiveData(IPAddress remote, String msg)
        {
            // A message with neither prefix is ignored.
            if (msg.StartsWith(QUERY_PREFIX))
            {
                HandleQuery(remote, msg.Substring(QUERY_PREFIX.Length));
            }
            else if (msg.StartsWith(REPLY_PREFIX))
            {
                HandleReply(remote, msg.Substring(REPLY_PREFIX.Length));
            }
        }

        private void ListenQuery()
        {
            while (IsListenStart)
            {
                try
                {
                    IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);

                    byte[] receiveBytes = UdpClient.Receive(ref remoteEndPoint);
                    String receiveString = Encoding.UTF8.GetString(receiveBytes, 0, receiveBytes.Length);
                    BRIVERIADebug.WriteLine(LogType.Info, "Receive query message: " + receiveString);

                    HandleReceiveData(remoteEndPoint.Address, receiveString);
                }
                catch (SocketException sockEx)
                {
                    // Errors with this code are not logged. No exception ends the loop; it stops
                    // only when IsListenStart is false.
                    if (sockEx.ErrorCode != 10054)
                    {
                        // Connection reset by peer
                        BRIVERIADebug.WriteLine(LogType.Error, "ListenQuery ex:" + sockEx.ErrorCode + ", " + sockEx.ToString());
                    }
                }
                catch (Exception ex)
                {
                    BRIVERIADebug.WriteLine(LogType.Error, "ListenQuery ex:" + ex.ToString());
                }
            }
        }
    }
}
