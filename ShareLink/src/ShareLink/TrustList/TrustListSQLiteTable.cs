/*
 * Static data access for the TrustList SQLite table. It turns TrustListSQLiteItem objects into SQL
 * statements run through one shared SQLiteHelper, and turns reader rows back into items. Init must
 * run first: it stores the helper and creates the table, and every other method uses that helper.
 * Rows are matched by UUID or SessionID rather than by a single key. Readers are closed before
 * results are returned.
 */
using ShareLink.Database;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

namespace ShareLink.TrustList
{
    public static class TrustListSQLiteTable
    {
        #region members
        /// <summary>
        /// Null until Init runs, so any call made before Init fails on this field.
        /// </summary>
        static SQLiteHelper SQLiteHelper;
        public static string TableName { get { return "TrustList"; } }
        public static string TableMembers
        {
            get
            {
                // Column definitions used by CREATE TABLE. The order here must match ValueMembers
                // and the parameter order in Insert.
                string tableMembers = "DeviceName TEXT,UUID TEXT,SessionID TEXT,TrustState TINYINT";
                return tableMembers;
            }
        }
        public static string ValueMembers
        {
            get
            {
                // Column list for INSERT. The four positional placeholders are filled in this
                // order.
                string valueMembers = "DeviceName, UUID, SessionID, TrustState";
                return valueMembers;
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Have to call this function to init the table
        /// otherwise it will crashed when adding a item
        /// </summary>
        public static void Init(SQLiteHelper helper)
        {
            SQLiteHelper = helper;
            CreateTable();
        }

        private static void CreateTable()
        {
            // IF NOT EXISTS makes repeated Init calls harmless and keeps rows that already exist.
            SQLiteHelper.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + TableName + "(" + TableMembers + ");", null);
        }

        public static void Insert(TrustListSQLiteItem item)
        {
            // Always appends a new row and never checks for an existing UUID or SessionID. Callers
            // that need one row per device should use GetFromTrustList or Update first.
            SQLiteHelper.ExecuteNonQuery("INSERT INTO " + TableName + "(" + ValueMembers + ") "+" VALUES (?, ?, ?, ?);", new object[]{item.DeviceName,item.UUID,item.SessionID,item.TrustState});
        }

        /// <summary>
        /// Pull <param>count</param>  history at <param>offset</param> 
        /// notice, just pull trusted item
        /// </summary>
        public static List<TrustListSQLiteItem> QueryTrusted(int count, int offset)
        {
            // Returns one page of rows whose TrustState equals Already_Trust. count is the page
            // size and offset is the number of rows to skip, so a count of 10 and an offset of 10
            // returns the second page of ten.
            SQLiteDataReader sqliteDataReader = SQLiteHelper.ExecuteQuery("SELECT * FROM " + TableName +" WHERE TrustState = '"+(byte)TrustState.Already_Trust+ "'" + "LIMIT " + count + " OFFSET " + offset, null);
            List<TrustListSQLiteItem> TrustList = new List<TrustListSQLiteItem>();

            // Builds one item per row. A page past the end returns an empty list, not null.
            while (sqliteDataReader.Read())
            {
                TrustListSQLiteItem newItem = new TrustListSQLiteItem(sqliteDataReader);
                TrustList.Add(newItem);
            }

            sqliteDataReader.Close();
            return TrustList;
        }

        #region Get and Set
        /// <returns>Null if not exist else item</returns>
        public static TrustListSQLiteItem GetFromTrustList(TrustListSQLiteItem item)
        {
            // A row matches if either key matches, so an item with a known SessionID but a
            // different UUID still finds the stored row.
            SQLiteDataReader sqliteDataReader = SQLiteHelper.ExecuteQuery("SELECT * FROM " + TableName + " WHERE UUID = ? OR SessionID = ?;", new object[] { item.UUID, item.SessionID });
            bool read = sqliteDataReader.Read();
            TrustListSQLiteItem trustItem = null;

            // Only the first matching row is returned, even when several rows share the UUID or
            // the SessionID.
            if (read)
            {
                trustItem = new TrustListSQLiteItem(sqliteDataReader);

            }
            sqliteDataReader.Close();
            return trustItem;
        }
        #endregion

        #region Update
        public static void Update(TrustListSQLiteItem item)
        {
            // Parameter order must follow the placeholders in the SQL text: DeviceName, TrustState,
            // the optional UUID and SessionID, then the two WHERE keys.
            List<object> parameters = new List<object>();
            // A null DeviceName is stored as an empty string, not as NULL.
            parameters.Add(item.DeviceName ?? "");
            parameters.Add(item.TrustState);
            // A null UUID or SessionID leaves that column unchanged. For example, with a null UUID
            // and a SessionID of s1, the statement is SET DeviceName = ?, TrustState = ?,
            // SessionID = ? WHERE UUID = ? OR SessionID = ?, and the parameters are name, state,
            // s1, null, s1.
            if (item.UUID != null)
            {
                parameters.Add(item.UUID);
            }
            if (item.SessionID != null)
            {
                parameters.Add(item.SessionID);
            }
            // The WHERE keys are always added, even when null, so the number of parameters always
            // matches the placeholders built below.
            parameters.Add(item.UUID);
            parameters.Add(item.SessionID);

            SQLiteHelper.ExecuteNonQuery("UPDATE " + TableName + " SET DeviceName = ?, TrustState = ?" +
                                         (item.UUID == null ? "" : ", UUID = ?") +
                                         (item.SessionID == null ? "" : ", SessionID = ?") + 
                                         " WHERE UUID = ? OR SessionID = ?;", parameters.ToArray());
        }
        #endregion

        #region Delete
        public static void Delete(TrustListSQLiteItem item)
        {
            // Removes every row that shares either the UUID or the SessionID, which can be more
            // than one row.
            SQLiteHelper.ExecuteNonQuery("DELETE FROM " + TableName + " WHERE UUID = ? OR SessionID = ?;", new object[] { item.UUID, item.SessionID });
        }
        #endregion


        public static void Clear()
        {
            // Dropping and recreating the table empties it in two statements. CreateTable must
            // follow, or every later call would fail on a missing table.
            SQLiteHelper.ExecuteNonQuery("DROP TABLE " + TableName, null);
            CreateTable();
        }
        #endregion
    }
}
