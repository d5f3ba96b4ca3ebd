using System.IO;
using System.Net.Http;
using ShareLink.Utility;

namespace ShareLink.UserVoice
{
    /// <summary>
    /// Client of the ticket service whose address is the UserVoiceUrl setting.
    /// </summary>
    public static class UserVoice
    {
        private const string TAG = "UserVoice";

        /// <summary>
        /// Posts one ticket as a multipart form: the fields email, name and message, and the file
        /// at attachPath as "attachment" when there is one. Returns whether the service answered
        /// with a success status; a failed connection throws.
        /// </summary>
        public static bool PostTicket(string email, string name, string message, string attachPath)
        {
            using (HttpClient client = new HttpClient())
            using (MultipartFormDataContent form = new MultipartFormDataContent())
            {
                form.Add(new StringContent(email ?? ""), "email");
                form.Add(new StringContent(name ?? ""), "name");
                form.Add(new StringContent(message ?? ""), "message");
                if (attachPath != null && File.Exists(attachPath))
                {
                    form.Add(new ByteArrayContent(File.ReadAllBytes(attachPath)), "attachment", Path.GetFileName(attachPath));
                }

                using (HttpResponseMessage response = client.PostAsync(Properties.Settings.Default.UserVoiceUrl, form).Result)
                {
                    BRIVERIADebug.WriteLine(TAG, "PostTicket: " + (int)response.StatusCode);
                    return response.IsSuccessStatusCode;
                }
            }
        }
    }
}
