/*
 * Wraps a path chosen for sending as either a DirectoryInfo or a FileInfo and exposes its name and
 * full path.
 */
using System.IO;

namespace ShareLink.Transfer
{
    public class SendItem
    {
        private FileSystemInfo _FileSystemInfo;

        public bool IsDirectory { get; set; }

        public string Name
        {
            get
            {
                if (_FileSystemInfo != null)
                {
                    return _FileSystemInfo.Name;
                }
                return null;
            }
        }

        public string FullName
        {
            get
            {
                if (_FileSystemInfo != null)
                {
                    return _FileSystemInfo.FullName;
                }
                return null;
            }
        }

        public SendItem(string path)
        {
            // Any path that is not an existing directory, including one that does not exist at
            // all, is treated as a file.
            IsDirectory = Directory.Exists(path);
            if (IsDirectory)
            {
                _FileSystemInfo = new DirectoryInfo(path);
            }
            else
            {
                _FileSystemInfo = new FileInfo(path);
            }
        }
    }
}
