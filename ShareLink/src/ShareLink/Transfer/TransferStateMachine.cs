/*
 * Runs one file transfer session at a time as a state machine on a single background thread that
 * is fed by a message queue. Managers report through TransferManagerCallBack, which passes
 * progress, receive-list, init-failure and user-name updates straight to the registered callback
 * and queues everything else; other code queues requests through AddMessageToQueue. The loop
 * handles a few message types itself and hands the rest to the current state, whose Enter and Exit
 * start and stop work on shared static fields such as the selected manager, service, invitee and
 * file lists. Init must run first: it builds the states and starts the thread, whose first step
 * leaves DefaultState to create the managers and then enters InitialState. A send moves Initial,
 * Inviting, Sending; a receive moves Initial, WaitingForReceiving or AutoAccept, Receiving; both
 * paths end back in Initial.
 */
using Intel.STC.Api;
using ShareLink.CCF;
using ShareLink.DataStructure;
using ShareLink.GoogleAnalytics;
using ShareLink.TCP;
using ShareLink.TrustList;
using ShareLink.Utility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace ShareLink.Transfer
{
    /// <summary>
    /// Every member is static, so there is one machine per process. The loop thread, the send
    /// worker thread and the manager callbacks all read these fields.
    /// </summary>
    static class TransferStateMachine
    {
        private const string TAG = "TransferStateMachine";
        /// <summary>
        /// This is the state that gets every message the loop does not handle itself. It is set
        /// once by Init and afterwards only by TransitionTo.
        /// </summary>
        private static State CurrentState;
        /// <summary>
        /// Init creates one instance of each state, and that instance is reused on every visit.
        /// Per-visit fields such as Finished therefore persist and must be reset in Enter.
        /// </summary>
        private static State mDefaultState;
        private static State mInitialState;
        private static State mInvitingState;
        private static State mSendingState;
        private static State mWaitingForReceivingState;
        private static State mReceivingState;
        private static State mAutoAcceptState;

        private static Thread HandleThread;
        /// <summary>
        /// The queue stays null until Init runs, and AddMessageToQueue drops messages while it is
        /// null.
        /// </summary>
        private static ConcurrentQueue<Message> MessageQueue = null;
        /// <summary>
        /// Manual reset: the loop clears it after waking, so a Set that comes in while a message
        /// is being handled, or just before the wait, is not lost.
        /// </summary>
        private static EventWaitHandle MessageWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// TransitionTo runs Exit on the old state before the switch and Enter on the new state
        /// after it. HandleMessage receives each queued message that ProcessRequests does not
        /// handle itself.
        /// </summary>
        private abstract class State
        {
            public abstract void Enter();
            public abstract void Exit();
            public abstract void HandleMessage(Message msg);
        }

        private class DefaultState : State
        {
            /// <summary>
            /// Releases both managers with the same callback they were set up with, then clears the
            /// references so a later Exit builds fresh ones.
            /// </summary>
            public override void Enter()
            {
                BRIVERIADebug.WriteLine(TAG, "enter DefaultState");
                if (null != CCFManager)
                {
                    CCFManager.Deinit(TransferManagerCallBack);
                }
                CCFManager = null;
                if (null != TCPManager)
                {
                    TCPManager.Deinit(TransferManagerCallBack);
                }
                TCPManager = null;
            }

            /// <summary>
            /// Runs on the loop thread during its first TransitionTo, so both managers exist before
            /// InitialState.Enter uses CCFManager.
            /// </summary>
            public override void Exit()
            {
                CCFManager = new CCFManager();
                SenderId = RegistryUtil.GetUserID();

                TCPManager = new TCPManager();
                TCPManager.Init(TransferManagerCallBack);
            }

            /// <summary>
            /// DefaultState accepts no message type; anything that reaches it is logged as an
            /// error.
            /// </summary>
            public override void HandleMessage(Message msg)
            {
                switch (msg.Type)
                {
                    default:
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                        break;
                }
            }
        }

        private class InitialState : State
        {
            /// <summary>
            /// Clears the per-session fields so values from the last transfer don't carry into the
            /// next. Setting RemoteType back to Unknown lets CheckSenderID decide it again.
            /// </summary>
            public override void Enter()
            {
                RemoteName = null;
                SelectedService = null;
                SelectedManager = null;
                RemoteType = RemoteType.Unknown;
                TrustState = TrustState.None;
                BRIVERIADebug.WriteLine(TAG, "enter InitialState");

                // Runs on every return to this state and writes a new SessionId through the out
                // parameter; the next FileListGenerator reads that SessionId.
                CCFManager.Init(out SessionId, TransferManagerCallBack);
            }

            public override void Exit()
            {
            }

            /// <summary>
            /// If the device has no preferred service, nothing is set and the machine stays in
            /// InitialState. Otherwise the service's type decides the protocol, the manager and the
            /// remote type.
            /// </summary>
            private void HandleInvite(DeviceInfo device)
            {
                RemoteName = device.UserName;

                SelectedService = device.GetPerferService();

                if (null != SelectedService)
                {
                    BRIVERIADebug.WriteLine(TAG, SelectedService.GetType().ToString());
                    TransferType = TransferType.Send;
                    if (SelectedService is STCSession)
                    {
                        ProtocolType = ProtocolType.CCF;
                        try
                        {
                            // For example, a SessionName of "Android-Phone" lowercases to a match
                            // and gives Android, while "Laptop" gives Windows; any exception, such
                            // as a null name, also falls back to Windows.
                            RemoteType = ((STCSession)SelectedService).SessionName.ToLower().StartsWith("android") ?
                            RemoteType.Android : RemoteType.Windows;
                        }
                        catch
                        {
                            RemoteType = RemoteType.Windows;
                        }
                        SelectedManager = CCFManager;
                    }
                    else if (SelectedService is TCPServiceInfo)
                    {
                        TCPServiceInfo service = (TCPServiceInfo)SelectedService;
                        ProtocolType = ProtocolType.TCP;
                        // For example, a service with a null UserID on port 13000 counts as
                        // Android, while a set UserID or any other port counts as Windows.
                        RemoteType = (service.UserID != null || service.Port != 13000) ?
                        RemoteType.Windows : RemoteType.Android;
                        SelectedManager = TCPManager;
                    }
                    // SelectedService and SelectedManager are set before this call because
                    // InvitingState.Enter throws without them.
                    TransitionTo(mInvitingState);
                }
            }

            public override void HandleMessage(Message msg)
            {
                switch (msg.Type)
                {
                    case MessageType.AutoAccept:
                        TransitionTo(mAutoAcceptState);
                        break;
                    case MessageType.Invite:
                        HandleInvite((DeviceInfo)msg.Data);
                        break;
                    case MessageType.ReceiveInvitation:
                        InvitationInfo info = (InvitationInfo)msg.Data;
                        TransferStateMachine.Invitee = info;
                        RemoteName = Invitee.DeviceName;
                        // An Arg of 0 picks CCFManager; any other value leaves SelectedManager as
                        // it stands, and WaitingForReceivingState.Enter checks it.
                        if (0 == msg.Arg)
                        {
                            SelectedManager = CCFManager;
                        }
                        TransitionTo(mWaitingForReceivingState);
                        break;
                    // The message carries the manager that has already accepted, so the machine
                    // skips the user prompt and starts receiving.
                    case MessageType.AutoAccepted:
                        SelectedManager = (TransferManager)msg.Data;
                        TransitionTo(mReceivingState);
                        break;
                    // No exchange is pending in this state, so both managers stop any transfer the
                    // acceptance would otherwise leave running.
                    case MessageType.Accepted:
                        CCFManager.StopTransfering();
                        TCPManager.StopTransfering();
                        break;
                    default:
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                        break;
                }
            }
        }

        private class AutoAcceptState : State
        {
            /// <summary>
            /// The TCP service is visible only while the machine is in this state, because Exit
            /// hides it again on every way out.
            /// </summary>
            public override void Enter()
            {
                BRIVERIADebug.WriteLine(TAG, "enter AutoAcceptState");
                TCPManager.SetServiceIsVisible(true);
            }

            public override void Exit()
            {
                TCPManager.SetServiceIsVisible(false);
            }

            public override void HandleMessage(Message msg)
            {
                switch (msg.Type)
                {
                    case MessageType.ReceiveInvitation:
                        InvitationInfo info = (InvitationInfo)msg.Data;
                        TransferStateMachine.Invitee = info;
                        RemoteName = Invitee.DeviceName;
                        if (0 == msg.Arg)
                        {
                            SelectedManager = CCFManager;
                        }
                        // The invitation is accepted at once through CCFManager, with no user
                        // prompt and whatever Arg is; the move to Receiving waits for the Accepted
                        // that follows.
                        CCFManager.Accept(Invitee);
                        break;
                    case MessageType.AutoAccepted:
                        SelectedManager = (TransferManager)msg.Data;
                        TransitionTo(mReceivingState);
                        break;
                    case MessageType.Accepted:
                        // The first Accepted fixes the manager if none was chosen. For example,
                        // after an invitation with Arg 0 has set CCFManager, an Accepted whose
                        // Data is TCPManager leaves the state unchanged.
                        if (null == SelectedManager)
                        {
                            SelectedManager = (TransferManager)msg.Data;
                        }
                        if (SelectedManager == (TransferManager)msg.Data)
                        {
                            TransitionTo(mReceivingState);
                        }
                        break;
                    // A rejection is ignored, so the machine stays in auto-accept for the next
                    // invitation.
                    case MessageType.Rejected:
                        break;
                    case MessageType.Cancel:
                        TransitionTo(mInitialState);
                        break;
                    default:
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                        break;
                }
            }
        }

        private class WaitingForReceivingState : State
        {
            public override void Enter()
            {
                BRIVERIADebug.WriteLine(TAG, "enter WaitingForReceivingState");
                // Both values come from the ReceiveInvitation handling in InitialState; Enter
                // throws if either is missing.
                if (null == Invitee)
                {
                    throw new Exception("Invitee can not be null");
                }
                if (null == SelectedManager)
                {
                    throw new Exception("Selected Manager can not be null.");
                }
                // Asks the UI about the device by name; the state then waits for UserAccept or
                // UserReject.
                CallBack(new Message(MessageType.ReceiveInvitation, Invitee.DeviceName));
            }

            public override void Exit()
            {
            }

            public override void HandleMessage(Message msg)
            {
                // Exceptions from the manager's Accept or Reject are logged here and kept off the
                // loop thread, and the state stays where it was.
                try
                {
                    switch (msg.Type)
                    {
                        // This only asks the manager to accept; the move to Receiving waits for
                        // its Accepted message.
                        case MessageType.UserAccept:
                            SelectedManager.Accept(Invitee);
                            break;
                        case MessageType.UserReject:
                            SelectedManager.Reject(Invitee);
                            TransitionTo(mInitialState);
                            break;
                        case MessageType.Accepted:
                            if (SelectedManager == (TransferManager)msg.Data)
                            {
                                TransitionTo(mReceivingState);
                            }
                            break;
                        // A refusal from the manager side is reported to the UI as ReceiveRejected
                        // before the return to Initial.
                        case MessageType.Rejected:
                            CallBack(new Message(MessageType.ReceiveRejected));
                            TransitionTo(mInitialState);
                            break;
                        default:
                            BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                            break;
                    }
                }
                catch(Exception exp)
                {
                    BRIVERIADebug.WriteLine(TAG, exp.ToString());
                }
            }
        }

        private class InvitingState : State
        {
            public override void Enter()
            {
                BRIVERIADebug.WriteLine(TAG, "enter InvitingState");
                if (null == SelectedService)
                {
                    throw new Exception("Inviting device can not be null.");
                }
                if (null == SelectedManager)
                {
                    throw new Exception("Inviting Service Manager can not be null.");
                }
                // Each invite gets a new manual-reset handle. SendingState's worker waits on it
                // before reading the total size, and once it is signalled every later wait passes.
                FileListWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

                // Built from SendList, which must be filled before the Invite message. It uses the
                // SessionId from the last InitialState.Enter.
                SelectedFiles = new FileListGenerator(SenderId, UserName, SessionId, SendList, FileListWaitHandle);

                SelectedManager.Invite(SelectedService);
            }

            public override void Exit()
            {
                // Runs on every exit, including the move to Sending after an acceptance.
                SelectedManager.CancelInvite();
            }

            public override void HandleMessage(Message msg)
            {
                switch (msg.Type)
                {
                    case MessageType.Accepted:
                        // Only an acceptance from the manager that sent the invite starts sending;
                        // an Accepted from the other manager is ignored.
                        if (SelectedManager == (TransferManager)msg.Data)
                        {
                            TransitionTo(mSendingState);
                        }
                        break;
                    case MessageType.Rejected:
                        CallBack(new Message(MessageType.SendRejected));
                        TransitionTo(mInitialState);
                        break;
                    case MessageType.Cancel:
                        TransitionTo(mInitialState);
                        break;
                    default:
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                        break;
                }
            }
        }

        private class SendingState : State
        {
            private Boolean Finished;

            public override void Enter()
            {
                // UserCancel is public and set elsewhere; clearing it here keeps an earlier cancel
                // from counting for this transfer.
                UserCancel = false;
                Finished = false;

                BRIVERIADebug.WriteLine(TAG, "enter SendingState");
                if (null == SelectedService)
                {
                    throw new Exception("Inviting device can not be null.");
                }
                if (null == SelectedManager)
                {
                    throw new Exception("Inviting Service Manager can not be null.");
                }

                SendFile();
            }

            public override void Exit()
            {

                // Reports success when the transfer finished or the user cancelled, and reports it
                // before the transfer is stopped. A Cancel without UserCancel set reports 0.
                SendConnectionGAEvent(UserCancel || Finished);
                SelectedManager.StopTransfering();
            }

            public override void HandleMessage(Message msg)
            {
                switch (msg.Type)
                {
                    case MessageType.Cancel:
                        CallBack(new Message(MessageType.SendRejected));
                        TransitionTo(mInitialState);
                        break;
                    case MessageType.Finished:
                        CallBack(new Message(MessageType.SendFinish));
                        // Set before TransitionTo because Exit reads it during the transition.
                        Finished = true;
                        TransitionTo(mInitialState);
                        break;
                    default:
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                        break;
                }
            }

            /// <summary>
            /// Runs on its own thread so the message loop can still handle Cancel while the file
            /// list is built and the data is sent.
            /// </summary>
            private void SendFile()
            {
                new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        FileListWaitHandle.WaitOne();
                        CallBack(new Message(MessageType.Sending, SelectedFiles.GetTotalSize()));
                        SelectedManager.StartSending(SelectedFiles);
                    }
                    catch (Exception exp)
                    {
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, exp.ToString());
                        // Only queues Cancel; the message loop handles it like any other Cancel
                        // and makes the transition on its own thread.
                        AddMessageToQueue(new Message(MessageType.Cancel));
                    }
                })).Start();
            }
        }

        private class ReceivingState : State
        {
            private Boolean Finished;

            public override void Enter()
            {
                UserCancel = false;
                Finished = false;

                // The send path sets TransferType to Send in HandleInvite; the analytics event
                // reads whichever value was set last.
                TransferType = TransferType.Receive;

                
                BRIVERIADebug.WriteLine(TAG, "enter ReceivingState: " + (SelectedManager.IsConnected()));
                CallBack(new Message(MessageType.Receiving));
                BRIVERIADebug.WriteLine(TAG, "enter ReceivingState: " + (SelectedManager.IsConnected()));
                // ReceiveList is passed by ref, so the manager can replace the collection the
                // public field refers to.
                SelectedManager.StartReceiving(ref ReceiveList);
            }

            public override void Exit()
            {
                // Stops the transfer before reporting, which is the reverse of the order
                // SendingState uses.
                SelectedManager.StopTransfering();

                SendConnectionGAEvent(UserCancel || Finished);
            }

            public override void HandleMessage(Message msg)
            {
                switch (msg.Type)
                {
                    case MessageType.Cancel:
                        // TransitionTo comes before the callback, so the UI hears of the cancel
                        // only after the transfer has stopped and InitialState has reset the
                        // session fields.
                        TransitionTo(mInitialState);
                        CallBack(new Message(MessageType.ReceiveCancel));
                        break;
                    case MessageType.Finished:
                        Finished = true;
                        TransitionTo(mInitialState);
                        CallBack(new Message(MessageType.ReceiveFinish));
                        break;
                    default:
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, new Exception("Invalid operation: " + msg.Type).ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Starts as an empty lambda so it can be called before any handler is added, with no null
        /// check; Init adds handlers with +=.
        /// </summary>
        private static EventHandler CallBack = (msg) =>
        {
        };
        /// <summary>
        /// Read by InvitingState.Enter when it builds the file list, so it must be set before an
        /// Invite is queued.
        /// </summary>
        public static List<SendItem> SendList;
        public static string RemoteName;
        public static ObservableCollection<ReceiveItem> ReceiveList;
        private static TransferManager SelectedManager = null;
        private static CCFManager CCFManager = null;
        private static TCPManager TCPManager = null;
        
        private static object SelectedService = null;
        private static FileListGenerator SelectedFiles = null;
        /// <summary>
        /// Read from the registry when the type is initialised and replaced by any UserNameUpdated
        /// message a manager reports.
        /// </summary>
        public static string UserName = RegistryUtil.getUserName();
        public static string SessionId = null;
        private static string SenderId = null;
        private static string SenderName = null;
        private static EventWaitHandle FileListWaitHandle = null;
        public static RemoteType RemoteType;
        public static TransferType TransferType;
        public static ProtocolType ProtocolType;
        public static GoogleAnalyticsSDK GoogleAnalyticsSDK = GoogleAnalyticsSDK.getInstance();
        private static TrustState TrustState;

        /// <summary>
        /// Public and set from outside; Sending and Receiving clear it in Enter and read it in
        /// Exit.
        /// </summary>
        public static Boolean UserCancel = false;

        private static InvitationInfo Invitee = null;

        /// <summary>
        /// UpdatePCList appends uids without checking for duplicates, and nothing in this class
        /// removes them.
        /// </summary>
        private static List<String> PCList = new List<string>();
        public static void UpdatePCList(String uid)
        {
            PCList.Add(uid);
        }

        public static void CheckSenderID(string uid)
        {
            // Acts only while RemoteType is Unknown, so the first call after InitialState.Enter
            // decides it, and a send that already set the type in HandleInvite keeps its value.
            // For example, a uid found in PCList gives Windows, and any other uid gives Android.
            if (RemoteType == RemoteType.Unknown)
            {
                RemoteType = (PCList.IndexOf(uid) == -1) ?
                    RemoteType.Android :
                    RemoteType.Windows;
            }
        }

        /// <summary>
        /// Must run before any message is queued. CurrentState is assigned directly without Enter,
        /// so the loop's first transition runs only DefaultState.Exit.
        /// </summary>
        public static void Init(EventHandler handler)
        {
            CallBack += handler;
            mDefaultState = new DefaultState();
            mInitialState = new InitialState();
            mInvitingState = new InvitingState();
            mSendingState = new SendingState();
            mWaitingForReceivingState = new WaitingForReceivingState();
            mReceivingState = new ReceivingState();
            mAutoAcceptState = new AutoAcceptState();

            CurrentState = mDefaultState;

            try
            {
                MessageQueue = new ConcurrentQueue<Message>();
                HandleThread = new Thread(ProcessRequests);
                HandleThread.Start();
            }
            catch (ThreadStateException exp)
            {
                BRIVERIADebug.WriteLine(TAG, exp.ToString());
            }
        }

        public static void AddMessageToQueue(Message msg)
        {
            if (null == MessageQueue)
            {
                return;
            }
            // The message is queued before Set, so the loop finds it when it wakes.
            MessageQueue.Enqueue(msg);

            MessageWaitHandle.Set();
        }

        private static void ProcessRequests()
        {
            Boolean forever = true;
            Message msg;
            // This first transition runs on the loop thread, which creates the managers and enters
            // InitialState.
            TransitionTo(mInitialState);

            while (forever)
            {
                if (MessageQueue.TryDequeue(out msg))
                {
                    {
                        BRIVERIADebug.WriteLine(TAG, "msg: " + msg.Type);

                        switch (msg.Type)
                        {
                            case MessageType.Stop:
                                // The current state gets a Cancel first, so a state that handles
                                // Cancel runs its Exit and returns to Initial before the loop
                                // ends.
                                CurrentState.HandleMessage(new Message(MessageType.Cancel));
                                HandleThread.Abort();
                                forever = false;
                                break;
                            // Device list changes go to the UI in every state.
                            case MessageType.DeviceAdd:
                            case MessageType.DeviceRemove:
                                CallBack(msg);
                                break;
                            // A UserNameUpdated message from the queue goes to CCFManager. The
                            // same type coming from a manager is handled in
                            // TransferManagerCallBack and is never queued.
                            case MessageType.UserNameUpdated:
                                CCFManager.UpdateUserName((String)msg.Data);
                                break;
                            // Discovery commands go straight to TCPManager, whatever the current
                            // state is.
                            case MessageType.StartDiscover:
                                TCPManager.StartServiceDiscovery();
                                break;
                            case MessageType.StopDiscover:
                                TCPManager.StopServiceDiscovery();
                                break;
                            default:
                                CurrentState.HandleMessage(msg);
                                break;
                        }
                    }
                }

                // Waits only when the queue is empty and resets after waking; an Enqueue plus Set
                // that lands after the check ends the wait at once, and the loop then dequeues it.
                if (forever && 0 == MessageQueue.Count)
                {
                    MessageWaitHandle.WaitOne();
                    MessageWaitHandle.Reset();
                }
            }
        }

        /// <summary>
        /// Called from inside HandleMessage, so any code after the call in the old state's handler
        /// runs only after the new state's Enter has finished.
        /// </summary>
        private static void TransitionTo(State newState)
        {
            CurrentState.Exit();
            CurrentState = newState;
            CurrentState.Enter();
        }

        private static void SendConnectionGAEvent(Boolean connectionStatus)
        {

            int LAU_Day;
            // Recording user retention time 
            string Last_Active_Date = RegistryUtil.getLastActiveDate();
            // A missing date counts as a new user, with a timing of 0.
            if (Last_Active_Date == null)
            {
                GoogleAnalyticsSDK.sendTiming(false,
                    Category.ActiveUser.ToString(),
                    ActiveUser.NewUser.ToString(),
                    0);
            }
            else
            {
                // For example, a stored date three days ago gives Days 3 and a timing of 3000; an
                // activity on the same day gives 0 and sends nothing.
                if ((LAU_Day = (DateTime.Now - DateTime.Parse(Last_Active_Date)).Days) > 0)
                {
                    GoogleAnalyticsSDK.sendTiming(false,
                        Category.ActiveUser.ToString(),
                        ActiveUser.ReturningUser.ToString(),
                        LAU_Day * 1000);
                }
            }
            // Updated after the timing is sent, so the next event measures from the current time.
            RegistryUtil.setActiveDate();
            //Send Event to Google Analytic
            // Add customDimensions/metrics
            Dictionary<int, string> customDimensions = new Dictionary<int, string>();
            customDimensions.Add((int)GACustomDimensions.TransferType, TransferType.ToString());
            customDimensions.Add((int)GACustomDimensions.RemoteType, RemoteType.ToString());
            customDimensions.Add((int)GACustomDimensions.ProtocolType, ProtocolType.ToString());

            // The label is RemoteType for sends and TrustState for receives, and the value is 1
            // for a finished or user-cancelled connection and 0 otherwise.
            GoogleAnalyticsSDK.sendEvent(false, 
                Category.Connection.ToString(), 
                TransferType.ToString(), 
                TransferType == GoogleAnalytics.TransferType.Send ? RemoteType.ToString() : TrustState.ToString(),
                connectionStatus ? 1 : 0, 
                customDimensions
            );
        }

        /// <summary>
        /// Runs on whatever thread the manager calls it from. Only messages that must change the
        /// state machine are queued; UI updates go straight to CallBack.
        /// </summary>
        private static void TransferManagerCallBack(Message msg)
        {
            switch (msg.Type)
            {
                // Queued so that the current state decides how to answer the invitation.
                case MessageType.ReceiveInvitation:
                    AddMessageToQueue(msg);
                    break;
                case MessageType.UpdateReceiveList:
                    // Data must be a TrustListSQLiteItem. The TrustState it carries becomes the
                    // receive label in the analytics event.
                    TrustState = (TrustState)((TrustListSQLiteItem)msg.Data).TrustState;
                    CallBack(msg);
                    break;
                case MessageType.UpdateProgress:
                case MessageType.InitFail:
                    CallBack(msg);
                    break;
                case MessageType.UserNameUpdated:
                    BRIVERIADebug.WriteLine(TAG, "UserNameUpdated");
                    TransferStateMachine.UserName = (String)msg.Data;
                    CallBack(msg);
                    break;
                default:
                    // Every other type, such as Accepted, Rejected and Finished, is queued for the
                    // current state.
                    AddMessageToQueue(msg);
                    break;
            }
        }
    }
}
