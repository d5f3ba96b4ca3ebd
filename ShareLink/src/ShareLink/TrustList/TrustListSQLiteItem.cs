/*
 * A single trust-list row whose four column properties match the TrustList table, built either
 * from raw values or from the current row of an open reader. TrustState holds the enum as a byte.
 * Trusted reads that byte back as a flag.
 */
using System;
using System.Data.SQLite;
using System.Data.Linq.Mapping;

namespace ShareLink.TrustList
{
    /// <summary>
    /// https://msdn.microsoft.com/en-us/library/system.data.linq.mapping.tableattribute(v=vs.110).aspx
    /// you can create a attribute from a DB table with some predefined attributes
    /// </summary>
    [Table(Name = "TrustList")]
    public class TrustListSQLiteItem
    {
        /// <summary>
        /// New entries always start in the Unknown trust state, whatever the device has already
        /// done, until SetTrustState changes it.
        /// </summary>
        public TrustListSQLiteItem(String name, string uuid, string sid)
        {
            DeviceName = name;
            UUID = uuid;
            SessionID = sid;
            TrustState = (byte)ShareLink.TrustState.Unknown;
        }

        public void SetTrustState(TrustState state)
        {
            TrustState = (byte)state;
        }

        /// <summary>
        /// Reads the reader's current row, so the caller must have already called Read and got
        /// true. Each column is cast directly to its property type.
        /// </summary>
        public TrustListSQLiteItem(SQLiteDataReader reader)
        {
            DeviceName = (String)reader["DeviceName"];
            UUID = (String)reader["UUID"];
            SessionID = (String)reader["SessionID"];
            TrustState = (byte)reader["TrustState"];
        }

        /// <summary>
        /// https://msdn.microsoft.com/library/system.data.linq.mapping.columnattribute.aspx
        /// make a property as DB column
        /// </summary>
        [Column]
        public String DeviceName { get; set; }

        [Column]
        public String UUID { get; set; }

        [Column]
        public String SessionID { get; set; }

        [Column]
        public byte TrustState { get; set; }

        /// <summary>
        /// True only when the stored byte equals Already_Trust. Every other state, including
        /// Unknown, counts as not trusted.
        /// </summary>
        public bool Trusted { get { return TrustState == (byte)ShareLink.TrustState.Already_Trust; } }
    }
}
