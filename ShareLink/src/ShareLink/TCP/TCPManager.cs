/*
 * Joins the TCP service to the transfer base class. Init and Deinit start and stop the listener
 * together with the callback registration, and discovery and visibility calls are passed on to the
 * service. A finished connection becomes the transport used by the inherited send and receive
 * methods, and the result is reported as Accepted, AutoAccepted or Rejected. Services found during
 * discovery are kept in a list keyed by session ID.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ShareLink.DataStructure;
using ShareLink.GoogleAnalytics;
using ShareLink.History;
using ShareLink.Transfer;
using ShareLink.TrustList;
using ShareLink.Utility;

namespace ShareLink.TCP
{
    class TCPManager : TransferManager
    {
        private const string TAG = "TCPManager";

        private TCPService TCPService;
        /// <summary>
        /// Holds one entry per session ID; it is emptied when discovery stops, so the next
        /// discovery reports every service again.
        /// </summary>
        private List<TCPServiceInfo> RemoteList = new List<TCPServiceInfo>();

        public TCPManager()
        {
            TCPService = new TCPService(new CommunicationHandler(this.OnCommunicationDone));
        }

        /// <summary>
        /// Hides rather than overrides the base Init, so a call through a TransferManager reference
        /// runs only the base version; the device info from a previous connection is cleared before
        /// the listener starts.
        /// </summary>
        public new void Init(EventHandler CallBack)
        {
            this.ReceiveDeviceInfo = null;
            base.Init(CallBack);
            TCPService.StartService();
        }

        public new void Deinit(EventHandler CallBack)
        {
            TCPService.StopService();
            base.Deinit(CallBack);
        }

        private void RemoteServiceFound(TCPServiceInfo remoteInfo)
        {
            // A service with a known session ID and equal contents is ignored; changed contents
            // replace the old entry in place, and an unknown ID is appended. DeviceAdd is raised
            // for both the update and the new case.
            int index = RemoteList.FindIndex((TCPServiceInfo serviceInfo) => { return serviceInfo.SessionID == remoteInfo.SessionID; });
            if (index != -1)
            {
                if (remoteInfo.Equals(RemoteList[index]))
                {
                    return;
                }
                RemoteList[index] = remoteInfo;
            }
            else
            {
                RemoteList.Add(remoteInfo);
            }
            InVokeCallBack(new Message(MessageType.DeviceAdd, remoteInfo));
        }

        public void StartServiceDiscovery()
        {
            TCPService.StartServiceDiscovery(new ServiceDiscoveryManager.TCPServiceListener(this.RemoteServiceFound));
        }

        public void StopServiceDiscovery()
        {
            TCPService.StopServiceDiscovery();
            RemoteList.Clear();
        }

        public void SetServiceIsVisible(bool visible)
        {
            TCPService.SetServiceIsVisible(visible);
        }

        public override void Accept(InvitationInfo inviteInfo)
        {
            base.Accept(inviteInfo);
        }

        public override void CancelInvite()
        {
            base.CancelInvite();
        }

        /// <summary>
        /// The session must be a TCPServiceInfo. The connect runs on another thread, and its result
        /// arrives later through OnCommunicationDone.
        /// </summary>
        public override void Invite(object session)
        {
            TCPService.ConnectRemoteService((TCPServiceInfo)session);
        }

        public override void Reject(InvitationInfo inviteInfo)
        {
            base.Reject(inviteInfo);
        }

        /// <summary>
        /// Runs on a TCPService thread. client is null when an outgoing connect failed, and item is
        /// null for outgoing connections and for incoming peers not in the trust map.
        /// </summary>
        private void OnCommunicationDone(TcpClient client, TrustListSQLiteItem item)
        {
            if (client == null)
            {
                this.InVokeCallBack(new Message(MessageType.Rejected));
                return;
            }
            this.ReceiveDeviceInfo = item;
            this.mTransport = new TCPTransport(client);
            BRIVERIADebug.WriteLine(TAG, "Communication Started");
            // Only a trust-list entry marked Trusted gives AutoAccepted; an unknown or untrusted
            // peer gets Accepted and still has to be confirmed through the callback.
            if (ReceiveDeviceInfo == null || !ReceiveDeviceInfo.Trusted)
            {
                this.InVokeCallBack(new Message(MessageType.Accepted, this));
            }
            else
            {
                this.InVokeCallBack(new Message(MessageType.AutoAccepted, this));
            }
            // Marks TCP as the protocol for later analytics, once a connection exists.
            TransferStateMachine.ProtocolType = GoogleAnalytics.ProtocolType.TCP;
        }
    }
}
