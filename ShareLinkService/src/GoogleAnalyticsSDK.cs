/*
 * Posts analytics event and timing hits to the Google Analytics collect endpoint and keeps any hit
 * that fails in a queue file on disk for later replay. sendEvent and sendTiming build the form
 * fields and POST them. On any exception or non-success status they pass the same data to
 * saveToFile, which appends one tab-separated line. loadFromFile moves the queue to a temp file
 * and feeds each line through sendPendingData back into sendEvent or sendTiming, so a hit that
 * fails again lands in a fresh queue file. trimQueuedData keeps the queue under a size cap by
 * dropping lines flagged as trimmable, and flushQueuedData runs trimming and replay together and
 * blocks until they finish.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ShareLinkService
{
    public class GoogleAnalyticsSDK
    {

        /*** 
         * README：
         * 1. This SDK provides async interface for applications to post data to GA
         * 2. In async call, once the access to GA fails, it will automatically save data to a file on disk.
         * 3. Any next call will first load previous failed data and retry to post it.
         * 4. If there is still some failed data on disk but app is going to be closed, then may call flushQueuedData() before app's exiting.
         * 
         * Sample Usage: (must run in Task Context)
         *   ShareLinkService.GoogleAnalyticsSDK ga = ShareLinkService.GoogleAnalyticsSDK.getInstance();
         *   await ga.sendEvent(ShareLinkService.GoogleAnalyticsSDK.CAN_TRIM, "GAEvent", "send", "sdk", null, ShareLinkService.GoogleAnalyticsSDK.getDimensionInfo());
         *   await ga.sendTiming(ShareLinkService.GoogleAnalyticsSDK.CAN_TRIM, "GATiming", "ThreadSleep", 500, "sdk_label", ShareLinkService.GoogleAnalyticsSDK.getDimensionInfo());
         * 
         ***/

        public const bool CAN_TRIM = true;
        /// <summary>
        /// Hits saved with this flag are the only ones trimQueuedData keeps once the queue reaches
        /// the size cap.
        /// </summary>
        public const bool CAN_NOT_TRIM = false;

        private const string GOOGLE_ANALYTICS_URL = "http://www.google-analytics.com/collect";
        private const string PROTOCAL_VERSION = "1";
        /// <summary>
        /// Chosen once when the type is initialised: debugging mode or an alpha stage selects the
        /// first tracking id, otherwise the second is used.
        /// </summary>
        private static string GA_ID = SystemUtil.IsDebuggingMode() || SystemUtil.HasAlphaStage() ? "UA-00000000-1" : "UA-00000000-2";
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes. Trimming starts at this length or above, but the
        /// trimmed file is deleted only when it is strictly above it.
        /// </summary>
        private const long MAX_QUEUE_FILE_SIZE = 5 * 1024 * 1024; // 5MB

        /// <summary>
        /// These paths and the client id are static but are assigned by the constructor, so they
        /// stay null until getInstance has created the instance.
        /// </summary>
        private static string GA_DIRECTORY_PATH;
        private static string GA_TEMP_FILE_PATH;
        private static string GA_QUEUED_FILE_PATH;
        private static string CLIENT_ID;
        /// <summary>
        /// Read once at type initialisation, so a display-language change while the program runs
        /// does not reach later hits.
        /// </summary>
        private static string USER_LANGUAGE = SystemUtil.GetDisplayLanguage();

        private static GoogleAnalyticsSDK mGoogleAnalyticsSDK = null;
        /// <summary>
        /// Serialises saveToFile, trimQueuedData and the move step of loadFromFile on the queue
        /// file. It is an instance field, so it coordinates only callers that share the object
        /// handed out by getInstance.
        /// </summary>
        private readonly Object locker = new Object();


        private GoogleAnalyticsSDK()
        {
            // init properties and create files
            GA_DIRECTORY_PATH = SystemUtil.LocalDataPath + "\\ga";
            // CreateDirectory would also succeed on an existing folder; the check just skips the
            // call.
            if (!Directory.Exists(GA_DIRECTORY_PATH))
            {
                Directory.CreateDirectory(GA_DIRECTORY_PATH);
            }

            GA_TEMP_FILE_PATH = Path.Combine(GA_DIRECTORY_PATH, "GA.temp");
            GA_QUEUED_FILE_PATH = Path.Combine(GA_DIRECTORY_PATH, "GA.queue");
            CLIENT_ID = SystemUtil.GetDeviceID();
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static GoogleAnalyticsSDK getInstance()
        {
            if (mGoogleAnalyticsSDK == null)
            {
                mGoogleAnalyticsSDK = new GoogleAnalyticsSDK();
            }
            return mGoogleAnalyticsSDK;
        }

        public void flushQueuedData()
        {
            if (hasQueuedData())
            {
                // Trimming runs before replay so that the file being resent is kept within the
                // size cap. The work runs on the thread pool, and this method returns after it
                // finishes, so a program may call it just before exiting.
                Task.Run(() => {
                    trimQueuedData();
                    return loadFromFile();
                }).Wait();
            }
        }

        /// <summary>
        /// Only checks that the file exists, so an empty queue file still counts as queued data.
        /// </summary>
        public bool hasQueuedData()
        {
            return File.Exists(GA_QUEUED_FILE_PATH);
        }

        /// <summary>
        /// Builds the event hit, for example category "GAEvent", action "send", label "sdk", no
        /// value and dimensions {1:"x"} give v, tid, cid, ul, t=event, ec=GAEvent, ea=send, el=sdk
        /// and cd1=x. A new HttpClient is made for each call and disposed when the try block ends.
        /// </summary>
        public async Task sendEvent(bool canTrim, string category, string action, string label, int? value, Dictionary<int, string> dimensions)
        {
            Trace.WriteLine(String.Format("[GA] Request sendEvent: {0}\t{1}\t{2}\t{3}\t{4}\t{5}", canTrim, "event", category, action, label, value));

            try
            {
                using var httpClient = new HttpClient();
                var requestData = new Dictionary<string, string>();
                requestData.Add("v", PROTOCAL_VERSION);
                requestData.Add("tid", GA_ID);
                requestData.Add("cid", CLIENT_ID);
                requestData.Add("ul", USER_LANGUAGE);
                requestData.Add("t", "event");
                requestData.Add("ec", category);
                requestData.Add("ea", action);
                // A null label leaves out the "el" field, and "ev" is added only when value holds
                // a number.
                if (label != null)
                {
                    requestData.Add("el", label);
                }
                if (value != null)
                {
                    requestData.Add("ev", value.ToString());
                }
                if (dimensions != null)
                {
                    foreach (var dimension in dimensions)
                    {
                        // Each dimension becomes a "cdN" field; these keys cannot clash with the
                        // fixed keys above because those never start with "cd".
                        requestData.Add(String.Format("cd{0}", dimension.Key), dimension.Value);
                    }
                }
                var content = new FormUrlEncodedContent(requestData);
                // Sends the body without first waiting for a 100-continue reply from the server.
                httpClient.DefaultRequestHeaders.ExpectContinue = false;
                using var response = await httpClient.PostAsync(GOOGLE_ANALYTICS_URL, content);
                Trace.WriteLine(String.Format("sendEvent Response: {0}", (int)response.StatusCode));
                // A non-success status is turned into an exception so it reaches the same save
                // path as a network error.
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("sendEvent() exception: " + ex.ToString());
                // The failed hit is written to disk before the returned Task completes, so a
                // replay that ends the program right after it keeps the hit.
                // A null value becomes "" here, so saveToFile writes "ev:" with nothing after
                // it. sendPendingData reads that empty text back as no value.
                saveToFile(canTrim, "event", category, action, label, value.ToString(), dimensions);
            }
        }

        /// <summary>
        /// Builds a timing hit the same way as sendEvent, with utc, utv and utt fields and an
        /// optional utl label. Failures are queued through saveToFile in the same way.
        /// </summary>
        public async Task sendTiming(bool canTrim, string category, string variableName, long time, string label, Dictionary<int, string> dimensions)
        {
            Trace.WriteLine(String.Format("[GA] Request sendTiming: {0}\t{1}\t{2}\t{3}\t{4}\t{5}", canTrim, "timing", category, variableName, time, label));

            try
            {
                using var httpClient = new HttpClient();
                var requestData = new Dictionary<string, string>();
                requestData.Add("v", PROTOCAL_VERSION);
                requestData.Add("tid", GA_ID);
                requestData.Add("cid", CLIENT_ID);
                requestData.Add("ul", USER_LANGUAGE);
                requestData.Add("t", "timing");
                requestData.Add("utc", category);
                requestData.Add("utv", variableName);
                // The time goes out as plain decimal text, and sendPendingData reads it back with
                // Int64.TryParse.
                requestData.Add("utt", time.ToString());
                if (label != null)
                {
                    requestData.Add("utl", label);
                }
                if (dimensions != null)
                {
                    foreach (var dimension in dimensions)
                    {
                        requestData.Add(String.Format("cd{0}", dimension.Key), dimension.Value);
                    }
                }
                var content = new FormUrlEncodedContent(requestData);
                httpClient.DefaultRequestHeaders.ExpectContinue = false;
                using var response = await httpClient.PostAsync(GOOGLE_ANALYTICS_URL, content);
                Trace.WriteLine(String.Format("sendTiming Response: {0}", (int)response.StatusCode));
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("sendTiming() exception: " + ex.ToString());
                // The arguments map to saveToFile's slots as variableName, then time, then label,
                // which saveToFile writes as utv, utt and utl.
                saveToFile(canTrim, "timing", category, variableName, time.ToString(), label, dimensions);
            }
        }

        /// <summary>
        /// Rewrites the queue through the temp file so that only hits saved with canTrim false
        /// remain, and only when the queue has reached MAX_QUEUE_FILE_SIZE. The whole method runs
        /// under locker, so no save can append while the file is being replaced.
        /// </summary>
        private void trimQueuedData()
        {
            lock (locker)
            {
                if (!hasQueuedData())
                {
                    return;
                }

                long fileLength = new FileInfo(GA_QUEUED_FILE_PATH).Length;
                if (fileLength < MAX_QUEUE_FILE_SIZE)
                {
                    Trace.WriteLine("Don't need to trim queued data, file size = " + fileLength);
                    return;
                }

                StreamReader originFile = new StreamReader(GA_QUEUED_FILE_PATH, Encoding.UTF8);
                StreamWriter trimmedFile = new StreamWriter(GA_TEMP_FILE_PATH);
                bool trimmed = false;

                try
                {
                    string line;
                    while( (line = originFile.ReadLine()) != null)
                    {
                        Dictionary<string, string> param = parseMessage(line);
                        string isTrimmable = null;
                        bool isTrimmableVar = false;                        
                        param.TryGetValue("ct", out isTrimmable);

                        // A line is kept only when its ct field parses to false. For example
                        // "ct:False\t..." is copied, while "ct:True\t..." or a line with a missing
                        // or unreadable ct is dropped. Bool values formatted by saveToFile come
                        // out as "True" or "False", which bool.TryParse accepts.
                        if (bool.TryParse(isTrimmable, out isTrimmableVar) && !isTrimmableVar)
                        {
                            trimmedFile.WriteLine(line);
                        }
                    }
                    trimmed = true;
                }
                catch (Exception ex)
                {
                    // A line that cannot be read or parsed leaves the queue untrimmed.
                    Trace.WriteLine("trimQueuedData() exception: " + ex.ToString());
                }
                finally
                {
                    if (originFile != null)
                    {
                        originFile.Close();
                    }
                    if (trimmedFile != null)
                    {
                        trimmedFile.Close();
                    }

                    // The filtered copy replaces the queue only after every line was read and both
                    // streams are closed, so neither file is still open when it is overwritten or
                    // deleted.
                    if (trimmed)
                    {
                        // Overwrites the queue with the filtered copy and then removes the temp
                        // file.
                        File.Copy(GA_TEMP_FILE_PATH, GA_QUEUED_FILE_PATH, true);
                        File.Delete(GA_TEMP_FILE_PATH);

                        long trimmedFileLength = new FileInfo(GA_QUEUED_FILE_PATH).Length;
                        // If the queue is still over the cap after trimming, the queue is deleted,
                        // so every queued hit is discarded.
                        if (trimmedFileLength > MAX_QUEUE_FILE_SIZE)
                        {
                            Trace.WriteLine("Queued file size still over than " + MAX_QUEUE_FILE_SIZE + "KB, delete this file");
                            File.Delete(GA_QUEUED_FILE_PATH);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the arguments from one queued line and sends it again. A hit that fails again
        /// goes through saveToFile once more. A line without a "t" field makes type null and
        /// throws, and loadFromFile's inner catch logs that. A type other than event or timing is
        /// ignored.
        /// </summary>
        private async Task sendPendingData(string message)
        {
            Dictionary<string, string> param = parseMessage(message);
            string isTrimmable = null;
            string type = null;
            Dictionary<int, string> dimensions = new Dictionary<int, string>();
            bool isTrimmableVar = false;
            param.TryGetValue("ct", out isTrimmable);
            param.TryGetValue("t", out type);
            // Only keys cd1 up to SupportDimensionCount are read back; for example, with a count
            // of 3, a saved cd5 field is dropped on replay.
            for (int i = 1; i <= SupportDimensionCount; i++)
            {
                string dimension = null;
                param.TryGetValue(String.Format("cd{0}", i), out dimension);
                if (dimension != null)
                {
                    dimensions.Add(i, dimension);
                }
            }

            if (type.Equals("event"))
            {
                string category = null;
                string action = null;
                string label = null;
                string value = null;
                param.TryGetValue("ec", out category);
                param.TryGetValue("ea", out action);
                param.TryGetValue("el", out label);
                param.TryGetValue("ev", out value);
                int valueVar = 0;
                bool hasValue = !String.IsNullOrEmpty(value);
                // The line is resent only if ct parses and ev is empty, missing or a valid int.
                // For example "ev:" gives an empty value and is sent with no value, "ev:12" is
                // sent with 12, and "ev:abc" causes the line to be skipped silently.
                if (Boolean.TryParse(isTrimmable, out isTrimmableVar) && (!hasValue || Int32.TryParse(value, out valueVar)))
                {
                    await sendEvent(isTrimmableVar, category, action, label, hasValue ? valueVar : (int?)null, dimensions);
                }
            }
            else if (type.Equals("timing"))
            {
                string category = null;
                string variableName = null;
                string timeString = null;
                string label = null;
                param.TryGetValue("utc", out category);
                param.TryGetValue("utv", out variableName);
                param.TryGetValue("utt", out timeString);
                param.TryGetValue("utl", out label);
                long timeVar = 0;
                // The line is skipped without logging unless ct parses as a bool and utt parses as
                // a long.
                if (Boolean.TryParse(isTrimmable, out isTrimmableVar) && (Int64.TryParse(timeString, out timeVar)))
                {
                    await sendTiming(isTrimmableVar, category, variableName, timeVar, label, dimensions);
                }
            }
        }

        /// <summary>
        /// Each line is tab-separated key:value fields, split at the first colon, so a value may
        /// contain colons. A field without a colon or a repeated key throws here.
        /// </summary>
        private Dictionary<string, string> parseMessage(string message)
        {
            char[] fieldSeparator = { '\t' };
            // A tab inside a saved value would therefore split that value into a separate field
            // here.
            string[] messageArr = message.Split(fieldSeparator);

            Dictionary<string, string> param = new Dictionary<string, string>();
            char[] keyValueSeparator = { ':' };
            for (int i = 0; i < messageArr.Length; i++)
            {
                // Limiting the split to two parts keeps any later colons inside the value. A field
                // with no colon has no second part, so indexing it throws.
                string[] keyAndValue = messageArr[i].Split(keyValueSeparator, 2);
                param.Add(keyAndValue[0], keyAndValue[1]);
            }

            return param;
        }

        /// <summary>
        /// Replays every queued hit once. The queue is first moved to the temp file under the lock,
        /// and the lines are then read from that copy, so saves made during replay, including hits
        /// that fail again, start a new queue file instead of appending to the one being read.
        /// </summary>
        public async Task loadFromFile()
        {
            StreamReader file = null;

            try
            {
                if (!hasQueuedData())
                {
                    Trace.WriteLine("Cannot find previous queued GA data, skip load from file progress");
                    return;
                }
                lock (locker)
                {
                    File.Copy(GA_QUEUED_FILE_PATH, GA_TEMP_FILE_PATH, true);
                    File.Delete(GA_QUEUED_FILE_PATH);
                }
                
                // Reading happens outside the lock, so sends, and the saves they may trigger, do
                // not hold locker while awaiting the network.
                file = new StreamReader(GA_TEMP_FILE_PATH, Encoding.UTF8);
                string line = null;

                while ((line = file.ReadLine()) != null)
                {
                    // Blank lines are skipped, since parseMessage would throw on a field without a
                    // colon; a line that fails to parse is logged and dropped, and the pass goes on.
                    if (line.Length > 0)
                    {
                        try
                        {
                            await sendPendingData(line);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("loadFromFile() exception: " + ex.ToString());
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine("loadFromFile() exception: " + ex.ToString());
            }
            finally
            {                
                if (file != null)
                {
                    file.Close();
                }

                Trace.WriteLine("Delete temp file");
                // The temp copy is deleted whatever the outcome of the pass. Hits that failed
                // again are no longer in it; they were written to the new queue file.
                File.Delete(GA_TEMP_FILE_PATH);
            }
        }

        /// <summary>
        /// Appends one hit as a single tab-separated line. The argument slots depend on type: for
        /// an event they are action, label and value; for a timing hit they are variable name, time
        /// and label. For example, canTrim true, event GAEvent, send, sdk, an empty value and
        /// {1:"x"} produce "ct:True\tt:event\tec:GAEvent\tea:send\tel:sdk\tev:\tcd1:x".
        /// </summary>
        private void saveToFile(bool canTrim, string type, string category, string arg0, string arg1, string arg2, Dictionary<int, string> dimensions)
        {
            lock (locker)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.Format("ct:{0}\t", canTrim));
                if (type.Equals("event"))
                {
                    stringBuilder.Append(String.Format("t:{0}\tec:{1}\tea:{2}", type, category, arg0));
                    if (arg1 != null)
                    {
                        stringBuilder.Append(String.Format("\tel:{0}", arg1));
                    }
                    if (arg2 != null)
                    {
                        stringBuilder.Append(String.Format("\tev:{0}", arg2));
                    }
                }
                else if (type.Equals("timing"))
                {
                    stringBuilder.Append(String.Format("t:{0}\tutc:{1}\tutv:{2}\tutt:{3}", type, category, arg0, arg1));
                    if (arg2 != null)
                    {
                        stringBuilder.Append(String.Format("\tutl:{0}", arg2));
                    }
                }
                if (dimensions != null)
                {
                    foreach (var dimension in dimensions)
                    {
                        stringBuilder.Append(String.Format("\tcd{0}:{1}", dimension.Key, dimension.Value));
                    }
                }

                // Opens in append mode and creates the file if it is missing. WriteLine ends each
                // hit with a line break, so a line break inside a value would split that hit
                // across lines.
                StreamWriter file = new StreamWriter(GA_QUEUED_FILE_PATH, true, Encoding.UTF8);
                try
                {                    
                    if (stringBuilder.Length != 0)
                    {
                        file.WriteLine(stringBuilder.ToString());
                        file.Flush();
                    }
                }
                finally
                {
                    if (file != null)
                    {
                        file.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Counts the names in GACustomDimensions. sendPendingData uses this as the highest cdN key
        /// it restores.
        /// </summary>
        public static int SupportDimensionCount
        {
            get
            {
                return Enum.GetNames(typeof(GACustomDimensions)).Length;
            }
        }
    }
}
