/*
 * Connects the transfer engine to the STC peer-to-peer library. It registers the local identity,
 * watches nearby sessions and runs the invitation handshake in both directions. Init must run
 * first: it builds the application id, initiator and responder, wires the identity, discovery and
 * invitation events, and returns the local session id, or one read from the registry if setup
 * fails. Outgoing invites go through Invite and incoming ones through onInviteReceived, and both
 * record the peer in RemoteSession. The stream handlers accept a stream only from that peer and
 * wrap the first one in a CCFTransport held in mTransport. Results reach the views as Message
 * objects passed to InVokeCallBack.
 */
using System.Windows;
using System;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Windows.Controls;

using ShareLink.Transfer;
using ShareLink.DataStructure;
using ShareLink.TrustList;
using ShareLink.Utility;
using ShareLink.GoogleAnalytics;

using Intel.STC.Api;
using Intel.STC.Registration;
using Intel.STC.Net;

namespace ShareLink.CCF
{
    using BRIVERIADebug = ShareLink.Utility.BRIVERIADebug;
    using LogType = ShareLink.Utility.LogType;

    /// <summary>
    /// Transfer manager backed by STC sessions. RemoteSession is the single peer of the current
    /// handshake, and SessionList holds the discovered peers that pass the filters in
    /// onSessionCollectionChanged.
    /// </summary>
    class CCFManager : TransferManager
    {
        private const string TAG = "CCFManager";
        /// <summary>
        /// Parsed into APP_GUID, which is used to build AppId, to key the logging agent, and in
        /// every ContainsGadget check that decides whether a peer runs this app.
        /// </summary>
        public const string APP_ID = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Combined with CLIENT_SECRET and APP_GUID into the STCApplicationId built in Init.
        /// </summary>
        private const string CLIENT_ID = @"YOUR_CLIENT_ID";
        private const string CLIENT_SECRET = "YOUR_CLIENT_SECRET";
        Guid APP_GUID = new Guid(APP_ID); // Primary app identifier

        /// <summary>
        /// Created in Init. If its constructor throws, Init returns the registry session id and
        /// skips the rest of setup.
        /// </summary>
        private STCIdentityRegistration RegistrationObject = null;
        /// <summary>
        /// Live neighborhood view, fetched on the application's dispatcher thread because
        /// GetNeighborhood is given that thread's dispatcher. Its CollectionChanged event feeds
        /// onSessionCollectionChanged.
        /// </summary>
        private ReadOnlyObservableCollection<STCSession> SessionCollection = null;

        private STCApplicationId AppId;
        private STCInitiator Initiator;
        private STCResponder Responder;
        /// <summary>
        /// Changed only by onSessionCollectionChanged, which adds peers that run this app and whose
        /// user name does not start with "SL-".
        /// </summary>
        private List<STCSession> SessionList = null;

        /// <summary>
        /// Peer of the current handshake. Invite and onInviteReceived set it, while CancelInvite,
        /// Reject, a declined invite and Init clear it. Both stream handlers close any stream whose
        /// session Id differs from this one.
        /// </summary>
        private STCSession RemoteSession = null;

        public CCFManager()
        {
        }

        /// <summary>
        /// Checks every installed Windows service for an exact, case-sensitive name match and
        /// returns false when none matches.
        /// </summary>
        bool IsCCFInstalled(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
                if (service.ServiceName == serviceName)
                    return true;
            return false;
        }
        
        /// <summary>
        /// Finalizer that stops the logging agent for APP_GUID when the object is collected,
        /// whether or not Deinit ran.
        /// </summary>
        ~CCFManager()
        {
            STCLogging.StopAgent(APP_GUID);
        }

        /// <summary>
        /// The out parameter is assigned on every path. On success it is the local STC session id.
        /// If the registration object cannot be built, or setup throws, it is the id stored in the
        /// registry.
        /// </summary>
        public void Init(out string sessionid, EventHandler CallBack)
        {
            try
            {
                // Clears state from an earlier run. The stream handlers create a transport only
                // while mTransport is null and accept a stream only from RemoteSession.
                mTransport = null;

                RemoteSession = null;
                ReceiveDeviceInfo = null;

                // A repeat call keeps the existing initiator and responder. It only refreshes
                // SessionCollection on the UI thread and returns the local session id.
                if (this.Initialized == true)
                {
                    BRIVERIADebug.WriteLine(TAG, "CCF has already initialized");
                    Guid seid = STCSession.GetLocalSession().Id;
                    sessionid = seid.ToString();
                    Application.Current.Dispatcher.Invoke(new Action(
                        delegate
                        {
                            SessionCollection = STCSession.GetNeighborhood(System.Windows.Threading.Dispatcher.CurrentDispatcher);
                        }));
                    return;
                }

                // Runs the base-class setup with the callback before any STC object is created.
                Init(CallBack);

                // Reading Status throws if no STCServ service exists. That exception lands in the
                // outer catch, which sends InitFail.
                ServiceController ctrl = new ServiceController("STCServ");
                BRIVERIADebug.WriteLine(TAG, "STCServ status: " + ctrl.Status);

                try
                {
                    // A failure here returns the registry session id without sending InitFail.
                    // Initiator, Responder and SessionList are then never created.
                    RegistrationObject = new STCIdentityRegistration();
                }
                catch
                {
                    sessionid = RegistryUtil.getSessionID();
                    return;
                }
                SessionList = new List<STCSession>();

                // AppId must exist before the initiator and responder are built, and both must
                // exist before InitResponder attaches handlers to them and starts the responder.
                AppId = new STCApplicationId(CLIENT_ID, CLIENT_SECRET, APP_GUID);
                Initiator = new STCInitiator(AppId);
                Responder = new STCResponder(AppId, true);

                // Identity and discovery are set up before InitResponder, which is the step that
                // starts listening for invitations.
                InitIdentity();
                InitDiscovery();

                InitResponder();

                // File logging to ShareLink.log is turned on only when the registry says debugging
                // mode is set.
                if (RegistryUtil.IsDebuggingMode())
                {
                    bool logStarted = STCLogging.StartAgent(
                        APP_GUID, "Share Link", STCLoggingMode.LogToFile, 
                        "ShareLink.log", 63, STCLoggingLevel.LogLevel_Info);
                    BRIVERIADebug.WriteLine(TAG, "Enable log:" + logStarted);
                    STCLogging.WriteAgentLog(
                        APP_GUID, STCLoggingModule.LogModule_Application,
                        STCLoggingLevel.LogLevel_Info, "start logging");
                }

                Guid sid = STCSession.GetLocalSession().Id;
                sessionid = sid.ToString();
            }
            catch (Exception e)
            {
                BRIVERIADebug.WriteLine(TAG, e.ToString());
                sessionid = RegistryUtil.getSessionID();
                InVokeCallBack(new Message(MessageType.InitFail));
            }
        }

        /// <summary>
        /// Disposes the initiator and responder created by Init, so Init must have got past the
        /// registration step first.
        /// </summary>
        public void Deinit(EventHandler CallBack)
        {
            base.Deinit(CallBack);
            Initiator.Dispose();
            Responder.Dispose();

            STCLogging.StopAgent(APP_GUID);
        }

        /// <summary>
        /// Peers whose session lacks ContainsGadget(APP_GUID, 1) are only logged. RemoteSession is
        /// set before Start so that onSendStarted recognises this peer's stream. The invite carries
        /// no extra data.
        /// </summary>
        public override void Invite(object session)
        {
            if (((STCSession)session).ContainsGadget(APP_GUID, 1))
            {
                RemoteSession = (STCSession)session;
                Initiator.Start((STCSession)session, (byte[])null);
            }
            else
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "This user does not have same application: " + ((STCSession)session).User.Name);

        }

        /// <summary>
        /// Only forgets the peer. A stream that later arrives from that invite fails the
        /// RemoteSession check in the handlers and is closed.
        /// </summary>
        public override void CancelInvite()
        {
            RemoteSession = null;
        }

        /// <summary>
        /// Fetches the neighborhood on the application's dispatcher and then subscribes to its
        /// collection changes.
        /// </summary>
        private void InitDiscovery()
        {
            Application.Current.Dispatcher.Invoke(new Action(
              delegate
              {
                  SessionCollection = STCSession.GetNeighborhood(System.Windows.Threading.Dispatcher.CurrentDispatcher);
              }));

            ((INotifyCollectionChanged)SessionCollection).CollectionChanged += onSessionCollectionChanged;
        }

        /// <summary>
        /// Runs on the dispatcher. If STC already has a non-empty screen name and no reset is
        /// pending, STC's name wins: it is saved to the registry and reported as UserNameUpdated.
        /// Otherwise the registry name is pushed into STC and the reset flag is cleared. For
        /// example, after a reset with STC name "X" and registry name "Y", STC's screen name
        /// becomes "Y".
        /// </summary>
        private void InitIdentity()
        {
            RegistrationObject.ScreenNameChanged += RegistrationObject_ScreenNameChanged;
            Application.Current.Dispatcher.Invoke(new Action(
              delegate
              {
                  if (RegistrationObject.ScreenName != "" && RegistryUtil.ShouldReset() == false)
                  {
                      RegistryUtil.setUserName(RegistrationObject.ScreenName);
                      BRIVERIADebug.WriteLine(LogType.Info, TAG, "get user name:" + RegistrationObject.ScreenName);
                      InVokeCallBack(new Message(MessageType.UserNameUpdated, RegistrationObject.ScreenName));
                  }
                  else
                  {
                      RegistrationObject.ScreenName = RegistryUtil.getUserName();
                      RegistryUtil.SetShouldReset(false);
                      BRIVERIADebug.WriteLine(LogType.Info, TAG, "set user name:" + RegistryUtil.getUserName());
                  }
                  // Tests ScreenName as left by the branch above. The device name becomes the
                  // machine name, and the avatar is set, whenever STC has no device name or has a
                  // screen name.
                  if (RegistrationObject.DeviceName == "" || RegistrationObject.ScreenName != "")
                  {
                      RegistrationObject.DeviceName = System.Environment.MachineName;
                      RegistrationObject.SetAvatar(SystemUtil.APPPath + "ShareLink.png");
                  }

                  BRIVERIADebug.WriteLine(LogType.Info, "session name: " + STCSession.GetLocalSession().SessionName);
                  BRIVERIADebug.WriteLine(LogType.Info, "session id: " + STCSession.GetLocalSession().Id.ToString());
              }));
        }

        /// <summary>
        /// On success the ScreenNameChanged handler reports the change. If the setter throws,
        /// UserNameUpdated is sent directly instead. The registry receives the new name in both
        /// cases.
        /// </summary>
        public void UpdateUserName(string name)
        {
            BRIVERIADebug.WriteLine(LogType.Info, TAG, "UpdateUserName: " + name);
            try
            {
                RegistrationObject.ScreenName = name;
            }
            catch (Exception e)
            {
                BRIVERIADebug.WriteLine(LogType.Info, TAG, e.ToString());
                InVokeCallBack(new Message(MessageType.UserNameUpdated, name));
            }

            RegistryUtil.setUserName(name);
        }

        /// <summary>
        /// Raised by the registration object. It keeps the registry in step with the STC name and
        /// tells the views.
        /// </summary>
        private void RegistrationObject_ScreenNameChanged(string newName)
        {
            BRIVERIADebug.WriteLine(LogType.Info, TAG, "UserName updated: " + newName);
            RegistryUtil.setUserName(newName);
            InVokeCallBack(new Message(MessageType.UserNameUpdated, newName));
        }

        /// <summary>
        /// Attaches the handlers for both directions before Responder.Start, so no invitation or
        /// stream arrives before its handler exists.
        /// </summary>
        private void InitResponder()
        {
            this.Initiator.InviteeResponded += new EventHandler<STCInitiator.InviteeRespondedEventArgs>(this.onInviteResponded);
            this.Initiator.CommunicationStarted += new EventHandler<CommunicationStartedEventArgs>(this.onSendStarted);
            this.Responder.InviteReceived += new EventHandler<STCResponder.InviteReceivedEventArgs>(this.onInviteReceived);
            this.Responder.CommunicationStarted += new EventHandler<CommunicationStartedEventArgs>(this.onReceiveStarted);
            this.Responder.Start();
        }

        /// <summary>
        /// Acceptance only logs here, because the transport is created in onSendStarted. Any other
        /// response clears RemoteSession and reports Rejected.
        /// </summary>
        private void onInviteResponded(object sender, STCInitiator.InviteeRespondedEventArgs e)
        {
            if (e.Response == InviteResponse.ACCEPTED)
                BRIVERIADebug.WriteLine(TAG, "Invite was accepted by remote user");
            else
            {
                RemoteSession = null;
                BRIVERIADebug.WriteLine(TAG, "Invite was not accepted by remote user");
                InVokeCallBack(new Message(MessageType.Rejected));
            }
        }

        /// <summary>
        /// Looks the inviter up in the trust list by user name and session id. Unknown or untrusted
        /// peers go to the views as ReceiveInvitation with Arg 0, and trusted peers are accepted at
        /// once. ReceiveDeviceInfo is kept so that onReceiveStarted can choose between AutoAccepted
        /// and Accepted.
        /// </summary>
        private void onInviteReceived(object sender, STCResponder.InviteReceivedEventArgs e)
        {
            BRIVERIADebug.WriteLine(TAG, "Receive invitation");
            RemoteSession = e.Session;
            ReceiveDeviceInfo = TrustListSQLiteTable.GetFromTrustList(new TrustListSQLiteItem(RemoteSession.User.Name, null, RemoteSession.Id.ToString()));
            InvitationInfo inviteInfo = new InvitationInfo(e.Session.User.Name, e.InviteHandle);

            if (ReceiveDeviceInfo == null || ReceiveDeviceInfo.Trusted == false) {
                Message msg = new Message(MessageType.ReceiveInvitation, inviteInfo);
                msg.Arg = 0;
                InVokeCallBack(msg);
            }
            else
                Accept(inviteInfo);
        }

        /// <summary>
        /// Clears RemoteSession before declining, so a stream that still arrives is closed by
        /// onReceiveStarted.
        /// </summary>
        public override void Reject(InvitationInfo inviteInfo)
        {
            RemoteSession = null;
            Responder.RespondToInvite((uint)inviteInfo.InviteHandle, false);
        }

        /// <summary>
        /// Leaves RemoteSession as onInviteReceived set it, so the stream that follows passes the
        /// session check.
        /// </summary>
        public override void Accept(InvitationInfo inviteInfo)
        {
            this.Responder.RespondToInvite((uint)inviteInfo.InviteHandle, true);
        }

        /// <summary>
        /// A stream from any session other than RemoteSession is closed and dropped. A matching but
        /// null stream is reported as Rejected. Only the first accepted stream becomes mTransport,
        /// and later ones leave it unchanged.
        /// </summary>
        private void onReceiveStarted(object sender, CommunicationStartedEventArgs e)
        {
            NetStream remoteStream = e.Stream;

            if (RemoteSession == null || RemoteSession.Id.CompareTo(e.RemoteSession.Id) != 0)
            {
                BRIVERIADebug.WriteLine(TAG, "onReceiveStarted: no remote session");
                if (remoteStream != null)
                    remoteStream.Close();
                return;
            }

            if (remoteStream == null)
            {
                InVokeCallBack(new Message(MessageType.Rejected));
                return;
            }

            try
            {
                // 60000 ms gives 60-second read and write timeouts. If setting them throws, the
                // error is logged and the transfer goes ahead.
                remoteStream.WriteTimeout = 60000;
                remoteStream.ReadTimeout = 60000;

            }
            catch (Exception ex)
            {
                BRIVERIADebug.WriteLine(LogType.Info, ex.ToString());
            }

            if (mTransport == null)
            {
                mTransport = new CCFTransport(remoteStream);
                BRIVERIADebug.WriteLine(TAG, "Communication Started");
                // Null here when the trust list had no entry. An item is built from the peer's
                // name and session id so the Trusted check below has an object to read.
                if (ReceiveDeviceInfo == null)
                    ReceiveDeviceInfo = new TrustListSQLiteItem(RemoteSession.User.Name, null, RemoteSession.Id.ToString());
                // Trusted peers start straight away with AutoAccepted. Others get Accepted.
                InVokeCallBack(new Message(ReceiveDeviceInfo.Trusted ? MessageType.AutoAccepted : MessageType.Accepted, this));
                TransferStateMachine.ProtocolType = ProtocolType.CCF;
                // A session name starting with "android" in any letter case, such as
                // "Android-Tab", marks the peer as Android. Any other name marks it as Windows.
                TransferStateMachine.RemoteType =
                    (RemoteSession.SessionName.ToLower().StartsWith("android")) ?
                    RemoteType.Android : RemoteType.Windows;
            }
        }

        /// <summary>
        /// Performs the same session, null and timeout steps as onReceiveStarted. The sending side
        /// always reports Accepted and does not set RemoteType.
        /// </summary>
        private void onSendStarted(object sender, CommunicationStartedEventArgs e)
        {
            NetStream remoteStream = e.Stream;

            if (RemoteSession == null || RemoteSession.Id.CompareTo(e.RemoteSession.Id) != 0)
            {
                BRIVERIADebug.WriteLine(TAG, "onSendStarted: no remote session");
                if (remoteStream != null)
                    remoteStream.Close();
                return;
            }

            if (remoteStream == null)
            {
                InVokeCallBack(new Message(MessageType.Rejected));
                return;
            }

            try
            {
                remoteStream.WriteTimeout = 60000;
                remoteStream.ReadTimeout = 60000;

            }
            catch (Exception ex)
            {
                BRIVERIADebug.WriteLine(LogType.Info, ex.ToString());
            }

            BRIVERIADebug.WriteLine(TAG, "Communication Started");
            if (mTransport == null)
            {
                mTransport = new CCFTransport(remoteStream);
                InVokeCallBack(new Message(MessageType.Accepted, this));
                TransferStateMachine.ProtocolType = ProtocolType.CCF;
            }
        }

        /// <summary>
        /// For Add, sessions without this app's gadget and users named with a case-sensitive "SL-"
        /// prefix are skipped. The rest are appended to SessionList and reported as DeviceAdd. For
        /// Remove, sessions with the gadget are removed and reported as DeviceRemove. Replace, Move
        /// and Reset are only logged and leave SessionList unchanged.
        /// </summary>
        private void onSessionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (STCSession session in e.NewItems)
                        {
                            BRIVERIADebug.WriteLine(LogType.Info, "session found: " + session.User.Name);
                            BRIVERIADebug.WriteLine(LogType.Info, "session found: " + session.SessionName);
                            BRIVERIADebug.WriteLine(LogType.Info, "session found: " + session.IsAvailableViaProximity);
                            BRIVERIADebug.WriteLine(LogType.Info, "session contain Share Link?: " + session.ContainsGadget(APP_GUID, 1));

                            if (!session.ContainsGadget(APP_GUID, 1))
                            {
                                BRIVERIADebug.WriteLine(LogType.Info, "Not share link app, continue");
                                continue;
                            }

                            if (session.User.Name.StartsWith("SL-"))
                            {
                                BRIVERIADebug.WriteLine(LogType.Info, "start with SL-, continue");
                                continue;
                            }

                            SessionList.Add(session);
                            InVokeCallBack(new Message(MessageType.DeviceAdd, session));
                        }

                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (STCSession session in e.OldItems)
                        {
                            if (!session.ContainsGadget(APP_GUID, 1))
                            {
                                BRIVERIADebug.WriteLine(LogType.Info, "Not share link app, continue");
                                continue;
                            }

                            BRIVERIADebug.WriteLine(LogType.Info, "session lost: " + session.User.Name);
                            SessionList.Remove(session);
                            InVokeCallBack(new Message(MessageType.DeviceRemove, session));
                        }

                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    {
                        foreach (STCSession session in e.NewItems)
                            BRIVERIADebug.WriteLine(LogType.Info, "session replace: " + session.User.Name);
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    {
                        foreach (STCSession session in e.NewItems)
                            BRIVERIADebug.WriteLine(LogType.Info, "session replace: " + session.User.Name);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    {
                        // A Reset usually carries no NewItems, hence the null check before the
                        // loop.
                        if (e.NewItems != null)
                            foreach (STCSession session in e.NewItems)
                                BRIVERIADebug.WriteLine(LogType.Info, "session replace: " + session.User.Name);
                    }
                    break;
                default:
                    break;
            }
        }

    }



}
