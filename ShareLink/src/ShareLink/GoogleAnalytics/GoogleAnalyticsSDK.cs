/*
 * Sends event and timing hits to the Google Analytics collect endpoint as form-encoded POSTs, and
 * keeps a line-based queue file for hits that fail. A failed send appends the hit to the queue as
 * one line of tab-separated key:value fields. Each successful send, and the singleton's
 * construction, starts a background flush: it trims the queue if the file has reached its size
 * cap, then replays every line through the same send methods. Trimming, loading and saving all
 * take one static lock, so rewrites of the queue file do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ShareLink.Utility;

namespace ShareLink.GoogleAnalytics
{
    public class GoogleAnalyticsSDK
    {
        /// <summary>
        /// Debug or alpha builds report to one property id and all other builds to another.
        /// </summary>
        private static string GA_ID = RegistryUtil.IsDebuggingMode() || RegistryUtil.HasAlphaStage() ? "UA-00000000-1" : "UA-00000000-2";
        private const string GOOGLE_ANALYTICS_URL = "http://www.google-analytics.com/collect";
        private const string PROTOCAL_VERSION = "1";

        /// <summary>
        /// Queue size cap in bytes: 1024 * 1024 * 5 = 5,242,880.
        /// </summary>
        private const long MAX_QUEUE_FILE_SIZE = 1024 * 1024 * 5; // 5 MB

        /// <summary>
        /// Passed as canTrim; queued hits marked true are the ones discarded when the queue file
        /// reaches the cap.
        /// </summary>
        public const bool CAN_TRIM = true;
        public const bool CAN_NOT_TRIM = false;

        /// <summary>
        /// These are set by the private constructor, so they stay null until getInstance has run
        /// once.
        /// </summary>
        private static string GA_DIRECTORY_PATH;
        private static string GA_TEMP_FILE_PATH;
        private static string GA_QUEUED_FILE_PATH;
        private static string USER_LANGUAGE = SystemUtil.GetDisplayLanguage();
        private static string CLIENT_ID;

        private static GoogleAnalyticsSDK mGoogleAnalyticsSDK = null;
        private static object locker = new object();

        /// <summary>
        /// Replay looks up cd1 up to this count, so queued dimensions with higher indices are not
        /// resent.
        /// </summary>
        public static int SupportDimensionCount { get { return Enum.GetNames(typeof(GACustomDimensions)).Length; } }

        /// <summary>
        /// Creates the ga folder, fixes the temp and queue paths and the device id, then starts a
        /// flush of anything queued by earlier runs.
        /// </summary>
        private GoogleAnalyticsSDK()
        {
            GA_DIRECTORY_PATH = SystemUtil.LocalDataPath + "\\ga";
            if (!Directory.Exists(GA_DIRECTORY_PATH))
            {
                Directory.CreateDirectory(GA_DIRECTORY_PATH);
            }
            GA_TEMP_FILE_PATH = Path.Combine(GA_DIRECTORY_PATH, "GA.temp");
            GA_QUEUED_FILE_PATH = Path.Combine(GA_DIRECTORY_PATH, "GA.queue");
            CLIENT_ID = SystemUtil.GetDeviceID();
            flushQueuedData();
        }

        /// <summary>
        /// The outer null test skips locking once the instance exists; the inner test stops two
        /// threads that both saw null from building two instances. The lock object is the same one
        /// that guards queue file work.
        /// </summary>
        public static GoogleAnalyticsSDK getInstance()
        {
            if (mGoogleAnalyticsSDK == null)
            {
                lock (locker)
                {
                    if (mGoogleAnalyticsSDK == null)
                    {
                        mGoogleAnalyticsSDK = new GoogleAnalyticsSDK();
                    }
                }
            }
            return mGoogleAnalyticsSDK;
        }

        /// <summary>
        /// Does nothing when no queue file exists; otherwise trims and replays on a thread-pool
        /// thread, so the caller returns at once. Replayed sends call this again on success, but a
        /// new pass starts only if fresh failures have re-created the queue file.
        /// </summary>
        public void flushQueuedData()
        {
            if (hasQueuedData())
            {
                ThreadPool.QueueUserWorkItem(callback =>
                {
                    trimQueuedData();
                    loadFromFile();
                });
            }
        }

        public bool hasQueuedData()
        {
            return File.Exists(GA_QUEUED_FILE_PATH);
        }

        /// <summary>
        /// An event with a label only, no value and no custom dimensions.
        /// </summary>
        public Task sendEvent(bool canTrim, string category, string action, string label)
        {
            return sendEvent(canTrim, category, action, label, null, null);
        }

        /// <summary>
        /// A timing with no label and no custom dimensions.
        /// </summary>
        public Task sendTiming(bool canTrim, string category, string variableName, long time)
        {
            return sendTiming(canTrim, category, variableName, time, null, null);
        }

        /// <summary>
        /// Label, value and each cdN dimension are added only when given. A non-success status is
        /// turned into an exception, so it takes the same re-queue path as a network failure.
        /// </summary>
        public async Task sendEvent(bool canTrim, string category, string action, string label, int? value, Dictionary<int, string> dimensions)
        {
            String message = String.Format("[GA] Request sendEvent: {0}\t{1}\t{2}\t{3}\t{4}\t{5}", canTrim, "event", category, action, label, value);
            BRIVERIADebug.WriteLine(LogType.Debug, message);
            try
            {

                using HttpClient client = new HttpClient();

                var values = new Dictionary<string, string>();
                values.Add("v", PROTOCAL_VERSION);
                values.Add("tid", GA_ID);
                values.Add("cid", CLIENT_ID);
                values.Add("t", "event");
                values.Add("ul", USER_LANGUAGE);
                values.Add("ec", category);
                values.Add("ea", action);
                if (label != null)
                {
                    values.Add("el", label);
                }
                if (value != null)
                {
                    values.Add("ev", value.ToString());
                }
                if (dimensions != null)
                {
                    foreach (var dimension in dimensions)
                    {
                        // A dimension key becomes the field name cd followed by the key, e.g. key
                        // 3 gives cd3.
                        values.Add(string.Format("cd{0}", dimension.Key), dimension.Value);
                    }
                }

                FormUrlEncodedContent content = new FormUrlEncodedContent(values);
                // Sends the body with the headers instead of waiting for a 100 Continue reply.
                client.DefaultRequestHeaders.ExpectContinue = false;
                using var response = await client.PostAsync(GOOGLE_ANALYTICS_URL, content);
                BRIVERIADebug.WriteLine(LogType.Debug, "sendEvent Response: " + (int)response.StatusCode);

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception();
                }

                // After a successful hit, anything queued earlier is replayed.
                flushQueuedData();
            }
            catch (Exception ex)
            {
                // The save runs on the thread pool, so this task completes without waiting for the
                // file lock. For a null value, value.ToString() gives an empty string, which
                // writes an empty ev field that replay reads as no value.
                WaitCallback callback = (object obj) =>
                {
                    saveToFile(canTrim, "event", category, action, label, value.ToString(), dimensions);
                };
                ThreadPool.QueueUserWorkItem(callback);
            }

        }

        /// <summary>
        /// Same flow as sendEvent, with the time sent as decimal text in utt and the label in utl
        /// only when it is not null.
        /// </summary>
        public async Task sendTiming(bool canTrim, string category, string variableName, long time, string label, Dictionary<int, string> dimensions)
        {
            string message = string.Format("[GA] Request sendTiming: {0}\t{1}\t{2}\t{3}\t{4}\t{5}", canTrim, "timing", category, variableName, time, label);
            BRIVERIADebug.WriteLine(LogType.Debug, message);
            try
            {
                using HttpClient client = new HttpClient();

                var values = new Dictionary<string, string>();
                values.Add("v", PROTOCAL_VERSION);
                values.Add("tid", GA_ID);
                values.Add("cid", CLIENT_ID);
                values.Add("ul", USER_LANGUAGE);
                values.Add("t", "timing");
                values.Add("utc", category);
                values.Add("utv", variableName);
                values.Add("utt", time.ToString());
                if (label != null)
                {
                    values.Add("utl", label);
                }
                if (dimensions != null)
                {
                    foreach (var dimension in dimensions)
                    {
                        values.Add(string.Format("cd{0}", dimension.Key), dimension.Value);
                    }
                }

                FormUrlEncodedContent content = new FormUrlEncodedContent(values);
                client.DefaultRequestHeaders.ExpectContinue = false;
                using var response = await client.PostAsync(GOOGLE_ANALYTICS_URL, content);
                BRIVERIADebug.WriteLine(LogType.Debug, "sendTiming Response: " + (int)response.StatusCode);

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception();
                }

                flushQueuedData();
            }
            catch (Exception ex)
            {
                WaitCallback callback = (object obj) =>
                {
                    // The time string goes in the fifth argument and the label in the sixth,
                    // matching the timing layout saveToFile writes.
                    saveToFile(canTrim, "timing", category, variableName, time.ToString(), label, dimensions);
                };
                ThreadPool.QueueUserWorkItem(callback);
            }
        }

        /// <summary>
        /// Works only when the queue file is at least the cap. It copies into the temp file every
        /// line whose ct parses as false, then replaces the queue with it. Lines whose ct is true,
        /// missing or unparsable, and lines that fail to parse, are dropped. If what is kept still
        /// exceeds the cap, the whole queue is deleted.
        /// </summary>
        private void trimQueuedData()
        {
            lock (locker)
            {
                if (!hasQueuedData())
                {
                    return;
                }

                long length = new FileInfo(GA_QUEUED_FILE_PATH).Length;
                // Example: a 5,242,879-byte file is left alone, and a 5,242,880-byte file is
                // trimmed.
                if (length < MAX_QUEUE_FILE_SIZE)
                {
                    BRIVERIADebug.WriteLine(LogType.Debug, "Don't need to trim queued data, file size = " + length);
                    return;
                }

                StreamReader reader = new StreamReader(GA_QUEUED_FILE_PATH, Encoding.UTF8);
                StreamWriter writer = new StreamWriter(GA_TEMP_FILE_PATH);
                try
                {
                    string data;
                    while ((data = reader.ReadLine()) != null)
                    {
                        Dictionary<string, string> dic;
                        try
                        {
                            dic = parseMessage(data);
                        }
                        catch (Exception e)
                        {
                            // A line that fails to parse has no readable ct and is dropped.
                            BRIVERIADebug.WriteLine(LogType.Error, "trimQueuedData() exception: " + e.ToString());
                            continue;
                        }
                        string ct = null;
                        bool canTrim = false;
                        dic.TryGetValue("ct", out ct);
                        // bool.TryParse accepts the True and False text that bool.ToString writes
                        // in saveToFile, ignoring case.
                        if (bool.TryParse(ct, out canTrim))
                        {
                            if (!canTrim)
                            {
                                writer.WriteLine(data);
                            }
                        }
                    }
                }
                finally
                {
                    // Closing the writer flushes its buffered lines to the temp file before the
                    // copy. Because this is a finally block, the queue is also replaced by
                    // whatever was kept when reading stops on an exception.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    if (writer != null)
                    {
                        writer.Close();
                    }

                    // Copy over the original file
                    File.Copy(GA_TEMP_FILE_PATH, GA_QUEUED_FILE_PATH, true);
                    File.Delete(GA_TEMP_FILE_PATH);

                    long trimmedLength = new FileInfo(GA_QUEUED_FILE_PATH).Length;
                    // Compared in bytes against the same cap.
                    if (trimmedLength > MAX_QUEUE_FILE_SIZE)
                    {
                        BRIVERIADebug.WriteLine(LogType.Debug, "Queued file size still over than " + MAX_QUEUE_FILE_SIZE + "KB, delete this file");
                        File.Delete(GA_QUEUED_FILE_PATH);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a hit from one queue line and passes it to sendEvent or sendTiming without
        /// awaiting, so the send carries on after this returns, and a repeated failure re-queues
        /// the line. A line with no t field leaves type null and throws at Equals, which
        /// loadFromFile catches and logs.
        /// </summary>
        private void sendPendingData(string message)
        {
            Dictionary<string, string> dic = parseMessage(message);
            string ct = false.ToString();
            string type = null;
            // If ct is absent, TryGetValue resets it to null, so the parse checks below drop the
            // line.
            dic.TryGetValue("ct", out ct);
            dic.TryGetValue("t", out type);
            Dictionary<int, string> dimensions = new Dictionary<int, string>();
            for (int i = 1; i <= SupportDimensionCount; i++)
            {
                string dimension = null;
                dic.TryGetValue(string.Format("cd{0}", i), out dimension);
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
                dic.TryGetValue("ec", out category);
                dic.TryGetValue("ea", out action);
                dic.TryGetValue("el", out label);
                dic.TryGetValue("ev", out value);
                bool canTrim = false;
                int parsedValue = 0;
                bool isSuccessToBool = bool.TryParse(ct, out canTrim);
                // An empty ev field means the event had no value.
                bool hasValue = !String.IsNullOrEmpty(value);
                // Example: ev with an empty value gives hasValue false and sends no value; ev:7
                // sends 7; ev:x fails to parse and drops the line.
                bool isSuccessToInt = !hasValue || int.TryParse(value, out parsedValue);
                // Lines whose ct or a present numeric field does not parse are silently dropped.
                if (isSuccessToBool && isSuccessToInt)
                {
                    sendEvent(canTrim, category, action, label, hasValue ? parsedValue : (int?)null, dimensions);
                }
            }
            else if (type.Equals("timing"))
            {
                string category = null;
                string variableName = null;
                string time = null;
                string label = null;
                dic.TryGetValue("utc", out category);
                dic.TryGetValue("utv", out variableName);
                dic.TryGetValue("utt", out time);
                dic.TryGetValue("utl", out label);
                bool canTrim = false;
                long parsedTime = 0;
                bool isSuccessToBool = bool.TryParse(ct, out canTrim);
                // A missing utt leaves time null, which fails to parse and drops the line.
                bool isSuccessToLong = long.TryParse(time, out parsedTime);
                if (isSuccessToBool && isSuccessToLong)
                {
                    sendTiming(canTrim, category, variableName, parsedTime, label, dimensions);
                }
            }
        }

        /// <summary>
        /// Each tab-separated field is split at its first ':', so a value may contain ':' and a
        /// field with no ':' throws.
        /// </summary>
        private Dictionary<string, string> parseMessage(string message)
        {
            string[] fields = message.Split(new[] { '\t' });
            Dictionary<string, string> dic = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i++)
            {
                string[] value = fields[i].Split(new[] { ':' }, 2);
                // Dictionary.Add throws on a repeated key, so a line that names any field twice is
                // rejected as a whole.
                dic.Add(value[0], value[1]);
            }
            return dic;
        }

        /// <summary>
        /// Moves the queue aside into the temp file before replaying, so hits that fail again
        /// append to a fresh queue file rather than the one being read. The lock is held for the
        /// whole pass, so those re-queue writes wait until it ends.
        /// </summary>
        private void loadFromFile()
        {
            lock (locker)
            {
                StreamReader reader = null;
                try
                {
                    if (!hasQueuedData())
                    {
                        BRIVERIADebug.WriteLine(LogType.Warning, "Cannot find previous queued GA data, skip load from file progress");
                        return;
                    }

                    // Make a copy of original data file for write operation
                    File.Copy(GA_QUEUED_FILE_PATH, GA_TEMP_FILE_PATH, true);

                    // Delete original data file
                    // we will recreate a new data file when the message could not be delivered
                    File.Delete(GA_QUEUED_FILE_PATH);

                    reader = new StreamReader(GA_TEMP_FILE_PATH, Encoding.UTF8);

                    string data = null;
                    while ((data = reader.ReadLine()) != null)
                    {
                        // Blank lines are skipped; a line that fails to parse is logged and
                        // dropped, and the pass goes on with the next.
                        if (data.Length > 0)
                        {
                            try
                            {
                                sendPendingData(data);
                            }
                            catch (Exception e)
                            {
                                BRIVERIADebug.WriteLine(LogType.Error, "loadFromFile() exception: " + e.ToString());
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An IO error stops the pass; the remaining lines in the temporary copy are
                    // lost when it is deleted below.
                    BRIVERIADebug.WriteLine(LogType.Error, "loadFromFile() exception: " + e.ToString());
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The temp copy is deleted whether or not every line was replayed.
                    File.Delete(GA_TEMP_FILE_PATH);
                }
            }
        }

        /// <summary>
        /// Appends one line: ct, then t and the type's fields, then the cdN fields, as
        /// tab-separated key:value pairs that parseMessage reads back. arg0 to arg2 hold action,
        /// label and value for events, and variable, time and label for timing. Example: an event
        /// with canTrim true, category ui, action click, no label, no value and dimensions {2: x}
        /// is written as ct:True, t:event, ec:ui, ea:click, ev: (empty) and cd2:x, separated by
        /// tabs.
        /// </summary>
        private void saveToFile(bool canTrim, string type, string category, string arg0, string arg1, string arg2, Dictionary<int, string> dimensions)
        {
            lock (locker)
            {
                StringBuilder sb = new StringBuilder();
                // canTrim
                sb.Append(string.Format("ct:{0}\t", canTrim));
                // EventTracking
                if (type.Equals("event"))
                {
                    // t
                    sb.Append(string.Format("t:{0}\tec:{1}\tea:{2}", type, category, arg0));
                    if (arg1 != null)
                    {
                        // event label  and  event value
                        sb.Append(string.Format("\tel:{0}", arg1));
                    }
                    if (arg2 != null)
                    {
                        sb.Append(string.Format("\tev:{0}", arg2));
                    }
                }
                // Timeing Measurements
                else if (type.Equals("timing"))
                {
                    // t
                    sb.Append(string.Format("t:{0}\tutc:{1}\tutv:{2}\tutt:{3}", type, category, arg0, arg1));
                    if (arg2 != null)
                    {
                        // user timing label
                        sb.Append(string.Format("\tutl:{0}", arg2));
                    }
                }

                if (dimensions != null)
                {
                    foreach (var dimension in dimensions)
                    {
                        sb.Append(string.Format("\tcd{0}:{1}", dimension.Key, dimension.Value));
                    }
                }

                // Opened in append mode, which creates the queue file if it is absent.
                StreamWriter sw = new StreamWriter(GA_QUEUED_FILE_PATH, true, Encoding.UTF8);
                try
                {
                    if (sb.Length != 0)
                    {
                        sw.WriteLine(sb.ToString());
                        sw.Flush();
                    }
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }
        }
    }
}
