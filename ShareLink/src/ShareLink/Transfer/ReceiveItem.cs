/*
 * Tracks one incoming file or folder during a transfer and reports its progress to bound UI
 * through property change notifications. The constructor derives the display name, the directory
 * flag and a fixed total-size suffix. Setting ActualSize stores the byte count and announces the
 * progress text, plus completion on an exact match. Rejection zeroes progress and replaces the
 * progress text with a cancelled string.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using ShareLink.Utility;

namespace ShareLink.Transfer
{
    public class ReceiveItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string FullName;
        public bool IsDirectory { get; set; }
        public bool Finished
        {
            get
            {
                // A zero-size item counts as finished from construction, since both values start
                // at zero.
                return this.LastUpdateSize == this.TotalSize;
            }
        }
        public bool IsRoot = true;
        public string Name { get; set; }
        public long TotalSize { get; set; }
        public long ActualSize
        {
            get
            {
                return this.LastUpdateSize;
            }
            set
            {
                this.LastUpdateSize = value;

                NotifyPropertyChanged("ActualSize");
                NotifyPropertyChanged("ProgressString");

                // Completion is announced only on an exact match, so a count that overshoots
                // TotalSize never raises Finished.
                if (this.LastUpdateSize == this.TotalSize)
                {
                    NotifyPropertyChanged("Finished");
                }
            }
        }

        private bool _Rejected;
        public bool Rejected
        {
            get
            {
                return this._Rejected;
            }
            set
            {
                // Once rejected, later sets are ignored, so rejection cannot be undone.
                if (this._Rejected == true)
                    return;

                this._Rejected = value;
                // Zeroing through ActualSize also raises the ActualSize and ProgressString notices
                // before Rejected.
                this.ActualSize = 0;
                NotifyPropertyChanged("Rejected");
            }
        }


        public String MimeType;
        public int SLType;
        public int UIIndex;
        /// <summary>
        /// Backing value for ActualSize; writing this field directly skips all notifications.
        /// </summary>
        public long LastUpdateSize;
        public long UpdateInterval;

        private String TotalString;
        public String ProgressString
        {
            get
            {
                if (Rejected)
                {
                    return SystemUtil.GetString("STR_CANCELLED");
                }
                // The current size is formatted and followed by the suffix built at construction,
                // such as the current size, then " / ", then the total.
                return FileSizeCalculator.FileSizeToString(LastUpdateSize) + TotalString;
            }
        }

        public ReceiveItem(String fullname, long size, int slType, String mimeType, int index, bool isRoot) :
            this(fullname, size, slType, mimeType, index)
        {
            this.IsRoot = isRoot;
        }

        public ReceiveItem(String fullname, long size, int slType, String mimeType, int index)
        {
            FullName = fullname;
            this.TotalSize = size;
            // PropertyChanged has no handlers yet, so these notices reach no listener.
            this.ActualSize = 0;
            this.LastUpdateSize = 0;
            // Integer division gives a thousandth of the total: 5000 bytes yields 5, and anything
            // under 1000 bytes yields 0.
            this.UpdateInterval = TotalSize / 1000;
            TotalString = " / " + FileSizeCalculator.FileSizeToString(TotalSize);

            this.SLType = slType;
            this.MimeType = mimeType;
            this.IsDirectory = (SLType == (int)ContentType.TYPE_FOLDER);

            this.UIIndex = index;
            if (IsDirectory == true)
            {
                Name = new DirectoryInfo(FullName).Name;
            }
            else
            {
                Name = new FileInfo(FullName).Name;
            }
        }

        public void UpdateFullName(string fullname)
        {
            this.FullName = fullname;
            if (IsDirectory == true)
            {
                Name = new DirectoryInfo(FullName).Name;
            }
            else
            {
                Name = new FileInfo(FullName).Name;
            }
            // Only Name is announced; FullName is a plain field with no notice.
            NotifyPropertyChanged("Name");
        }

        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
