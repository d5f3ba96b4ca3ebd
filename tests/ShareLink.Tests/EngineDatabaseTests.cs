/*
 * Exercises the SQLite-backed history and trust-list tables through the SQLiteHelper each one is
 * given by Init. Each test calls Init and then Clear, so it starts from an empty table whatever
 * earlier tests left behind. The history test checks newest-first order and paging. The trust-list
 * test checks that QueryTrusted returns only trusted rows, and checks lookup by either id, update
 * and delete. The last test checks that a reader left open keeps returning its rows while other
 * statements run through the same helper.
 */
using System.Data.SQLite;
using System.Linq;
using ShareLink.Database;
using ShareLink.History;
using ShareLink.Transfer;
using ShareLink.TrustList;
using Xunit;

namespace ShareLink.Tests
{
    [Collection("Engine")]
    public class EngineDatabaseTests
    {
        [Fact]
        public void HistoryKeepsRowsNewestFirstByPageAndClears()
        {
            HistorySQLiteTable.Init(new SQLiteHelper(1));
            HistorySQLiteTable.Clear();

            // UpdateTimes 100, 300 and 200 are inserted out of order, so the result order shows
            // sorting by time rather than by insertion.
            HistorySQLiteTable.Insert(new HistorySQLiteItem("a.txt", FileType.File, "/tmp/a.txt", 10, StatusType.Sucess, ModeType.Send, "Peer", 100));
            HistorySQLiteTable.Insert(new HistorySQLiteItem("dir", FileType.Directory, "/tmp/dir", 20, StatusType.Cancelled, ModeType.Receive, "Peer", 300));
            HistorySQLiteTable.Insert(new HistorySQLiteItem("b.txt", FileType.File, "/tmp/b.txt", 30, StatusType.Sucess, ModeType.Receive, "Other", 200));

            // Taking the arguments as page size then offset, the first page of 2 is dir (300) then
            // b.txt (200).
            var first = HistorySQLiteTable.Query(2, 0);
            Assert.Equal(new[] { "dir", "b.txt" }, first.Select(i => i.FileName));
            // Enum columns come back as bytes, so the expected values are cast to byte.
            Assert.Equal((byte)FileType.Directory, first[0].FileType);
            Assert.Equal((byte)StatusType.Cancelled, first[0].Status);
            Assert.Equal((byte)ModeType.Receive, first[0].Mode);
            Assert.Equal(20, first[0].FileSize);
            Assert.Equal("Peer", first[0].RemoteName);
            Assert.Equal(300, first[0].UpdateTime);

            // Offset 2 leaves only a.txt, the oldest row (100).
            var second = HistorySQLiteTable.Query(2, 2);
            Assert.Equal(new[] { "a.txt" }, second.Select(i => i.FileName));

            HistorySQLiteTable.Clear();
            Assert.Empty(HistorySQLiteTable.Query(20, 0));
        }

        [Fact]
        public void TrustListListsOnlyTrustedAndUpdatesAndDeletes()
        {
            TrustListSQLiteTable.Init(new SQLiteHelper(1));
            TrustListSQLiteTable.Clear();

            TrustListSQLiteItem trusted = new TrustListSQLiteItem("Trusted PC", "uid-1", "sid-1");
            trusted.SetTrustState(TrustState.Already_Trust);
            TrustListSQLiteTable.Insert(trusted);
            TrustListSQLiteItem refused = new TrustListSQLiteItem("Refused PC", "uid-2", "sid-2");
            refused.SetTrustState(TrustState.Never);
            TrustListSQLiteTable.Insert(refused);
            // A new item is unknown and not trusted
            Assert.False(new TrustListSQLiteItem("New", "uid-3", "sid-3").Trusted);

            // Two rows were inserted, but the one set to Never is left out of the trusted list.
            var list = TrustListSQLiteTable.QueryTrusted(10, 0);
            Assert.Single(list);
            Assert.Equal("uid-1", list[0].UUID);
            Assert.True(list[0].Trusted);

            // A peer is found by either key; a platform peer has no UUID
            TrustListSQLiteItem found = TrustListSQLiteTable.GetFromTrustList(new TrustListSQLiteItem("x", null, "sid-2"));
            Assert.Equal("Refused PC", found.DeviceName);
            Assert.Equal((byte)TrustState.Never, found.TrustState);
            // Neither id is stored, so the lookup gives null rather than an empty item.
            Assert.Null(TrustListSQLiteTable.GetFromTrustList(new TrustListSQLiteItem("x", "uid-9", "sid-9")));

            TrustListSQLiteItem renamed = new TrustListSQLiteItem("Renamed PC", "uid-1", "sid-1");
            renamed.SetTrustState(TrustState.Already_Trust);
            // Same ids with a new name: the stored row is matched by its ids and its name is
            // replaced, as the UUID-only lookup below shows.
            TrustListSQLiteTable.Update(renamed);
            found = TrustListSQLiteTable.GetFromTrustList(new TrustListSQLiteItem("x", "uid-1", null));
            Assert.Equal("Renamed PC", found.DeviceName);
            Assert.True(found.Trusted);

            // A changed trust state is stored
            found.SetTrustState(TrustState.Never);
            // Setting Never and updating leaves no trusted row at all.
            TrustListSQLiteTable.Update(found);
            Assert.Empty(TrustListSQLiteTable.QueryTrusted(10, 0));
            Assert.Equal((byte)TrustState.Never, TrustListSQLiteTable.GetFromTrustList(found).TrustState);

            TrustListSQLiteTable.Delete(found);
            Assert.Null(TrustListSQLiteTable.GetFromTrustList(found));
            Assert.Empty(TrustListSQLiteTable.QueryTrusted(10, 0));
        }

        [Fact]
        public void ReaderHeldOpenWhileOtherStatementsRunKeepsItsRows()
        {
            // The helper is kept so the test can run raw SQL through the same helper the table
            // uses.
            SQLiteHelper helper = new SQLiteHelper(1);
            TrustListSQLiteTable.Init(helper);
            TrustListSQLiteTable.Clear();
            TrustListSQLiteTable.Insert(new TrustListSQLiteItem("First PC", "uid-1", "sid-1"));
            TrustListSQLiteTable.Insert(new TrustListSQLiteItem("Second PC", "uid-2", "sid-2"));

            // A reader one thread still holds while another runs a query and an insert
            SQLiteDataReader reader = helper.ExecuteQuery("SELECT DeviceName FROM TrustList WHERE UUID IN (?, ?);", new object[] { "uid-1", "uid-2" });
            Assert.True(reader.Read());
            Assert.Equal("First PC", reader["DeviceName"]);
            // While the reader is still open, a table query and an insert run through the helper.
            // uid-3 is outside the IN list, so the reader must still end after exactly two rows.
            Assert.Equal("Second PC", TrustListSQLiteTable.GetFromTrustList(new TrustListSQLiteItem("x", "uid-2", null)).DeviceName);
            TrustListSQLiteTable.Insert(new TrustListSQLiteItem("Third PC", "uid-3", "sid-3"));
            Assert.True(reader.Read());
            Assert.Equal("Second PC", reader["DeviceName"]);
            Assert.False(reader.Read());
            reader.Close();
        }
    }
}
