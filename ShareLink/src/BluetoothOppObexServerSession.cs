/*
 * Serves the OBEX requests from one connected peer and saves each pushed object under the
 * configured save folder. onConnect resets the receiving index to -1 and reads the object count.
 * Each onPut advances mReceivingIdx once on each return path, so the index keeps pointing at the
 * entry in TotalReceiveList that handleFileList filled from the JSON sending list. Folder objects
 * move saveDirInfo down into a newly created folder, and ".." moves it back up but never above the
 * save root. Rejected flags on the UI entries, set by stop or elsewhere, make onPut refuse an
 * object and make receiveFile stop early. Outcomes are reported through CallBack messages.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Text;
using System.Threading;
using System.Windows;
using System.Collections.ObjectModel;

using ShareLink;
using ShareLink.Transfer;
using ShareLink.Utility;
using ShareLink.TrustList;

/// <summary>
/// Instance fields carry state from one onPut to the next for the session that start creates.
/// </summary>
public class BluetoothOppObexServerSession : ServerRequestHandler
{
    private const String TAG = "SLOppObexServer";

    /// <summary>
    /// These are internal results of receiveFile and onPut. onPut turns any value other than
    /// STATUS_SUCCESS into OBEX_HTTP_INTERNAL_ERROR for the peer.
    /// </summary>
    private const int STATUS_SUCCESS = 200;
    private const int STATUS_BAD_REQUEST = 400;
    private const int STATUS_NOT_ACCEPTABLE = 406;
    private const int STATUS_CANCELED = 490;
    private const int STATUS_UNKNOWN_ERROR = 491;
    private const int STATUS_OBEX_DATA_ERROR = 496;

    private ObexTransport mTransport;

    private bool mServerBlocking = false;
    private bool mInterrupted;

    private ServerSession mSession;
    private long mTimestamp = 0;
    private bool mTimeoutMsgSent = false;
    /// <summary>
    /// The position of the current object in TotalReceiveList. After onConnect the first PUT is
    /// handled with -1, the second with 0, and so on.
    /// </summary>
    private long mReceivingIdx = 0;
    long mObjectCount;
    private string mParentStr;

    /// <summary>
    /// The same string as ConstantValue.MIME_FILELIST; it is always compared case-insensitively.
    /// </summary>
    private const string MIME_APP_PARAM = "application/com.briveria.sharelink.sendinglist";


    /// <summary>
    /// CONFIRMED, AUTO_CONFIRMED and HANDOVER_CONFIRMED mean the object is received; DENIED and
    /// TIMEOUT mean it is refused. onPut resets this to CONFIRMED for each object.
    /// </summary>
    private int mAccepted = BluetoothShare.USER_CONFIRMATION_CONFIRMED;

    /// <summary>
    /// A flat list with one entry per object in send order, covering both roots and nested entries.
    /// Each entry's UIIndex points back to its row in UIReceiveList.
    /// </summary>
    private List<ReceiveItem> TotalReceiveList = new List<ReceiveItem>();
    /// <summary>
    /// Shared with the caller. It gets one row per top-level item, appended by FileListParser on
    /// the dispatcher thread.
    /// </summary>
    private ObservableCollection<ReceiveItem> UIReceiveList;
    /// <summary>
    /// While mServerBlocking is true, onPut waits. handleFileList and unblock clear it.
    /// </summary>
    private bool mFileListProcessed = true;
    int mIdxOffset;
    
    /// <summary>
    /// The folder that the next object is saved into. It moves into created folders, moves up on
    /// "..", and is reset to the save root when an item is rejected.
    /// </summary>
    private DirectoryInfo saveDirInfo;


    private event ShareLink.EventHandler CallBack;

    TrustListSQLiteItem DeviceInfo;

    /// <summary>
    /// Only stores the references. Nothing is received until start creates the session.
    /// </summary>
    public BluetoothOppObexServerSession(ObexTransport transport, TrustListSQLiteItem deviceInfo, ref ObservableCollection<ReceiveItem> list, ref ShareLink.EventHandler callback)
    {
        this.mTransport = transport;        
        UIReceiveList = list;
        CallBack = callback;
        mIdxOffset = UIReceiveList.Count;
        DeviceInfo = deviceInfo;
    }

    public void unblock()
    {
        mServerBlocking = false;
    }

    /// <summary>
    /// saveDirInfo must be set before the session exists, because onPut builds every path from it.
    /// </summary>
    public void start(int numShares)
    {
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Start!");
        saveDirInfo = new DirectoryInfo(RegistryUtil.GetSaveFilePath());
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "acquire full WakeLock");

        try
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Create ServerSession with transport " + mTransport.ToString());
            mSession = new ServerSession(mTransport, this, null);
        }
        catch (IOException e)
        {
            BRIVERIADebug.WriteLine(LogType.Error, TAG, "Create server session error" + e);
            // No request will be served, so the receiving is cancelled.
            CallBack(new Message(MessageType.Cancel));
        }
    }

    /// <summary>
    /// mInterrupted is set first so that a running receiveFile loop ends at its next check. Every
    /// unfinished UI row is then marked Rejected, so isRejectForIndex refuses the objects that
    /// remain.
    /// </summary>
    public void stop() //cancelAllReceiving
    {
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Stop!");
        mInterrupted = true;
        if (mSession != null)
        {
            try
            {
                mSession.close();
                mTransport.close();
            }
            catch (IOException e)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "close mTransport error" + e);
            }
        }
        // The field is cleared even if closing failed, so a second stop skips the close calls.
        mSession = null;
        
        foreach (ReceiveItem item in UIReceiveList)
        {
            if (item.Finished == false)
            {
                item.Rejected = true;
            }
        }

    }

    /// <summary>
    /// Reads the received list file into memory and parses it into both lists, with UI paths under
    /// the current save folder. It then reports UpdateReceiveList. Failures are only logged and
    /// leave the lists as far as parsing got. The flags are cleared in every case, so a waiting
    /// onPut is released.
    /// </summary>
    private void handleFileList(String afilePath)
    {
        try
        {
            FileStream input = new FileStream(afilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                MemoryStream ms = new MemoryStream();
                input.CopyTo(ms);


                // The save path ends in a backslash. UI rows get the full path, while
                // TotalReceiveList entries keep the bare name.
                new FileListParser(ref UIReceiveList, ref TotalReceiveList, ref DeviceInfo).Parse(ms, saveDirInfo.FullName + "\\");

                CallBack(new Message(MessageType.UpdateReceiveList, DeviceInfo));
            }
            catch (Exception e)
            {
                BRIVERIADebug.WriteLine(LogType.Debug, TAG, e.ToString());
            }
            finally
            {
                input.Close();
            }
        }
        catch (Exception e)
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, e.ToString());
        }
        
        mFileListProcessed = true;
        mServerBlocking = false;
    }

    /// <summary>
    /// Checks run in this order: rejection, headers, waiting for the list, choosing the target
    /// path, receiving the body, and parsing the list when the object is one.
    /// </summary>
    public override int onPut(Operation op)
    {
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "onPut " + op.ToString());

        // Reset for each object so that one refusal does not carry over to the next.
        mAccepted = BluetoothShare.USER_CONFIRMATION_CONFIRMED;
        if (isRejectForIndex((int)mReceivingIdx))
        {
            mAccepted = BluetoothShare.USER_CONFIRMATION_DENIED;
            // A rejected item sends the current folder back to the save root.
            saveDirInfo = new DirectoryInfo(RegistryUtil.GetSaveFilePath());
        }

        String name = null;
        long fileLength = 0;
        String type = null;
        int errorCode = ResponseCodes.OBEX_HTTP_OK;

        if (mAccepted == BluetoothShare.USER_CONFIRMATION_DENIED)
        {
            // The index still advances, so the next object lines up with the next list entry.
            mReceivingIdx++;
            return ResponseCodes.OBEX_HTTP_FORBIDDEN;
        }
        int status = STATUS_SUCCESS;        

        try
        {
            bool error = false;

            HeaderSet request = op.getReceivedHeader();
            name = (String)request.getHeader(HeaderSet.NAME);
            fileLength = (long)request.getHeader(HeaderSet.LENGTH);
            type = (String)request.getHeader(HeaderSet.TYPE);
            
            if (name == null || name.Equals(""))
            {
                BRIVERIADebug.WriteLine(LogType.Debug, TAG, "name is null or empty, reject the transfer");
                error = true;
                errorCode = ResponseCodes.OBEX_HTTP_BAD_REQUEST;
            }

            if (!error)
            {
                // Without a TYPE header the response depends on the name. For example, "readme"
                // gets BAD_REQUEST here, while "a.txt" passes this check and gets UNSUPPORTED_TYPE
                // below.
                int dot = name.LastIndexOf(".");
                if (dot < 0 && type == null)
                {
                    BRIVERIADebug.WriteLine(LogType.Warning, TAG, "There is no file extension or mime type,reject the transfer");
                    error = true;
                    errorCode = ResponseCodes.OBEX_HTTP_BAD_REQUEST;
                }
            }

            if (!error && type == null)
            {
                BRIVERIADebug.WriteLine(LogType.Warning, TAG, "mimeType is null or in unacceptable list, reject the transfer");
                error = true;
                errorCode = ResponseCodes.OBEX_HTTP_UNSUPPORTED_TYPE;
            }

            // The list object is exempt from the name check; its name is not used for its path.
            if (!error && string.Compare(type, MIME_APP_PARAM, true) != 0 && !isPlainName(name, type))
            {
                BRIVERIADebug.WriteLine(LogType.Warning, TAG, "name is not a plain file or folder name, reject the transfer");
                error = true;
                errorCode = ResponseCodes.OBEX_HTTP_BAD_REQUEST;
            }


            if (error && errorCode != ResponseCodes.OBEX_HTTP_OK)
            {
                // Each refusal also advances the index, for the same alignment as above.
                mReceivingIdx++;
                return errorCode;
            }
        } // try
        catch (IOException e)
        {
            BRIVERIADebug.WriteLine(LogType.Error, TAG, "get getReceivedHeaders error " + e);
            mReceivingIdx++;
            return ResponseCodes.OBEX_HTTP_BAD_REQUEST;
        }

        // Only one onPut at a time gets through this block. It polls every 1 ms until another
        // thread clears mServerBlocking.
        lock (this)
        {
            try
            {
                while (mServerBlocking)
                {
                    BRIVERIADebug.WriteLine(LogType.Debug, TAG, "wait because Server blocking");
                    Thread.Sleep(1);
                }
                // While the list is not yet processed, this arms the wait for the next onPut.
                if (!mFileListProcessed)
                {
                    mServerBlocking = true;
                }
            }
            catch (ThreadInterruptedException)
            {
                BRIVERIADebug.WriteLine(TAG, "Interrupted in onPut blocking");
            }
        }
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Server unblocked ");

        if (mAccepted == BluetoothShare.USER_CONFIRMATION_CONFIRMED
            || mAccepted == BluetoothShare.USER_CONFIRMATION_AUTO_CONFIRMED
            || mAccepted == BluetoothShare.USER_CONFIRMATION_HANDOVER_CONFIRMED)
        {

            String fullPath = null;

            if (type != null && string.Compare(type, MIME_APP_PARAM, true) == 0)
            {
                // The list always goes to the same temp file, and FileMode.Create below replaces
                // any earlier copy.
                fullPath = Path.GetTempPath() + "\\receiving_list.json";
            }
            else if (type != null && string.Compare(type, ConstantValue.MIME_FOLDER, true) == 0)
            {
                // ".." moves up one level only while the current folder is below the save root.
                // The body is still read, with no file written.
                if (string.Compare(name, "..", true) == 0)
                {
                    if (isBelowSaveRoot(saveDirInfo))
                    {
                        saveDirInfo = saveDirInfo.Parent;
                    }
                }
                else
                {
                    fullPath = saveDirInfo.FullName + "\\";
                    int actualDirCount = 1;
                    string namePrefix = name;
                    // On a clash with an existing folder or file the name gets a number. For
                    // example, "Photos" becomes "Photos(1)", then "Photos(2)". The changed name is
                    // also passed to receiveFile.
                    while (Directory.Exists(fullPath + name) || File.Exists(fullPath + name))
                    {
                        name = namePrefix + "(" + actualDirCount++ + ")";
                    }
                    // The new folder becomes the current folder, so the objects that follow land
                    // inside it until a "..".
                    saveDirInfo = Directory.CreateDirectory(fullPath + name);

                    //update folder name in UIReceiveList; a list that failed to parse has no entry
                    if (mReceivingIdx < TotalReceiveList.Count && TotalReceiveList[(int) mReceivingIdx].IsRoot)
                    {
                        // Only root entries have a UI row, so only they show the renamed path.
                        UIReceiveList[TotalReceiveList[(int) mReceivingIdx].UIIndex].UpdateFullName(saveDirInfo.FullName);
                    }

                    BRIVERIADebug.WriteLine(LogType.Info, TAG, "Create directory: " + fullPath); 
                }

                // For folder objects fullPath is the folder itself. The type check below then
                // opens no stream, and receiveFile only drains the body.
                fullPath = saveDirInfo.FullName;
            }
            else
            {
              
                fullPath = saveDirInfo.FullName + "\\";


                // If filename conflict, append a number & avoid overwriting existing file
                int actualFileCount = 1;
                // Only the part after the last dot is kept as the extension. For example,
                // "a.b.txt" becomes "a.b(1).txt", and "notes" becomes "notes(1)".
                int dot = name.LastIndexOf(".");
                string ext = (dot == -1) ? "" : name.Substring(dot);
                string namePrefix = name.Substring(0, dot == -1 ? name.Length : dot);
                while (File.Exists(fullPath + name))
                {
                    name = namePrefix + "(" + actualFileCount++ + ")" + ext;
                }
                fullPath += name;

                //update file name in UIReceiveList; a list that failed to parse has no entry
                if (mReceivingIdx < TotalReceiveList.Count && TotalReceiveList[(int)mReceivingIdx].IsRoot)
                {
                    UIReceiveList[TotalReceiveList[(int)mReceivingIdx].UIIndex].UpdateFullName(fullPath);
                }
            }

            if (fullPath == null)
            {
                status = STATUS_BAD_REQUEST;
                errorCode = ResponseCodes.OBEX_HTTP_INTERNAL_ERROR;
            }

            FileStream outputStream = null;
            if (fullPath != null)
            {
                try
                {
                    if (type == null || string.Compare(type, ConstantValue.MIME_FOLDER, true) != 0)
                    {
                        // The parent folder is created again if it is missing, for example if the
                        // save folder was removed during the session.
                        if (!new FileInfo(fullPath).Directory.Exists)
                        {
                            Directory.CreateDirectory(new FileInfo(fullPath).Directory.FullName);
                        }
                        outputStream = new FileStream(fullPath, FileMode.Create, FileAccess.Write);
                    }
                    //receiving the file from peer
                    status = receiveFile(outputStream, name, fileLength, op);
                }
                catch (FileNotFoundException)
                {
                    // Only FileNotFoundException is caught here; other exceptions from opening or
                    // receiving leave onPut.
                    status = STATUS_NOT_ACCEPTABLE;
                }
                finally
                {
                    if (outputStream != null)
                    {
                        try
                        {
                            outputStream.Close();
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                }
                // A cancel is reported to the peer as an internal error too.
                if (status != STATUS_SUCCESS)
                {
                    errorCode = ResponseCodes.OBEX_HTTP_INTERNAL_ERROR;
                }
            }

            if (status == STATUS_SUCCESS)
            {
                // The list is parsed only after its body has fully arrived.
                if (string.Compare(type, MIME_APP_PARAM, true) == 0)
                {
                    handleFileList(fullPath);
                }
            }
            
        } //if (mAccepted is CONFIRMED, AUTO_CONFIRMED or HANDOVER_CONFIRMED)
        else if (mAccepted == BluetoothShare.USER_CONFIRMATION_DENIED
            || mAccepted == BluetoothShare.USER_CONFIRMATION_TIMEOUT)
        {
            BRIVERIADebug.WriteLine(LogType.Info, TAG, "Rejected incoming request");
            status = STATUS_CANCELED;
            errorCode = ResponseCodes.OBEX_HTTP_FORBIDDEN;
        }

        // This is the single increment on the main path; the early returns each do their own.
        mReceivingIdx++;
        return errorCode;
    } //public override int onPut(Operation op)

    /// <summary>
    /// "." is always refused. ".." is allowed only as a folder object. Any other name must not
    /// contain an invalid file-name character; on Windows that set includes '\\', '/' and ':', so
    /// "../x" is refused.
    /// </summary>
    private static bool isPlainName(string name, string type)
    {
        if (name == "." || name == "..")
        {
            return name == ".." && type != null
                && string.Compare(type, ConstantValue.MIME_FOLDER, true) == 0;
        }
        return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    private static bool isBelowSaveRoot(DirectoryInfo dir)
    {
        // Both paths get one trailing backslash so that a sibling such as D:\Recv2 is not taken as
        // being under D:\Recv.
        string root = new DirectoryInfo(RegistryUtil.GetSaveFilePath()).FullName.TrimEnd('\\') + "\\";
        string path = dir.FullName.TrimEnd('\\') + "\\";
        // The strict length check makes the root itself return false. For example, with root
        // D:\Recv, the folder D:\Recv\A gives true and D:\Recv gives false.
        return path.Length > root.Length && path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    private bool isRejectForIndex(int idx)
    {
        // Indexes outside the list, including the -1 of the first object, are never treated as
        // rejected.
        if ( idx < 0 || idx >= TotalReceiveList.Count)
        {
            return false;
        }
        return UIReceiveList[TotalReceiveList[idx].UIIndex].Rejected;
    }

    /// <summary>
    /// Reads the body in chunks of the peer's maximum packet size. It stops after aLength bytes, at
    /// the end of the stream, on stop, or on rejection of the current item. Data is written through
    /// a 64 KiB buffer only when an output stream was given.
    /// </summary>
    private int receiveFile(Stream aOutputStream, String aFileName,
         long aLength, Operation op)
    {
        // -1 means no error has been recorded yet; it is resolved after the loop.
        int status = -1;

        BufferedStream outputStream = null;
        Stream inputStream = null;
        bool error = false;
        
        try
        {
            inputStream = op.openInputStream();
        }
        catch (IOException)
        {
            BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when openInputStream");
            status = STATUS_OBEX_DATA_ERROR;
            error = true;
        }

        long index = 0;

        if (!error && aOutputStream != null)
        {
            outputStream = new BufferedStream(aOutputStream, 65536);
        }

        long remained = 0;

        if (!error)
        {
            int maxPacketSize = op.getMaxPacketSize();
            byte[] buffer = new byte[maxPacketSize];
            int rc = 0;

            try
            {
                // With aLength 0 the loop never runs, and the object counts as complete.
                while ((!mInterrupted) && (index != aLength)
                    && (!isRejectForIndex((int)mReceivingIdx)))
                {
                    // Stream.Read returns 0 at the end of the body.
                    rc = inputStream.Read(buffer, 0, buffer.Length);
                    
                    if (rc == 0)
                    {
                        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Receive file reached stream end at position" + index);
                        break;
                    }
                    else
                    {
                        if (outputStream != null)
                        {
                            outputStream.Write(buffer, 0, rc);
                            // Progress is added only for indexes inside the list.
                            if (mReceivingIdx > -1 && mReceivingIdx < TotalReceiveList.Count)
                            {
                                UIReceiveList[TotalReceiveList[(int) mReceivingIdx].UIIndex].ActualSize += rc;
                            }
                            remained += rc;
                        }
                        // The count rises even without an output stream, so folder bodies are
                        // still checked against their length.
                        index += rc;
                    }
                    
                } // while
            } // try
            catch(Exception e)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when receiving file");
                // An abort from the peer is told apart from other errors only by the exception
                // message text.
                if ("Abort Received".Equals(e.Message))
                {
                    status = STATUS_CANCELED;
                }
                else
                {
                    status = STATUS_OBEX_DATA_ERROR;
                }
                error = true;
                // Any read failure, an abort included, sends Cancel to the caller.
                CallBack(new Message(MessageType.Cancel));
            }

        } // if (!error)

        // Stop or rejection takes priority over completion, even if every byte has arrived.
        if (mInterrupted || isRejectForIndex((int)mReceivingIdx))
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, "receiving file interrupted by user.");
            status = STATUS_CANCELED;
        }
        else if (index == aLength)
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Receiving file completed for " + aFileName);
            status = STATUS_SUCCESS;
        }
        else
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, "Reading file failed at " 
                + index + " of " + aLength);
            // An earlier specific error is kept. A body that ends early with no exception becomes
            // STATUS_UNKNOWN_ERROR. For example, aLength 1000 with the stream ending at 600 gives
            // 491.
            if (status == -1)
            {
                status = STATUS_UNKNOWN_ERROR;
            }
        } // if

        if (outputStream != null)
        {
            try
            {
                // Closing the BufferedStream flushes it and also closes the FileStream it wraps.
                outputStream.Close();
            }
            catch (IOException)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "Error when closing stream after send");
            }
        }

        return status;
    }

    public override int onConnect(HeaderSet request, HeaderSet reply)
    {
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "onConnect");
        // -1 so that the first PUT, before the list is parsed, maps to no list entry.
        this.mReceivingIdx = -1;
        this.mObjectCount = 0;

        this.mParentStr = "";
        try {
            byte[] uuid = (byte[]) request.getHeader(HeaderSet.TARGET);
            BRIVERIADebug.WriteLine(TAG, "onConnect()");
            // Any TARGET header is refused; only connections without one are served.
            if (uuid != null) {
                String uuidString  = Encoding.UTF8.GetString(uuid);
                BRIVERIADebug.WriteLine(TAG, "OBEX_HTTP_NOT_ACCEPTABLE: uuid =" + uuidString);
                return ResponseCodes.OBEX_HTTP_NOT_ACCEPTABLE;
            }

            // Set to one less than the COUNT header. For example, a COUNT of 5 gives 4.
            this.mObjectCount = (long) request.getHeader(HeaderSet.COUNT) - 1;
        } catch (IOException e) {
            BRIVERIADebug.WriteLine(LogType.Error, TAG, e.ToString());
            return ResponseCodes.OBEX_HTTP_INTERNAL_ERROR;
        }
        return ResponseCodes.OBEX_HTTP_OK;
    }

    // disconnect the socket
    public override void onDisconnect(HeaderSet req, HeaderSet resp) {
        // Errors from closing are ignored, and Finished is always sent.
        BRIVERIADebug.WriteLine(LogType.Debug, TAG, "onDisconnect");
        try {
            mTransport.close();
        }
        catch 
        { 
        }
        CallBack(new Message(MessageType.Finished));
    }

    public override void onClose(){ }

    public void cancelReceiving(string aID)
    {

    }

    public long getReceivingIdx()
    {
        return this.mReceivingIdx;
    }

    public long getObjectCount()
    {
        return this.mObjectCount;
    }
}
