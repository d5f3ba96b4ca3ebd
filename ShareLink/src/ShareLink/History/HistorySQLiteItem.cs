/*
 * Holds one row of the History table. The constructor taking typed values stores the enums as
 * bytes, and the reader constructor casts each named column back to its storage type. The columns
 * carry LINQ mapping attributes that name the table. SizeString gives a formatted size for
 * successful transfers and a localised cancelled text for any other status.
 */
using System.Text;
using System.Data.Linq.Mapping;
using ShareLink.Transfer;
using ShareLink.Utility;
using System.Data.SQLite;

namespace ShareLink.History
{
    [Table(Name = "History")]
    public class HistorySQLiteItem
    {
        /// <summary>
        /// Enums are stored as their byte value, so the values used must fit in 0 to 255.
        /// </summary>
        public HistorySQLiteItem(string name, FileType type, string path, long size, StatusType status, ModeType mode, string remote, long time)
        {
            FileName = name;
            FileType = (byte)type;
            FilePath = path;
            FileSize = size;
            Status = (byte)status;
            Mode = (byte)mode;
            RemoteName = remote;
            UpdateTime = time;
        }

        /// <summary>
        /// Direct casts require each column to come back as exactly this type; a NULL column or a
        /// different numeric type throws InvalidCastException.
        /// </summary>
        public HistorySQLiteItem(SQLiteDataReader reader)
        {
            FileName = (string)reader["FileName"];
            FileType = (byte)reader["FileType"];
            FilePath = (string)reader["FilePath"];
            FileSize = (long)reader["FileSize"];
            Status = (byte)reader["Status"];
            Mode = (byte)reader["Mode"];
            RemoteName = (string)reader["RemoteName"];
            UpdateTime = (long)reader["UpdateTime"];
        }

        [Column]
        public string FileName
        {
            get;
            set;
        }

        [Column]
        public byte FileType
        {
            get;
            set;
        }

        [Column]
        public string FilePath
        {
            get;
            set;
        }

        [Column]
        public long FileSize
        {
            get;
            set;
        }

        [Column]
        public byte Status
        {
            get;
            set;
        }

        [Column]
        public byte Mode
        {
            get;
            set;
        }

        [Column]
        public string RemoteName
        {
            get;
            set;
        }

        [Column]
        public long UpdateTime
        {
            get;
            set;
        }

        public string SizeString
        {
            get
            {
                // Any status other than success, not only a cancellation, shows the cancelled
                // text.
                if (Status != (byte)StatusType.Sucess)
                {
                    return SystemUtil.GetString("STR_CANCELLED");
                }
                else
                {
                    return FileSizeCalculator.FileSizeToString(FileSize);
                }
            }
        }
    }
}
