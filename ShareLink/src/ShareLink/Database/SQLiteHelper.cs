/*
 * Opens one SQLite connection to a database file under the local data folder, creating the folder
 * and file on first use, and runs SQL through it. Statements that change data reuse one shared
 * command object, while each query gets a fresh command whose reader the caller must close. Both
 * paths lock on the shared command, so parameter setup and execution from different threads do not
 * interleave. Parameters are positional and bound as DbType.Object.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.IO;
using ShareLink.Utility;

namespace ShareLink.Database
{
    public class SQLiteHelper
    {
        private static string TAG = "SQLiteHelper";
        /// <summary>
        /// The database is a file named data, with no extension, inside the local data folder.
        /// </summary>
        private static string DBPath = SystemUtil.LocalDataPath + "\\data";

        private SQLiteCommand Command;

        /// <summary>
        /// Construction opens the connection straight away, so IO or SQLite errors surface from the
        /// constructor.
        /// </summary>
        public SQLiteHelper(int version)
        {
            ConnectDataBase();
        }

        private void ConnectDataBase()
        {
            SQLiteConnection connection = null;

            // The folder is created first so that CreateFile has a directory to put the file in.
            if (!Directory.Exists(SystemUtil.LocalDataPath))
            {
                Directory.CreateDirectory(SystemUtil.LocalDataPath);
            }

            // Is database created, if not create it
            if (!File.Exists(DBPath))
            {
                // CreateFile makes an empty database file; both branches then open the same
                // connection string.
                SQLiteConnection.CreateFile(DBPath);
                connection = new SQLiteConnection("Data Source = " + DBPath);
                connection.Open();
            }
            else
            {
                connection = new SQLiteConnection("Data Source = " + DBPath);
                connection.Open();
            }

            // One command object is reused for every statement but queries; the locks below
            // serialise its use across threads.
            Command = connection.CreateCommand();
        }

        /// <summary>
        /// Returns the affected-row count SQLite reports for the statement. Parameters bind in
        /// array order to ? placeholders, and a null array binds none.
        /// </summary>
        public int ExecuteNonQuery(string command, object[] parameters)
        {
            lock (Command)
            {
                BRIVERIADebug.WriteLine(TAG, "ExecuteNonQuery: " + command);

                int result = -1;

                // Clears parameters left from the previous statement so they do not bind to this
                // one.
                Command.Parameters.Clear();
                Command.CommandText = command;

                if (parameters != null)
                {
                    foreach (object item in parameters)
                    {
                        SQLiteParameter parameter = new SQLiteParameter(DbType.Object, item);
                        Command.Parameters.Add(parameter);
                    }
                }

                result = Command.ExecuteNonQuery();

                return result;
            }
        }

        /// <summary>
        /// The caller owns the returned reader and must close it. The query runs while the lock is
        /// held, but rows are read later, outside the lock.
        /// </summary>
        public SQLiteDataReader ExecuteQuery(string command, object[] parameters)
        {
            lock (Command)
            {
                BRIVERIADebug.WriteLine(TAG, "ExecuteQuery: " + command);

                SQLiteDataReader reader = null;

                // Each reader gets its own command, since the reader stays open on it after the
                // lock is released and the shared command serves the next statement.
                SQLiteCommand query = Command.Connection.CreateCommand();
                query.CommandText = command;

                if (parameters != null)
                {
                    foreach (object item in parameters)
                    {
                        SQLiteParameter parameter = new SQLiteParameter(DbType.Object, item);
                        query.Parameters.Add(parameter);
                    }
                }

                reader = query.ExecuteReader();

                return reader;
            }
        }
    }
}
