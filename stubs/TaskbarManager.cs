// Stands in for Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager (Windows API Code Pack),
// which no registry serves for net48. Only the member ICCMetro's MetroToast calls: the
// application id it names the toast sender by, kept here instead of in the shell.
using System.Diagnostics;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public class TaskbarManager
    {
        private static readonly TaskbarManager _instance = new TaskbarManager();

        private TaskbarManager()
        {
            ApplicationId = Process.GetCurrentProcess().ProcessName;
        }

        public static TaskbarManager Instance
        {
            get { return _instance; }
        }

        public string ApplicationId { get; set; }
    }
}
