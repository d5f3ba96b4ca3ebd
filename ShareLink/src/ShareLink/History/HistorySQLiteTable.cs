/*
 * Gives static access to the History table through a shared SQLiteHelper. Init must be called
 * first, to store the helper and create the table; after that, rows can be inserted, read
 * newest-first in pages, or cleared. The column order in ValueMembers must match the order in
 * which Insert binds the item's properties.
 */
using System.Collections.Generic;
using System.Linq;
using ShareLink.Database;
using ShareLink.Utility;
using System.Data.SQLite;

namespace ShareLink.History
{
    public static class HistorySQLiteTable
    {
        private static SQLiteHelper SQLiteHelper;

        public static string TableName
        {
            get
            {
                return "History";
            }
        }

        public static string TableMembers
        {
            get
            {
                // These column types must match the casts in the HistorySQLiteItem reader
                // constructor; changing one means changing the other.
                string value = "FileName TEXT,"
                    + "FileType TINYINT,"
                    + "FilePath TEXT,"
                    + "FileSize BIGINT,"
                    + "Status TINYINT,"
                    + "Mode TINYINT,"
                    + "RemoteName TEXT,"
                    + "UpdateTime BIGINT";
                return value;
            }
        }

        public static string ValueMembers
        {
            get
            {
                string value = "FileName, FileType, FilePath, FileSize, Status, Mode, RemoteName, UpdateTime";
                return value;
            }
        }

        public static void Init(SQLiteHelper helper)
        {
            SQLiteHelper = helper;

            CreateTable();
        }

        private static void CreateTable()
        {
            // Create Table To Save History
            SQLiteHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + TableName + "(" + TableMembers + ");", null);
        }

        public static void Insert(HistorySQLiteItem item)
        {
            // The eight ? placeholders bind positionally to the array, in ValueMembers order.
            SQLiteHelper.ExecuteNonQuery("INSERT INTO " + TableName + "(" + ValueMembers + ") "
                + " VALUES (?, ?, ?, ?, ?, ?, ?, ?);", new object[] {
                   item.FileName,
                    item.FileType,
                    item.FilePath,
                    item.FileSize,
                    item.Status,
                    item.Mode,
                    item.RemoteName,
                    item.UpdateTime
                });
        }

        /// <summary>
        /// count and offset are joined into the SQL text. Example: count 20 and offset 40 return
        /// the 41st to 60th rows by descending UpdateTime. The reader is closed here after every
        /// row is read.
        /// </summary>
        public static List<HistorySQLiteItem> Query(int count, int offset)
        {
            // Query last N Data from History order by UpdateTime
            SQLiteDataReader reader = SQLiteHelper.ExecuteQuery("SELECT * FROM "
                + TableName + " ORDER BY UpdateTime DESC LIMIT " + count + " OFFSET " + offset, null);

            List<HistorySQLiteItem> list = new List<HistorySQLiteItem>();
            while (reader.Read())
            {
                list.Add(new HistorySQLiteItem(reader));
            }

            reader.Close();

            return list;
        }

        public static void Clear()
        {
            // Dropping and recreating the table empties it. DROP TABLE without IF EXISTS throws
            // when the table is missing, which is why Init must have run first.
            SQLiteHelper.ExecuteNonQuery("DROP TABLE " + TableName, null);
            CreateTable();
        }
    }
}
