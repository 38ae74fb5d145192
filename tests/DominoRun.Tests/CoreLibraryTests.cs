/*
 * Tests the Taldaza ORM and its SQLite driver against throwaway database files. It covers
 * repository writes, expression queries, column type round trips, errors, raw command and reader
 * behaviour, and rollback when a write fails or is refused. OpenOrm reinitializes the process-wide
 * OrmHelperSingleton with a new file on every call. RecordDataProvider takes whatever Orm the
 * singleton holds when it is constructed, so each test must create its provider after OpenOrm.
 * CreateSchema builds the Records table from RecordMapping.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Taldaza;
using Taldaza.Data;
using Taldaza.Data.Mapping;
using Taldaza.Data.Repositories;
using Taldaza.Data.SQLite;
using Xunit;

namespace DominoRun.Tests
{
    public class Record
    {
        public long ID { get; set; }
        public int OrderID { get; set; }
        public int Kind { get; set; }
        public string Name { get; set; }
        public double Ratio { get; set; }
        public long Stamp { get; set; }
        public DateTime Created { get; set; }
        public bool IsUnlocked { get; set; }
        public int? Level { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// The unique constraint on OrderID is what makes the duplicate-OrderID writes in the rollback
    /// tests fail.
    /// </summary>
    public class RecordMapping : TableMapping<Record>
    {
        public RecordMapping()
        {
            Auto();
            Name("Records");
            SetPrimaryKey(i => i.ID, 0);
            Column(r => r.OrderID, c => c.Unique());
        }
    }

    public class RecordDataProvider : Repository<Record>
    {
        public RecordDataProvider() : base(OrmHelperSingleton.Instance.Orm)
        {
        }
    }

    public class CoreLibraryTests
    {
        // A fresh database file, set up the way the game's OrmModule does it, with the test mappings.
        private static IOrm OpenOrm()
        {
            // The N format gives 32 hex digits without hyphens, so each call gets its own file and
            // no test sees another test's rows.
            string path = Path.Combine(Path.GetTempPath(), "core-" + Guid.NewGuid().ToString("N") + ".sqlite");
            OrmHelperSingleton.Instance.Initialize("SQLite", typeof(SQLiteOrm).GetAssembly(), typeof(RecordMapping).GetAssembly(), "Data Source=" + path);
            return OrmHelperSingleton.Instance.Orm;
        }

        private static long Count(IOrm orm, string table)
        {
            // Convert.ToInt64 turns the boxed scalar into a long, whatever integer type it comes
            // back as.
            using (ISession session = orm.SessionManager.OpenSession())
                return Convert.ToInt64(session.ExecuteScalar("SELECT COUNT(*) FROM " + table));
        }

        [Fact]
        public void SqlScriptRunsInOneTransaction()
        {
            IOrm orm = OpenOrm();
            using (ISession session = orm.SessionManager.OpenSession())
            {
                // The script mixes CRLF line ends, a -- comment line and blank lines between
                // statements. The count taken from a separate session afterwards shows that both
                // inserts were kept.
                session.ExecuteSql("CREATE TABLE Worlds (ID INTEGER PRIMARY KEY, Name TEXT);\r\n-- worlds\r\n" +
                    "INSERT INTO Worlds (Name) VALUES ('One');\r\n\r\nINSERT INTO Worlds (Name) VALUES ('Two');\r\n");
            }
            Assert.Equal(2, Count(orm, "Worlds"));
        }

        [Fact]
        public void RepositoryAddsUpdatesLoadsQueriesAndDeletes()
        {
            OpenOrm().SchemaTool.CreateSchema();
            var provider = new RecordDataProvider();
            var a = new Record { OrderID = 1, Kind = 3, Name = "a" };
            var b = new Record { OrderID = 2, Kind = 2, Name = "b" };
            var c = new Record { OrderID = 3, Kind = 3, Name = "c" };
            var d = new Record { OrderID = 4, Kind = 1, Name = "d" };
            // AddOrUpdateRange returns how many records it wrote and fills in each new ID.
            Assert.Equal(4, provider.AddOrUpdateRange(new[] { a, b, c, d }));
            Assert.NotEqual(0, a.ID);

            c.Name = "c2";
            Assert.True(provider.AddOrUpdate(c));
            Assert.Equal("c2", provider.Get(r => r.ID == c.ID).Name);

            // A widened member (int against long) and a && (b || c).
            long minOrder = a.OrderID;
            // The filter is OrderID > 1 with Kind 1 or 3. It keeps c (OrderID 3, Kind 3) and d
            // (OrderID 4, Kind 1) and drops b (Kind 2). With false the order by OrderID is
            // descending, giving d before c.
            var found = provider.GetAll(r => r.OrderID > minOrder && (r.Kind == 1 || r.Kind == 3), r => r.OrderID, false);
            Assert.Equal(new[] { d.ID, c.ID }, found.Select(r => r.ID));

            Assert.True(provider.Delete(b));
            // A successful Delete sets the record's ID back to 0.
            Assert.Equal(0, b.ID);
            Assert.Equal(new[] { "a", "c2", "d" }, provider.GetAll(r => r.OrderID, true).Select(r => r.Name));
        }

        [Fact]
        public void ColumnsRoundTripNullTextRealAnd64BitIntegers()
        {
            OpenOrm().SchemaTool.CreateSchema();
            var provider = new RecordDataProvider();
            var created = new DateTime(2015, 6, 1, 12, 30, 0);
            // 5000000000123 is beyond the 32-bit range and 0.1 has no exact binary form. Name is
            // left null to check it is not read back as an empty string.
            var record = new Record { OrderID = 1, Name = null, Ratio = 0.1, Stamp = 5000000000123L, Created = created, IsUnlocked = true };
            provider.AddOrUpdate(record);
            var text = new Record { OrderID = 2, Name = "Grüße, it's ✓" };
            provider.AddOrUpdate(text);

            var loaded = provider.Get(r => r.ID == record.ID);
            Assert.Null(loaded.Name);
            Assert.Equal(0.1, loaded.Ratio);
            Assert.Equal(5000000000123L, loaded.Stamp);
            Assert.Equal(created, loaded.Created);
            Assert.True(loaded.IsUnlocked);
            Assert.Equal("Grüße, it's ✓", provider.Get(r => r.ID == text.ID).Name);
        }

        [Fact]
        public void BadSqlRaisesSQLiteException()
        {
            using (ISession session = OpenOrm().SessionManager.OpenSession())
            {
                // A syntax error and a missing table both surface as SQLiteException, from the
                // non-query path and the scalar path alike.
                Assert.Throws<SQLiteException>(() => session.ExecuteNonQuery("SELEC 1"));
                Assert.Throws<SQLiteException>(() => session.ExecuteScalar("SELECT * FROM Missing"));
            }
        }

        [Fact]
        public void CommandRunsAgainAndItsReaderReadsEachRowOnceAtFullValue()
        {
            string path = Path.Combine(Path.GetTempPath(), "driver-" + Guid.NewGuid().ToString("N") + ".sqlite");
            var connection = new SQLiteConnection("Data Source=" + path + ".old");
            // The connection string is replaced before Open, so the file is created at the new
            // path and the .old one never appears, as checked below.
            connection.ConnectionString = "Data Source=" + path;
            connection.Open();
            var command = new SQLiteCommand("CREATE TABLE T (V INTEGER, B BLOB, D TEXT)", connection);
            command.ExecuteNonQuery();
            command.CommandText = "INSERT INTO T VALUES (5000000000, x'0102030405', '1.5')";
            Assert.Equal(1, command.ExecuteNonQuery());
            // Running the same command again inserts a second identical row, so T ends with two
            // rows.
            Assert.Equal(1, command.ExecuteNonQuery());
            Assert.True(File.Exists(path) && !File.Exists(path + ".old"));

            // The result has columns V, B, D and a second V holding 0.1. Looked up by name, the
            // first V is found; by index 3, the second.
            command.CommandText = "SELECT *, 0.1 AS V FROM T";
            var reader = (SQLiteDataReader)command.ExecuteReader();
            Assert.Throws<IndexOutOfRangeException>(() => reader.GetOrdinal("D"));
            Assert.True(reader.Read());
            Assert.Equal(5000000000L, reader["V"]);
            Assert.Equal(0.1, reader[3]);
            var chunk = new byte[2];
            // The blob has 5 bytes, and reading from offset 4 leaves only one. So 1 is returned,
            // chunk[0] becomes 5 and chunk[1] keeps its 0.
            Assert.Equal(1, reader.GetBytes(1, 4, chunk, 0, 2));
            Assert.Equal(new byte[] { 5, 0 }, chunk);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as decimal separator, so reading the text '1.5' as 1.5m shows the
            // conversion does not depend on the current culture. The finally block restores the
            // culture because later code on this thread shares it.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal(1.5m, reader.GetDecimal(2)); }
            finally { CultureInfo.CurrentCulture = culture; }
            // The reader keeps working after its command is disposed and returns the second row.
            // After that there are no more rows and no further result set.
            command.Dispose();
            Assert.True(reader.Read());
            Assert.Equal(5000000000L, reader["V"]);
            Assert.False(reader.Read());
            Assert.False(reader.NextResult());
            reader.Close();
            connection.Close();
        }

        [Fact]
        public void ACommitRefusedWhileAnotherSessionReadsIsRolledBackAndTheSessionGoesOn()
        {
            IOrm orm = OpenOrm();
            orm.SchemaTool.CreateSchema();
            using (ISession session = orm.SessionManager.OpenSession())
            {
                Assert.True(session.AddOrUpdate(new Record { OrderID = 5 }));

                using (ISession other = orm.SessionManager.OpenSession())
                using (IDataReader reading = other.ExecuteReader("SELECT * FROM Records"))
                {
                    // While the other session's reader is open mid-result, commits from other
                    // sessions are refused. The range and the delete report 0, and the third
                    // session's write fails.
                    reading.Read();
                    Assert.Equal(0, session.AddRange(new[] { new Record { OrderID = 7 } }));
                    Assert.Equal(0, session.DeleteAll<Record>());
                    using (ISession third = orm.SessionManager.OpenSession())
                        Assert.False(third.AddOrUpdate(new Record { OrderID = 8 }));
                }
                // Once the reader is closed, the first session can write again. The final count of
                // 2 is OrderID 5 and 6, so nothing refused was kept and DeleteAll removed nothing.
                Assert.True(session.AddOrUpdate(new Record { OrderID = 6 }));
            }
            Assert.Equal(2, Count(orm, "Records"));
        }

        [Fact]
        public void ARangeWithAFailingStatementIsRolledBackAndCountsNothing()
        {
            IOrm orm = OpenOrm();
            orm.SchemaTool.CreateSchema();
            var provider = new RecordDataProvider();
            // The second insert breaks the unique OrderID.
            Assert.Equal(0, provider.AddOrUpdateRange(new[] { new Record { OrderID = 1 }, new Record { OrderID = 1 } }));
            using (ISession session = orm.SessionManager.OpenSession())
                Assert.Equal(0, session.AddRange(new[] { new Record { OrderID = 1 }, new Record { OrderID = 1 } }));
            Assert.Equal(0, Count(orm, "Records"));

            var a = new Record { OrderID = 1 };
            var b = new Record { OrderID = 2 };
            provider.AddOrUpdateRange(new[] { a, b });
            a.OrderID = b.OrderID = 3;
            using (ISession session = orm.SessionManager.OpenSession())
            {
                // A single insert that fails is rolled back, and the session goes on.
                Assert.False(session.AddOrUpdate(new Record { OrderID = 1 }));
                Assert.True(session.AddOrUpdate(new Record { OrderID = 9 }));
                // Setting both records to 3 collides on the second update, so the first update is
                // undone as well and a keeps OrderID 1 in the table.
                Assert.Equal(0, session.UpdateRange(new[] { a, b }));
                // A trigger refuses to delete b, as a foreign key would.
                session.ExecuteSql("CREATE TRIGGER Keep BEFORE DELETE ON Records WHEN old.OrderID = 2 BEGIN SELECT RAISE(ABORT, 'kept'); END;");
                // The trigger tests the stored OrderID, which is still 2 for b. b's delete aborts,
                // and a's delete is rolled back with it.
                Assert.Equal(0, session.DeleteRange(new[] { a, b }));
            }
            Assert.Equal(new[] { 1, 2, 9 }, provider.GetAll(r => r.OrderID, true).Select(r => r.OrderID));
        }

        [Fact]
        public void QueriesMatchNullAndDatesAndFailLoudly()
        {
            IOrm orm = OpenOrm();
            var provider = new RecordDataProvider();
            // No table yet: the failed query is an error, not an empty list.
            Assert.Throws<SQLiteException>(() => provider.GetAll(r => r.Kind == 1));

            orm.SchemaTool.CreateSchema();
            var old = new Record { OrderID = 1, Name = "", Created = new DateTime(2015, 1, 1) };
            var recent = new Record { OrderID = 2, Name = null, Created = new DateTime(2016, 1, 1), Level = 4 };
            provider.AddOrUpdateRange(new[] { old, recent });
            var since = new DateTime(2015, 6, 1);
            Assert.Equal(new[] { recent.ID }, provider.GetAll(r => r.Created > since).Select(r => r.ID));
            // The empty string in old does not count as null: == null finds only recent, and !=
            // null finds only old.
            Assert.Equal(new[] { recent.ID }, provider.GetAll(r => r.Name == null).Select(r => r.ID));
            Assert.Equal(new[] { old.ID }, provider.GetAll(r => r.Name != null).Select(r => r.ID));
            Assert.Null(provider.Get(r => r.ID == old.ID).Level);

            // Byte arrays are written as the insert writes them.
            var blob = new Record { OrderID = 3, Data = new byte[] { 65 } };
            provider.AddOrUpdate(blob);
            blob.Data = new byte[] { 66 };
            // The second call updates the existing row, so the scalar read afterwards reflects the
            // updated array rather than the inserted one.
            Assert.True(provider.AddOrUpdate(blob));
            using (ISession session = orm.SessionManager.OpenSession())
                Assert.Equal("B", session.ExecuteScalar("SELECT Data FROM Records WHERE ID=" + blob.ID));
        }
    }
}
