/*
 * Runs one transfer over an OBEX transport that a subclass provides: it either receives through a
 * server session or sends a file list through a client session. Sending opens and connects the
 * session, sends a JSON description of the list, then sends each file or folder entry in order
 * while storing history rows. It finishes by reporting counts to analytics. Progress, cancel and
 * finish go out as Message objects through one callback delegate, which is also handed to the
 * server session. StopTransfering sets a volatile flag that the send loops read, then closes the
 * session and the transport.
 */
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
        /// <summary>
        /// Set by Init and cleared by Deinit, so a second Init without Deinit does not add the
        /// callback twice.
        /// </summary>
        protected bool Initialized = false;
        protected ObexTransport mTransport;
        protected ClientSession mCs;
        protected bool mConnected;
        /// <summary>
        /// Volatile because StopTransfering may set it from another thread while the send loops are
        /// reading it.
        /// </summary>
        private volatile bool IsInterrupted = false;
        /// <summary>
        /// Analytics tallies of status and size range, each mapped to a count; StartSending creates
        /// them again for every send.
        /// </summary>
        private Dictionary<Status, int> FileStatus;
        private Dictionary<string, int> FileSizeRange;

        protected TrustListSQLiteItem ReceiveDeviceInfo;
        private BluetoothOppObexServerSession mServerSession;
        /// <summary>
        /// History rows from the generator. SendFile marks the row at the front, and a null entry
        /// in the file list dequeues that row and stores it.
        /// </summary>
        private Queue<HistorySQLiteItem> HistoryQueue;

        /// <summary>
        /// total sums progress over the whole send for the final log line; updated is reset at the
        /// start of each SendFile and is only logged.
        /// </summary>
        private double total = 0;
        private double updated = 0;
        /// <summary>
        /// Handlers are added and removed with a compare-exchange loop instead of a lock: if
        /// another thread changed TransferCallBack between the read and the exchange, the loop
        /// retries with the newer value, so concurrent updates are not lost.
        /// </summary>
        public event EventHandler OnTransferCallBack
        {
            add
            {
                EventHandler handler = TransferCallBack;

                EventHandler expected;

                do
                {
                    expected = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref TransferCallBack, updated, expected);
                }
                while (handler != expected);
            }

            remove
            {
                EventHandler handler = TransferCallBack;

                EventHandler expected;
                do
                {
                    expected = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref TransferCallBack, updated, expected);
                }
                while (handler != expected);
            }
        }
        /// <summary>
        /// Starts as an empty delegate, so raising a message with no subscribers does nothing
        /// instead of throwing.
        /// </summary>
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
            // Handlers run on the calling thread, which for sending and for TCP callbacks may be a
            // worker thread.
            this.TransferCallBack(msg);
        }

        public virtual void Invite(object session) { }

        public virtual void CancelInvite() { }

        public virtual void Reject(InvitationInfo inviteInfo) { }

        public virtual void Accept(InvitationInfo inviteInfo) { }

        public void StartReceiving(ref System.Collections.ObjectModel.ObservableCollection<ReceiveItem> list)
        {
            // mTransport must already be set by a subclass. The receive list and the callback
            // field are passed by reference.
            this.mServerSession = new BluetoothOppObexServerSession(this.mTransport, ReceiveDeviceInfo, ref list, ref TransferCallBack);
            this.mServerSession.start(0);
        }

        public bool IsConnected()
        {
            // Only checks that a transport exists; a subclass sets it, and DisconnectClient clears
            // it.
            return this.mTransport != null;
        }

        /// <summary>
        /// Loops because Read may return fewer bytes than asked. For example, size 1000 read as 600
        /// then 400 returns 1000. The result is below size only when Read returns zero or less
        /// first.
        /// </summary>
        int readFully(System.IO.Stream input, byte[] buffer, int size)
        {
            int done = 0;
            while (done < size)
            {
                int got = input.Read(buffer, done, size - done);
                if (got <= 0)
                {
                    break;
                }
                done += got;
            }
            return done;
        }

        public void StartSending(FileListGenerator generator)
        {
            // Made new here, so counts from an earlier send are not reported again.
            FileSizeRange = new Dictionary<string, int>();
            FileStatus = new Dictionary<Status, int>();

            DateTime StartTime = DateTime.Now;
            int sentCount = 0;
            string tmpRemoteName = TransferStateMachine.RemoteName;
            this.mConnected = false;
            try
            {
                // mConnected is first set once the client session exists, then cleared and set
                // again only after the OBEX connect succeeds.
                this.mCs = new ClientSession(this.mTransport);
                this.mConnected = true;
            }
            catch (Exception)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "OBEX session create error");
            }
            this.IsInterrupted = false;
            List<PathInfo> fileList = generator.GetFileList();
            HistoryQueue = generator.GetHistoryQueue();
            if (this.mConnected)
            {
                this.mConnected = false;
                HeaderSet headerSet = new HeaderSet();
                // The COUNT header is the number of list entries plus one for the JSON list sent
                // first, so 3 entries give 4.
                headerSet.setHeader(HeaderSet.COUNT, new long?(fileList.Count + 1));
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
                // Without a connected session nothing is sent; the loop below counts every entry
                // as Failed or Cancel.
                this.IsInterrupted = true;
                this.InVokeCallBack(new Message(MessageType.Cancel));
            }

            Thread.Sleep(1000);

            byte[] tmpBytes = Encoding.UTF8.GetBytes(generator.GetJson());

            if (!this.IsInterrupted)
            {
                // The JSON list is sent under a fixed name and the file-list MIME type; isFile
                // false keeps its bytes out of progress.
                this.SendFile(new MemoryStream(tmpBytes), "SendingFileList.json", ConstantValue.MIME_FILELIST, tmpBytes.Length, false);
            }

            foreach (PathInfo tmpPath in fileList)
            {
                // After an interruption the remaining entries are counted, not sent. Each non-null
                // entry except .. adds Cancel if the user cancelled, otherwise Failed, and files
                // also add their size range. Null markers are skipped here, so their history rows
                // are stored by the loop after this one.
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
                // A null entry marks the point where the front history row is complete. That row
                // is stamped with the remote name and the current time, then stored.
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
                    // FileShare.ReadWrite lets other handles keep the file open for reading or
                    // writing while it is sent.
                    this.SendFile(new FileStream(item.FullName, FileMode.Open, FileAccess.Read,
                        FileShare.ReadWrite), item.Name, tmpPath.mimeType, item.Length, true);
                    sentCount++;
                    AddSizeRangeToList(GAUtil.FileSizeToDiscrete(item.Length));
                }
                else
                {
                    // A folder entry is sent as its path bytes under the folder MIME type. .. is
                    // sent but not counted, and SendFile also leaves it out of the status counts.
                    // sentCount counts attempts, not successes.
                    byte[] bytes = Encoding.UTF8.GetBytes(tmpPath.path);
                    this.SendFile(new MemoryStream(bytes), tmpPath.path, ConstantValue.MIME_FOLDER, bytes.Length, false);
                    if (tmpPath.path != "..")
                    {
                        sentCount++;
                    }
                }
            }
            // Stores every history row that no null marker consumed, with whatever status SendFile
            // gave it.
            while (HistoryQueue.Count > 0)
            {
                HistorySQLiteItem HistoryFromQueue = HistoryQueue.Dequeue();
                HistoryFromQueue.RemoteName = tmpRemoteName;
                HistoryFromQueue.UpdateTime = DateTime.Now.Ticks;
                BRIVERIADebug.WriteLine(LogType.Error, TAG, HistoryFromQueue.FileName);
                HistorySQLiteTable.Insert(HistoryFromQueue);
            }
            HistoryQueue = null;
            BRIVERIADebug.WriteLine(TAG, "Finished, sended:" + this.total + ", total: " + generator.GetTotalSize());
            // Finished and the timing event are raised only when the send was not interrupted,
            // even if single items failed.
            if (!IsInterrupted)
            {
                GoogleAnalyticsSDK.sendTiming(true, Category.TotalTransfer.ToString(), GAUtil.FileCountToRange(sentCount), (long)(DateTime.Now - StartTime).TotalMilliseconds, null, null);
                this.TransferCallBack(new Message(MessageType.Finished));
            }

            // Analytics errors are logged and swallowed, so they cannot fail a send that has
            // already finished.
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
                Dictionary<ContentType, int> FileTypesCount = generator.GetFileType();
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

        /// <summary>
        /// Counts occurrences of each key, starting new keys at 1; AddSizeRangeToList below works
        /// the same way.
        /// </summary>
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
            // The flag is set before disconnecting, so the send loops stop at their next check
            // instead of writing to a closed session.
            this.IsInterrupted = true;
            this.DisconnectClient();
        }

        /// <summary>
        /// Sends one stream as an OBEX PUT, closes the stream and returns a BluetoothShare status
        /// code. HistoryQueue must hold at least one row, because Peek on an empty queue throws
        /// before the try block. That row starts as Cancelled and becomes Sucess only when the
        /// final response code is OK.
        /// </summary>
        private int SendFile(Stream stream, string name, string mimeType, long length, bool isFile)
        {
            bool err = false;
            int responseCode = -1;

            int result = BluetoothShare.STATUS_SUCCESS;

            Status status = Status.Failed;

            HeaderSet header = new HeaderSet();
            header.setHeader(HeaderSet.NAME, name);
            // A null MIME type is sent as unknown/unknown.
            header.setHeader(HeaderSet.TYPE, (mimeType == null) ? "unknown/unknown" : mimeType);
            header.setHeader(HeaderSet.LENGTH, length);

            Stream outputStream = null;
            Stream inputStream = null;
            HistorySQLiteItem tmpHistory = HistoryQueue.Peek();
            tmpHistory.Status = (byte)StatusType.Cancelled;
            this.updated = 0.0;
            ClientOperation op = null;
            try
            {
                try
                {
                    try
                    {
                        BRIVERIADebug.WriteLine(TAG, "put headerset for " + name);
                        // A failed PUT sets err, which skips all sending and the final response
                        // check.
                        op = (ClientOperation)this.mCs.put(header);
                    }
                    catch (IOException)
                    {
                        result = BluetoothShare.STATUS_OBEX_DATA_ERROR;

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
                            result = BluetoothShare.STATUS_OBEX_DATA_ERROR;

                            BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when openOutputStream");
                            err = true;
                        }
                    }

                    if (!err)
                    {
                        // position counts the bytes written and accepted. A zero-length item skips
                        // the first packet and, unless interrupted, reaches the success branch
                        // below with position equal to length.
                        long position = 0;
                        int readLength = 0;

                        bool okToProceed = false; //marks if it is normal progress.

                        // Each write is at most one OBEX packet. With a packet size of 1000 and a
                        // length of 2500, the writes are 1000, 1000 and 500 bytes.
                        int outputBufferSize = op.getMaxPacketSize();
                        byte[] buffer = new byte[outputBufferSize];
                        // Reads the source through a 0x4000-byte (16 KB) buffer.
                        BufferedStream bufferedStream = new BufferedStream(stream, 0x4000);

                        //begin to send packet
                        if (position < length)
                        {
                            // The first packet is sent and checked on its own. Only CONTINUE or OK
                            // lets the loop go on; any other code counts the item as cancelled by
                            // the remote.
                            long readSize = (outputBufferSize > (length - position)) ? (length - position) : outputBufferSize;
                            readLength = readFully(bufferedStream, buffer, (int)readSize);
                            outputStream.Write(buffer, 0, readLength);
                            if (isFile)
                            {
                                this.UpdateProgress(readLength);
                            }
                            position += readLength;

                            // The output stream is closed at once when this packet already holds
                            // all the data, or when the send was interrupted.
                            if (IsInterrupted || position >= length)
                            {
                                outputStream.Close();
                            }

                            responseCode = op.getResponseCode();

                            if (responseCode == ResponseCodes.OBEX_HTTP_CONTINUE || responseCode == ResponseCodes.OBEX_HTTP_OK)
                            {
                                BRIVERIADebug.WriteLine(LogType.Info, TAG, "Remote accept");
                                okToProceed = true;
                            }
                            else
                            {
                                BRIVERIADebug.WriteLine(TAG, "Remote reject, Response code is " + responseCode);
                                status = Status.Cancel;
                            }
                        }
                        //Remote accept continue to send, Close when end flag
                        while (!this.IsInterrupted && okToProceed && position < length)
                        {
                            // Later packets move position forward only on CONTINUE or OK. Any
                            // other code ends the loop with position short of length, and that
                            // code decides the outcome below.
                            long readSize = ((outputBufferSize > (length - position)) ? (length - position) : outputBufferSize);
                            readLength = readFully(bufferedStream, buffer, (int)readSize);
                            outputStream.Write(buffer, 0, readLength);
                            responseCode = op.getResponseCode();
                            BRIVERIADebug.WriteLine(TAG, "Response code is " + responseCode);
                            switch (responseCode)
                            {
                                case ResponseCodes.OBEX_HTTP_CONTINUE:
                                case ResponseCodes.OBEX_HTTP_OK:
                                    if (isFile)
                                    {
                                        this.UpdateProgress(readLength);
                                    }
                                    position += readLength;
                                    break;
                                default:
                                    okToProceed = false;
                                    break;
                            }
                        }

                        // FORBIDDEN or NOT_ACCEPTABLE means the remote rejected the file. The
                        // unsent rest is still reported as progress, so length 5000 at position
                        // 2000 adds 3000 and the progress total reaches the item's length.
                        if (responseCode == ResponseCodes.OBEX_HTTP_FORBIDDEN || responseCode == ResponseCodes.OBEX_HTTP_NOT_ACCEPTABLE)
                        {
                            BRIVERIADebug.WriteLine(TAG, "Remote reject file " + name + " length " + length + ", position " + position);
                            result = BluetoothShare.STATUS_FORBIDDEN;
                            status = Status.Cancel;
                            if (isFile)
                            {
                                this.UpdateProgress(length - position);
                            }
                        }
                        else if (responseCode == ResponseCodes.OBEX_HTTP_UNSUPPORTED_TYPE)
                        {
                            BRIVERIADebug.WriteLine(TAG, "Remote reject file type ");
                            result = BluetoothShare.STATUS_NOT_ACCEPTABLE;
                        }
                        else if (!this.IsInterrupted && position == length)
                        {
                            BRIVERIADebug.WriteLine(TAG, "SendFile finished send out file " + name + " length " + length);
                            outputStream.Close();
                            status = Status.Success;
                        }
                        else if (responseCode == -1)
                        {
                            BRIVERIADebug.WriteLine(TAG, "ResponseCode == -1");
                            result = BluetoothShare.STATUS_CONNECTION_ERROR;
                            this.InVokeCallBack(new Message(MessageType.Cancel));
                        }
                        else
                        {
                            // Any other case aborts the PUT. Setting err skips the final response
                            // check, so the history row stays Cancelled.
                            err = true;
                            result = BluetoothShare.STATUS_CANCELED;

                            op.abort();
                            BRIVERIADebug.WriteLine(TAG, "SendFile interrupted when send out file " + name + " at " + position + " of " + length);
                            if (isFile)
                            {
                                this.UpdateProgress(length - position);
                            }
                        }
                        this.UpdateProgress(0.0);
                        bufferedStream.Close();
                        stream.Close();
                    }
                }
                catch (Exception e)
                {
                    // Any other failure cancels the transfer through the callback. err stays
                    // false, so the finally block still reads the final response code.
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, e.ToString());
                    this.InVokeCallBack(new Message(MessageType.Cancel));
                }
            }
            finally
            {
                try
                {
                    // The final response code decides the history status and the result. Only OK
                    // marks the row Sucess. -1 gives a connection error and raises Cancel. Other
                    // codes give an unhandled-code result, or a cancelled result for
                    // UNSUPPORTED_TYPE, FORBIDDEN and NOT_ACCEPTABLE.
                    if (!err && op != null)
                    {
                        responseCode = op.getResponseCode();
                        if (responseCode != -1)
                        {
                            BRIVERIADebug.WriteLine(TAG, "Get response code " + responseCode);
                            if (responseCode != ResponseCodes.OBEX_HTTP_OK)
                            {
                                BRIVERIADebug.WriteLine(TAG, "Response error code is " + responseCode);
                                result = BluetoothShare.STATUS_UNHANDLED_OBEX_CODE;
                                if (responseCode == ResponseCodes.OBEX_HTTP_UNSUPPORTED_TYPE)
                                {
                                    result = BluetoothShare.STATUS_CANCELED;
                                }
                                if (responseCode == ResponseCodes.OBEX_HTTP_FORBIDDEN || responseCode == ResponseCodes.OBEX_HTTP_NOT_ACCEPTABLE)
                                {
                                    result = BluetoothShare.STATUS_CANCELED;
                                }
                            }
                            else
                            {
                                tmpHistory.Status = (byte)StatusType.Sucess;
                            }
                        }
                        else
                        {
                            result = BluetoothShare.STATUS_CONNECTION_ERROR;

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
            // The JSON file list and .. entries are left out of the status counts.
            if (mimeType != ConstantValue.MIME_FILELIST && name != "..")
            {
                AddStatusToList(status);

            }
            return result;
        }

        /// <summary>
        /// Progress is in bytes, and the callback receives only the increment, not the running
        /// total.
        /// </summary>
        private void UpdateProgress(double sended)
        {
            this.total += sended;
            this.updated += sended;
            this.TransferCallBack(new Message(MessageType.UpdateProgress, sended));
        }

        /// <summary>
        /// Each close has its own catch, so a failure in one does not skip the others. mCs and
        /// mTransport are cleared afterwards, which makes IsConnected return false.
        /// </summary>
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
