using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using ShareLink.DataStructure;
using ShareLink.GoogleAnalytics;
using ShareLink.History;
using ShareLink.TrustList;
using ShareLink.Utility;

namespace ShareLink.Transfer
{
    class TransferManager
    {
        private const string TAG = "TransferManager";
        protected bool Initialized = false;
        protected ObexTransport mTransport;
        protected ClientSession mCs;
        protected bool mConnected;
        private volatile bool IsInterrupted = false;
        private Dictionary<Status, int> FileStatus;
        private Dictionary<string, int> FileSizeRange;

        protected TrustListSQLiteItem ReceiveDeviceInfo;
        private BluetoothOppObexServerSession mServerSession;
        private Queue<HistorySQLiteItem> HistoryQueue;

        private double total = 0;
        private double updated = 0;
        public event EventHandler OnTransferCallBack
        {
            add
            {
                EventHandler handler = TransferCallBack;

                EventHandler handler2;

                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref TransferCallBack, value2, handler2);
                }
                while (handler != handler2);
            }

            remove
            {
                EventHandler handler = TransferCallBack;

                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref TransferCallBack, value2, handler2);
                }
                while (handler != handler2);
            }
        }
        private EventHandler TransferCallBack = delegate { };

        private object Lock = new object();

        private GoogleAnalyticsSDK GoogleAnalyticsSDK = GoogleAnalyticsSDK.getInstance();

        public TransferManager()
        {
        }

        protected void Init(EventHandler CallBack)
        {
            if (this.Initialized)
            {
                return;
            }

            this.Initialized = true;

            this.OnTransferCallBack += CallBack;
        }

        protected void Deinit(EventHandler CallBack)
        {
            this.Initialized = false;

            this.OnTransferCallBack -= CallBack;
        }

        protected void InVokeCallBack(Message msg)
        {
            this.TransferCallBack(msg);
        }

        public virtual void Invite(object session) { }

        public virtual void CancelInvite() { }

        public virtual void Reject(InvitationInfo inviteInfo) { }

        public virtual void Accept(InvitationInfo inviteInfo) { }

        public void StartReceiving(ref System.Collections.ObjectModel.ObservableCollection<ReceiveItem> list)
        {
            this.mServerSession = new BluetoothOppObexServerSession(this.mTransport, ReceiveDeviceInfo, ref list, ref TransferCallBack);
            this.mServerSession.start(0);
        }

        public bool IsConnected()
        {
            return this.mTransport != null;
        }

        int readFully(System.IO.Stream input, byte[] buffer, int size)
        {
            int num = 0;
            while (num < size)
            {
                int num2 = input.Read(buffer, num, size - num);
                if (num2 <= 0)
                {
                    break;
                }
                num += num2;
            }
            return num;
        }

        public void StartSending(FileListGenerator FileList)
        {
            FileSizeRange = new Dictionary<string, int>();
            FileStatus = new Dictionary<Status, int>();

            DateTime StartTime = DateTime.Now;
            int num = 0;
            string tmpRemoteName = TransferStateMachine.RemoteName;
            this.mConnected = false;
            try
            {
                this.mCs = new ClientSession(this.mTransport);
                this.mConnected = true;
            }
            catch (Exception)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "OBEX session create error");
            }
            this.IsInterrupted = false;
            List<PathInfo> fileList = FileList.GetFileList();
            HistoryQueue = FileList.GetHistoryQueue();
            if (this.mConnected)
            {
                this.mConnected = false;
                HeaderSet headerSet = new HeaderSet();
                headerSet.setHeader(192, new long?(fileList.Count + 1));
                try
                {
                    this.mCs.connect(headerSet);
                    BRIVERIADebug.WriteLine(LogType.Debug, TAG, "OBEX session created");
                    this.mConnected = true;
                }
                catch (Exception)
                {
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, "OBEX session connect error");
                }
            }
            // Without a connected session nothing is sent: the items count as failed and the
            // transfer is cancelled.
            if (!this.mConnected)
            {
                this.IsInterrupted = true;
                this.InVokeCallBack(new Message(MessageType.Cancel));
            }

            Thread.Sleep(1000);

            byte[] tmpBytes = Encoding.UTF8.GetBytes(FileList.GetJson());

            if (!this.IsInterrupted)
            {
                this.SendFile(new MemoryStream(tmpBytes), "SendingFileList.json", "application/com.briveria.sharelink.sendinglist", tmpBytes.Length, false);
            }

            foreach (PathInfo tmpPath in fileList)
            {
                if (IsInterrupted)
                {
                    if (tmpPath != null)
                    {
                        Status status = (TransferStateMachine.UserCancel ? Status.Cancel : Status.Failed);
                        if (tmpPath.path != "..")
                        {
                            AddStatusToList(status);
                        }
                        if (tmpPath.type == PathType.File)
                        {
                            AddSizeRangeToList(GAUtil.FileSizeToDiscrete(new FileInfo(tmpPath.path).Length));
                        }
                    }
                    continue;
                }
                if (tmpPath == null)
                {
                    HistorySQLiteItem tmpHistory = HistoryQueue.Dequeue();
                    tmpHistory.RemoteName = tmpRemoteName;
                    tmpHistory.UpdateTime = DateTime.Now.Ticks;
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, tmpHistory.FileName);
                    HistorySQLiteTable.Insert(tmpHistory);
                    continue;
                }
                if (tmpPath.type == PathType.File)
                {
                    FileInfo item = new FileInfo(tmpPath.path);
                    this.SendFile(new FileStream(item.FullName, FileMode.Open, FileAccess.Read,
                        FileShare.ReadWrite), item.Name, tmpPath.mimeType, item.Length, true);
                    num++;
                    AddSizeRangeToList(GAUtil.FileSizeToDiscrete(item.Length));
                }
                else
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(tmpPath.path);
                    this.SendFile(new MemoryStream(bytes), tmpPath.path, "application/com.briveria.sharelink.folder", bytes.Length, false);
                    if (tmpPath.path != "..")
                    {
                        num++;
                    }
                }
            }
            while (HistoryQueue.Count > 0)
            {
                HistorySQLiteItem HistoryFromQueue = HistoryQueue.Dequeue();
                HistoryFromQueue.RemoteName = tmpRemoteName;
                HistoryFromQueue.UpdateTime = DateTime.Now.Ticks;
                BRIVERIADebug.WriteLine(LogType.Error, TAG, HistoryFromQueue.FileName);
                HistorySQLiteTable.Insert(HistoryFromQueue);
            }
            HistoryQueue = null;
            BRIVERIADebug.WriteLine(TAG, "Finished, sended:" + this.total + ", total: " + FileList.GetTotalSize());
            if (!IsInterrupted)
            {
                GoogleAnalyticsSDK.sendTiming(true, Category.TotalTransfer.ToString(), GAUtil.FileCountToRange(num), (long)(DateTime.Now - StartTime).TotalMilliseconds, null, null);
                this.TransferCallBack(new Message(MessageType.Finished));
            }

            try
            {
                foreach (KeyValuePair<string, int> item in FileSizeRange)
                {
                    GoogleAnalyticsSDK.sendEvent(true, Category.TransferSize.ToString(), item.Key, null, item.Value, null);
                }
                foreach (KeyValuePair<Status, int> item in FileStatus)
                {
                    GoogleAnalyticsSDK.sendEvent(true, Category.TransferStatus.ToString(), item.Key.ToString(), null, item.Value, null);
                }
                Dictionary<ContentType, int> FileTypesCount = FileList.GetFileType();
                foreach (KeyValuePair<ContentType, int> item in FileTypesCount)
                {
                    GoogleAnalyticsSDK.sendEvent(true, Category.TransferType.ToString(), item.Key.ToString(), null, item.Value, null);
                }
            }
            catch (Exception e)
            {
                BRIVERIADebug.WriteLine(TAG, e.ToString());
            }
        }

        private void AddStatusToList(Status status)
        {
            if (FileStatus.ContainsKey(status))
            {
                FileStatus[status] = FileStatus[status] + 1;
            }
            else
            {
                FileStatus.Add(status, 1);
            }
        }

        private void AddSizeRangeToList(string range)
        {
            if (FileSizeRange.ContainsKey(range))
            {
                FileSizeRange[range] = FileSizeRange[range] + 1;
            }
            else
            {
                FileSizeRange.Add(range, 1);
            }
        }

        public void StopTransfering()
        {
            this.IsInterrupted = true;
            this.DisconnectClient();
        }

        private int SendFile(Stream stream, string name, string mimeType, long length, bool isFile)
        {
            bool err = false;
            int param = -1;

            int result = 200;

            Status status = Status.Failed;

            HeaderSet header = new HeaderSet();
            header.setHeader(1, name);
            header.setHeader(66, (mimeType == null) ? "unknown/unknown" : mimeType);
            header.setHeader(195, length);

            Stream outputStream = null;
            Stream inputStream = null;
            HistorySQLiteItem tmpHistory = HistoryQueue.Peek();
            tmpHistory.Status = 1;
            this.updated = 0.0;
            ClientOperation op = null;
            try
            {
                try
                {
                    try
                    {
                        BRIVERIADebug.WriteLine(TAG, "put headerset for " + name);
                        op = (ClientOperation)this.mCs.put(header);
                    }
                    catch (IOException)
                    {
                        result = 496;

                        BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when put HeaderSet ");
                        err = true;
                    }

                    if (!err)
                    {

                        try
                        {
                            BRIVERIADebug.WriteLine(TAG, "openOutputStream " + name);
                            outputStream = op.openOutputStream();
                            inputStream = op.openInputStream();
                        }
                        catch (IOException)
                        {
                            result = 496;

                            BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when openOutputStream");
                            err = true;
                        }
                    }

                    if (!err)
                    {
                        long num2 = 0;
                        int num3 = 0;

                        bool flag = false; //marks if it is normal progress.

                        int position = op.getMaxPacketSize();
                        byte[] array = new byte[position];
                        BufferedStream stream3 = new BufferedStream(stream, 0x4000);

                        //begin to send packet
                        if (num2 < length)
                        {
                            long num4 = (position > (length - num2)) ? (length - num2) : position;
                            num3 = readFully(stream3, array, (int)num4);
                            outputStream.Write(array, 0, num3);
                            if (isFile)
                            {
                                this.UpdateProgress(num3);
                            }
                            num2 += num3;

                            if (IsInterrupted || num2 >= length)
                            {
                                outputStream.Close();
                            }

                            param = op.getResponseCode();

                            if (param == 144 || param == 160)
                            {
                                BRIVERIADebug.WriteLine(LogType.Info, TAG, "Remote accept");
                                flag = true;
                            }
                            else
                            {
                                BRIVERIADebug.WriteLine(TAG, "Remote reject, Response code is " + param);
                                status = Status.Cancel;
                            }
                        }
                        //Remote accept continue to send, Close when end flag
                        while (!this.IsInterrupted && flag && num2 < length)
                        {
                            long num4 = ((position > (length - num2)) ? (length - num2) : position);
                            num3 = readFully(stream3, array, (int)num4);
                            outputStream.Write(array, 0, num3);
                            param = op.getResponseCode();
                            BRIVERIADebug.WriteLine(TAG, "Response code is " + param);
                            switch (param)
                            {
                                case 144:
                                case 160:
                                    if (isFile)
                                    {
                                        this.UpdateProgress(num3);
                                    }
                                    num2 += num3;
                                    break;
                                default:
                                    flag = false;
                                    break;
                            }
                        }

                        if (param == 195 || param == 198)
                        {
                            BRIVERIADebug.WriteLine(TAG, "Remote reject file " + name + " length " + length + ", position " + num2);
                            result = 403;
                            status = Status.Cancel;
                            if (isFile)
                            {
                                this.UpdateProgress((double)(length - num2));
                            }
                        }
                        else if (param == 207)
                        {
                            BRIVERIADebug.WriteLine(TAG, "Remote reject file type ");
                            result = 406;
                        }
                        else if (!this.IsInterrupted && num2 == length)
                        {
                            BRIVERIADebug.WriteLine(TAG, "SendFile finished send out file " + name + " length " + length);
                            outputStream.Close();
                            status = Status.Success;
                        }
                        else if (param == -1)
                        {
                            BRIVERIADebug.WriteLine(TAG, "ResponseCode == -1");
                            result = 497;
                            this.InVokeCallBack(new Message(MessageType.Cancel));
                        }
                        else
                        {
                            err = true;
                            result = 490;

                            op.abort();
                            BRIVERIADebug.WriteLine(TAG, "SendFile interrupted when send out file " + name + " at " + num2 + " of " + length);
                            if (isFile)
                            {
                                this.UpdateProgress((double)(length - num2));
                            }
                        }
                        this.UpdateProgress(0.0);
                        stream3.Close();
                        stream.Close();
                    }
                }
                catch (Exception e)
                {
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, e.ToString());
                    this.InVokeCallBack(new Message(MessageType.Cancel));
                }
            }
            finally
            {
                try
                {
                    if (!err && op != null)
                    {
                        param = op.getResponseCode();
                        if (param != -1)
                        {
                            BRIVERIADebug.WriteLine(TAG, "Get response code " + param);
                            if (param != 160)
                            {
                                BRIVERIADebug.WriteLine(TAG, "Response error code is " + param);
                                result = 495;
                                if (param == 207)
                                {
                                    result = 490;
                                }
                                if (param == 195 || param == 198)
                                {
                                    result = 490;
                                }
                            }
                            else
                            {
                                tmpHistory.Status = 0;
                            }
                        }
                        else
                        {
                            result = 497;

                            this.InVokeCallBack(new Message(MessageType.Cancel));
                        }
                    }
                    if (inputStream != null)
                    {
                        inputStream.Close();
                    }
                    if (op != null)
                    {
                        op.close();
                    }
                    // Closed on every path, also when the put or the send failed.
                    stream.Close();
                }
                catch (IOException)
                {
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when closing stream after send");
                }
            }
            BRIVERIADebug.WriteLine(LogType.Error, TAG, "progress: " + this.updated + ", actual length: " + length + ", is file? " + isFile);
            if (mimeType != "application/com.briveria.sharelink.sendinglist" && name != "..")
            {
                AddStatusToList(status);

            }
            return result;
        }

        private void UpdateProgress(double sended)
        {
            this.total += sended;
            this.updated += sended;
            this.TransferCallBack(new Message(MessageType.UpdateProgress, sended));
        }

        private void DisconnectClient()
        {
            BRIVERIADebug.WriteLine(TAG, "DisconnectClient");
            try
            {
                if (this.mCs != null)
                {
                    this.mCs.disconnect(null);
                    this.mCs.close();
                    BRIVERIADebug.WriteLine(LogType.Debug, TAG, "OBEX session closed");
                }
            }
            catch (Exception e)
            {
                BRIVERIADebug.WriteLine(LogType.Warning, TAG, "OBEX session close error" + e);
            }
            this.mCs = null;

            if (this.mServerSession != null)
            {
                try
                {
                    this.mServerSession.stop();
                }
                catch (System.Exception)
                {
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, "mServerSession.close error");
                }

            }

            if (this.mTransport != null)
            {
                try
                {
                    this.mTransport.close();
                }
                catch (System.Exception)
                {
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, "mTransport.close error");
                }
            }
            this.mTransport = null;
        }
    }
}
