/*
 * Sends discovery queries by sweeping addresses one at a time. A background thread builds one "QM"
 * + JSON packet for the current session and user. Then, every ten seconds, it walks the IPv4
 * addresses of each interface that is up and sends the packet to every address in that address's
 * subnet on the discovery port. The subnet comes from the interface mask, widened where needed to
 * the MASK_MIN mask, which caps large networks. Start and Stop set a flag and own the thread, and
 * answers arrive at ServiceDiscoveryManager's listening socket, not here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using ShareLink.Transfer;
using ShareLink.Utility;


namespace ShareLink.TCP
{
    class ServiceQueryThread
    {
        static readonly string TAG = "ServiceQueryThread";

        static readonly string QUERY_PREFIX = "QM";
        const int DEFAULT_DISCOVERY_PORT = 13001;
        /// <summary>
        /// As a mask this leaves the low 10 bits free, so one interface address is swept over at
        /// most 1024 addresses.
        /// </summary>
        const uint MASK_MIN = 0xFFFFFC00;

        private bool QueryStarted = false;
        private Thread QueryBroadcastThread;

        /// <summary>
        /// Stop clears the thread field, so a Start after Stop creates a new thread.
        /// </summary>
        public void Start()
        {
            QueryStarted = true;

            if (QueryBroadcastThread == null)
            {
                QueryBroadcastThread = new Thread(SendQueryProc);
                QueryBroadcastThread.IsBackground = true;
                QueryBroadcastThread.Start();
            }
        }

        public void Stop()
        {
            QueryStarted = false;

            if (QueryBroadcastThread != null)
            {
                QueryBroadcastThread.Abort();
                QueryBroadcastThread = null;
            }
        }

        private void SendQueryProc()
        {
            byte[] packageBuf;
            using (MemoryStream queryStream = new MemoryStream())
            {
                // 1. write message type to stream
                byte[] prefixBytes = Encoding.UTF8.GetBytes(QUERY_PREFIX);
                queryStream.Write(prefixBytes, 0, prefixBytes.Length);

                // 2. write message body to stream
                TCPServiceInfo service = new TCPServiceInfo(TransferStateMachine.SessionId, TransferStateMachine.UserName, 0);
                service.GetStream().CopyTo(queryStream);

                // Built once per thread, so SessionId or UserName changes take effect only after
                // Stop and Start.
                packageBuf = queryStream.ToArray();
            }

            using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            while (QueryStarted)
            {
                IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up))
                {
                    BRIVERIADebug.WriteLine(TAG, "NetworkInterface: " + ni.OperationalStatus + ", SupportsMulticast" + ni.SupportsMulticast);

                    foreach (UnicastIPAddressInformation unicast in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            String address = unicast.Address.ToString();
                            BRIVERIADebug.WriteLine(TAG, "IP: " + unicast.Address.ToString());

                            // 2. Send query message
                            if (address.CompareTo("127.0.0.1") != 0)
                            {
                                // convert subnet mask
                                byte[] maskBytes = unicast.IPv4Mask.GetAddressBytes();
                                Array.Reverse(maskBytes);
                                uint mask = BitConverter.ToUInt32(maskBytes, 0);
                                mask = mask < MASK_MIN ? MASK_MIN : mask;

                                // convert ip part
                                byte[] ipBytes = unicast.Address.GetAddressBytes();
                                Array.Reverse(ipBytes);
                                uint ip = BitConverter.ToUInt32(ipBytes, 0);

                                // ip part
                                uint netseg = ip & mask;

                                // ip suffix
                                uint suffix = uint.MaxValue - mask;
                                BRIVERIADebug.WriteLine(TAG, unicast.IPv4Mask.ToString());
                                BRIVERIADebug.WriteLine(TAG, mask.ToString());
                                BRIVERIADebug.WriteLine(TAG, ip.ToString());
                                // The clamp keeps suffix at 1023 or less, so this uint loop ends.
                                // With mask 0xFFFFFF00, index runs 0 to 255, which includes the
                                // all-zero and all-ones host addresses.
                                for (uint index = 0; index <= suffix; ++index)
                                {
                                    try
                                    {
                                        uint nextAddr = netseg + index;
                                        if (nextAddr == ip)     // skip the ip of this query 
                                        {
                                            continue;
                                        }
                                        // The bytes are reversed back so IPAddress receives them
                                        // first octet first.
                                        byte[] nextBytes = BitConverter.GetBytes(nextAddr);
                                        Array.Reverse(nextBytes);

                                        IPAddress nextIP = new IPAddress(nextBytes);
                                        IPEndPoint endPoint = new IPEndPoint(nextIP, DEFAULT_DISCOVERY_PORT);
                                        // Each send has its own try, so one failed address is
                                        // logged and the sweep continues.
                                        socket.SendTo(packageBuf, packageBuf.Length, SocketFlags.None, endPoint);
                                    }
                                    catch (Exception e)
                                    {
                                        BRIVERIADebug.WriteLine(TAG, e.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                // The pause comes after every interface has been swept, before the flag is checked
                // again.
                Thread.Sleep(10000);
            }
        }
    }
}
