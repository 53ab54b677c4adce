/*
 * Tests for the Evrefen.Serialization mapper. Song, Play and SongTag are mapped to tables through
 * Table and MappingField attributes that carry primary-key, identity and exclude-tag settings. The
 * analyzer tests compare the SQL text that SQLAnalyzer and SQLiteAnalyser generate from those
 * attributes and from Filter objects. The database tests run against a SQLite file opened with
 * Manager.ConfigureForSQLite. Each one creates its table with raw SQL, writes and reads through
 * manager.Serializer, and in finally clears the connection pools before deleting the files.
 */
using System;
using System.IO;
using Evrefen.Serialization;
using Evrefen.Serialization.Analyzer;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// TableName is the name that appears in generated SQL, as in "FROM Song".
        /// </summary>
        [Table(TableName = "Song")]
        public class Song
        {
            public Song()
            {
            }

            public Song(IDataAccess dataAccess)
            {
            }

            /// <summary>
            /// Because Id is both key and identity, the first Serialize of a new Song receives the
            /// database-assigned value. The insert test expects it to be 1.
            /// </summary>
            [MappingField(FieldName = "Id", IsPrimaryKey = true, IsIdentity = true)]
            public long Id { get; set; }

            [MappingField(FieldName = "Title")]
            public string Title { get; set; }

            /// <summary>
            /// When a query is built with the tag "NoRating", filters on this column are dropped;
            /// see the OR-group test.
            /// </summary>
            [MappingField(FieldName = "Rating", ExcludeTag = "NoRating")]
            public int Rating { get; set; }
        }

        [Table(TableName = "Play")]
        public class Play
        {
            public Play()
            {
            }

            public Play(IDataAccess dataAccess)
            {
            }

            [MappingField(FieldName = "Id", IsPrimaryKey = true, IsIdentity = true)]
            public long Id { get; set; }

            [MappingField(FieldName = "Started")]
            public DateTime Started { get; set; }

            /// <summary>
            /// Ended is nullable, and the date test compares it to the millisecond just like
            /// Started.
            /// </summary>
            [MappingField(FieldName = "Ended")]
            public DateTime? Ended { get; set; }
        }

        [Table(TableName = "SongTag")]
        public class SongTag
        {
            public SongTag()
            {
            }

            public SongTag(IDataAccess dataAccess)
            {
            }

            /// <summary>
            /// SongTag's key is made of two columns, neither of them an identity. The application
            /// supplies both values.
            /// </summary>
            [MappingField(FieldName = "SongId", IsPrimaryKey = true)]
            public long SongId { get; set; }

            [MappingField(FieldName = "TagId", IsPrimaryKey = true)]
            public long TagId { get; set; }
        }

        [Fact]
        public void SQLiteManager_InsertsUpdatesAndReadsObjects()
        {
            // A fresh GUID file name gives each run its own database file in the temp folder.
            var dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            try
            {
                using (var manager = Manager.ConfigureForSQLite(dbPath))
                {
                    // The table is created here by hand. With INTEGER PRIMARY KEY AUTOINCREMENT,
                    // SQLite assigns 1 to the first inserted song.
                    manager.ExecuteSQL("CREATE TABLE Song (Id INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT, Rating INTEGER)");

                    var song = new Song { Title = "First", Rating = 3 };
                    manager.Serializer.Serialize(song);
                    manager.Serializer.Serialize(new Song { Title = "Second", Rating = 1 });
                    // Serializing the same object again after a change must update its row, not
                    // add one. Rating 5 on read and a count of 2 (not 3) confirm this.
                    song.Rating = 5;
                    manager.Serializer.Serialize(song);

                    // The Filter names a column and a value. Deserialize returns the single
                    // matching object.
                    var read = manager.Serializer.Deserialize<Song>(new Filter("Title", "First"));
                    var all = manager.Serializer.DeserializeList<Song>();

                    Assert.Equal(1, song.Id);
                    Assert.Equal(5, read.Rating);
                    Assert.Equal(2, all.Count);
                }
            }
            finally
            {
                // Clearing the pools closes pooled connections that still hold the file open. The
                // wildcard also matches side files whose names start with the database file name,
                // such as a journal.
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dbPath) + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void SQLAnalyzer_ContainsFilterSearchesTheColumnForTheBoundPhrase()
        {
            // CreateSelect changes the Filter passed in: for Contains it wraps the value in double
            // quotes, and the test asserts that change. The SQL adds a null guard and binds
            // @Title, named after the column.
            var filter = new Filter("Title", "first song", FilterType.Contains);
            var sql = new SQLAnalyzer().CreateSelect(typeof(Song), null, new[] { filter });

            Assert.EndsWith("FROM Song WHERE Title IS NOT NULL AND CONTAINS(Title, @Title)", sql);
            Assert.Equal("\"first song\"", filter.FilterValue);
        }

        [Fact]
        public void SQLAnalyzer_NotFilterWithNullValueTestsIsNotNull()
        {
            // A Not filter with a null value must produce "IS NOT NULL" rather than a comparison
            // against a parameter.
            var sql = new SQLAnalyzer().CreateSelect(typeof(Song), null, new[] { new Filter("Title", typeof(string), null, FilterType.Not) });

            Assert.EndsWith("FROM Song WHERE Title IS NOT NULL", sql);
        }

        [Fact]
        public void SQLiteAnalyser_LeavesOutAnOrGroupWhoseFiltersAreAllExcluded()
        {
            // The two filters sit in separate OR groups. With the tag "NoRating" the Rating group
            // loses its only filter and must disappear entirely. Only the Title group remains,
            // still in parentheses and with no stray OR.
            var rating = new Filter("Rating", 3, FilterType.Equal, OperatorType.OR) { OperatorGroupName = "Rating" };
            var title = new Filter("Title", "First", FilterType.Equal, OperatorType.OR) { OperatorGroupName = "Title" };

            // This analyser takes the exclude tag as its second argument.
            var sql = new SQLiteAnalyser().CreateSelect(typeof(Song), "NoRating", null, new[] { rating, title });

            Assert.EndsWith("FROM Song WHERE (Title = @Title)", sql);
        }

        [Fact]
        public void SQLAnalyzer_InsertKeepsAKeySuppliedByTheApplication()
        {
            // Neither property is marked as an identity, so both key columns must appear in the
            // INSERT column list and the VALUES list.
            var properties = new[] { new Property { DBFieldName = "SongId", IsPrimaryKey = true }, new Property { DBFieldName = "TagId", IsPrimaryKey = true } };

            Assert.Equal("INSERT INTO SongTag ( SongId, TagId ) VALUES ( @SongId, @TagId)", new SQLAnalyzer().CreateInsert(typeof(SongTag), properties));
        }

        [Fact]
        public void SQLiteManager_DestroyRemovesOnlyTheRowWithTheWholeCompositeKey()
        {
            var dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            try
            {
                using (var manager = Manager.ConfigureForSQLite(dbPath))
                {
                    manager.ExecuteSQL("CREATE TABLE SongTag (SongId INTEGER, TagId INTEGER, PRIMARY KEY (SongId, TagId))");
                    // SerializationMode.Insert forces an insert. Both rows share SongId 1 and
                    // differ only in TagId.
                    manager.Serializer.Serialize(new SongTag { SongId = 1, TagId = 1 }, Evrefen.Serialization.Serializer.SerializationMode.Insert);
                    manager.Serializer.Serialize(new SongTag { SongId = 1, TagId = 2 }, Evrefen.Serialization.Serializer.SerializationMode.Insert);

                    // Deleting on SongId alone would remove both rows. Assert.Single and TagId 2
                    // show that the delete matched both key columns.
                    manager.Serializer.Destroy(new SongTag { SongId = 1, TagId = 1 });

                    var left = Assert.Single(manager.Serializer.DeserializeList<SongTag>());
                    Assert.Equal(2, left.TagId);
                }
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dbPath) + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void SQLiteManager_ReadsDatesWithTheirMilliseconds()
        {
            var dbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            try
            {
                using (var manager = Manager.ConfigureForSQLite(dbPath))
                {
                    manager.ExecuteSQL("CREATE TABLE Play (Id INTEGER PRIMARY KEY AUTOINCREMENT, Started DATETIME, Ended DATETIME)");

                    // The millisecond parts, 250 and 750, must survive being stored in DATETIME
                    // columns and read back.
                    var play = new Play { Started = new DateTime(2024, 5, 1, 10, 0, 0, 250), Ended = new DateTime(2024, 5, 1, 10, 3, 20, 750) };
                    manager.Serializer.Serialize(play);

                    // The filter uses the Id that the insert just wrote back into play.
                    var read = manager.Serializer.Deserialize<Play>(new Filter("Id", play.Id));

                    Assert.Equal(play.Started, read.Started);
                    Assert.Equal(play.Ended, read.Ended);
                }
            }
            finally
            {
                System.Data.SQLite.SQLiteConnection.ClearAllPools();
                foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dbPath) + "*"))
                {
                    File.Delete(file);
                }
            }
        }
    }
}
