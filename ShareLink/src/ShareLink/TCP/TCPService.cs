/*
 * Runs the TCP side of a transfer. A background thread listens on a port chosen by the system and
 * hands each accepted client to the communication callback, or closes it. Outgoing connects run on
 * their own threads and report through the same callback, with a null client on failure. The
 * listener, its port and the map of checked devices are static, so every instance shares them.
 * CheckIfInTrustList fills that map, and the accept loop reads it to let trusted devices in even
 * while the service is not visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Windows;
using ShareLink.GoogleAnalytics;
using ShareLink.Transfer;
using ShareLink.TrustList;
using ShareLink.Utility;

namespace ShareLink.TCP
{
    public class TCPService
    {
        private const string TAG = "TCPService";
        private const Int32 DEFAULT_BUFFER_SIZE = 1500;
        private ServiceDiscoveryManager ServiceDiscovery;

        private static TcpListener server = null;
        private static int Port = 0;
        /// <summary>
        /// Maps a peer IP to its trust-list entry, or to the item itself when the table has none.
        /// </summary>
        private static Dictionary<IPAddress, TrustListSQLiteItem> FoundDevicesInTrustList = new Dictionary<IPAddress, TrustListSQLiteItem>();

        private Thread TCPServerThread;
        private bool IsServiceStart = false;
        /// <summary>
        /// Set by SetServiceIsVisible and read by the accept loop to decide whether untrusted peers
        /// may connect.
        /// </summary>
        private bool IsServiceRegistered = false;

        /// <summary>
        /// Starts as a no-op delegate, so the handler added in the constructor is combined onto it
        /// and invoking it never meets a null delegate.
        /// </summary>
        private CommunicationHandler CommunicationDone = (TcpClient client, TrustListSQLiteItem item) => { return; };

        public TCPService(CommunicationHandler handler)
        {
            CommunicationDone += handler;
            ServiceDiscovery = new ServiceDiscoveryManager();
        }

        /// <summary>
        /// Overwrites any earlier entry for the same IP and returns the stored entry's Trusted
        /// flag.
        /// </summary>
        public static bool CheckIfInTrustList(IPAddress ip, TrustListSQLiteItem item)
        {
            TrustListSQLiteItem tmp = TrustListSQLiteTable.GetFromTrustList(item);
            if (tmp == null)
            {
                tmp = item;
            }
            FoundDevicesInTrustList[ip] = tmp;
            return tmp.Trusted;
        }

        public void StartService()
        {
            IsServiceStart = true;
            // Only one server thread is ever created; calling StartService again while it exists
            // only sets the flag.
            if (TCPServerThread == null)
            {
                TCPServerThread = new Thread(TCPServerProc);
                TCPServerThread.IsBackground = true;
                TCPServerThread.Start();
            }
        }

        public void StopService()
        {
            IsServiceStart = false;
            // Stopping the listener makes the blocking AcceptTcpClient in the server thread throw,
            // which ends the loop through the outer catch.
            if (server != null)
            {
                server.Stop();
                server = null;
            }
            if (TCPServerThread != null)
            {
                TCPServerThread.Abort();
                TCPServerThread = null;
            }
        }

        public void ConnectRemoteService(TCPServiceInfo remoteInfo)
        {
            BRIVERIADebug.WriteLine(TAG, "ConnectRemoteService:" + remoteInfo.Name);

            // Connect blocks, so it runs on a new thread. The finally block always reports, with a
            // null client when building the endpoint or connecting failed, and never with a
            // trust-list item.
            Thread clientThread = new Thread(() =>
            {
                TcpClient client = null;
                try
                {
                    IPEndPoint remotePoint = new IPEndPoint(remoteInfo.IP, remoteInfo.Port);

                    client = new TcpClient();
                    client.Connect(remotePoint);
                }
                catch
                {
                    if (client != null)
                    {
                        client.Close();
                    }
                    client = null;
                }
                finally
                {
                    CommunicationDone(client, null);
                }
            });
            clientThread.Start();
        }

        public void StartServiceDiscovery(ServiceDiscoveryManager.TCPServiceListener listener)
        {
            ServiceDiscovery.StartQuery(listener);
        }

        public void StopServiceDiscovery()
        {
            ServiceDiscovery.StopQuery();
        }

        public void SetServiceIsVisible(bool visible)
        {
            IsServiceRegistered = visible;
            if (visible)
            {
                ServiceDiscovery.RegisterService(this);
            }
            else
            {
                ServiceDiscovery.UnregisterService();
            }
        }

        public static Stream GetServiceBroadcastInfo()
        {
            // Advertises the session ID, the user name and the bound port; Port stays 0 until the
            // server thread has started the listener.
            TCPServiceInfo info = new TCPServiceInfo(TransferStateMachine.SessionId, TransferStateMachine.UserName, Port);
            return info.GetStream();
        }

        private void TCPServerProc()
        {
            try
            {
                // Port 0 lets the system pick a free port, which is then read back from the local
                // endpoint.
                server = new TcpListener(IPAddress.Any, 0);
                server.Start();
                Port = (server.LocalEndpoint as IPEndPoint).Port;

                BRIVERIADebug.WriteLine(TAG, "bind port: " + Port);

                while (IsServiceStart)
                {
                    TcpClient client = server.AcceptTcpClient();
                    try
                    {
                        // A read or write that stalls for 60000 ms, one minute, fails on this
                        // client.
                        client.ReceiveTimeout = 60000;
                        client.SendTimeout = 60000;
                        TrustListSQLiteItem item;
                        FoundDevicesInTrustList.TryGetValue(((IPEndPoint)client.Client.RemoteEndPoint).Address, out item);
                        // A device in the map marked Trusted is always handed on. Any other peer,
                        // known or not, is handed on only while the service is visible and is
                        // closed otherwise.
                        if (item != null && item.Trusted)
                        {
                            CommunicationDone(client, item);
                        }
                        else
                        {
                            if (IsServiceRegistered)
                            {
                                CommunicationDone(client, item);
                            }
                            else
                            {
                                BRIVERIADebug.WriteLine(TAG, "service is not registered," +
                                    " close connection from " + ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString());
                                client.Close();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // One client failing is logged and closed; the loop goes on accepting.
                        BRIVERIADebug.WriteLine(LogType.Warning, TAG, e.ToString());
                        client.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when the listener fails or is stopped, and the thread then ends.
                // TCPServerThread is reset only by StopService, so StartService does not create a
                // new thread until then.
                BRIVERIADebug.WriteLine(LogType.Warning, TAG, e.ToString());
            }
        }
    }
}
