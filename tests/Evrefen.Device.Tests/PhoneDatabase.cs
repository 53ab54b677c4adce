using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Evrefen.Serialization.Attributes;

namespace Evrefen.Device.Tests
{
    /// <summary>
    /// Makes a database in the phone folder with the tables and columns the library's rows map
    /// (their Table and MappingField attributes), and fills rows.
    /// </summary>
    internal sealed class PhoneDatabase : IDisposable
    {
        private readonly SQLiteConnection _connection;

        /// <summary>
        /// root is the phone folder on disk; pathOnDevice is the path on the phone.
        /// </summary>
        public PhoneDatabase(string root, string pathOnDevice, params string[] rowTypes)
        {
            // The leading '/' is trimmed because Path.Combine would otherwise treat the path as
            // rooted and drop root.
            var file = Path.Combine(root, pathOnDevice.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            _connection = new SQLiteConnection("Data Source=" + file);
            _connection.Open();
            foreach (var rowType in rowTypes)
            {
                // Row type names are resolved under Evrefen.IDeviceLib.Data; throwOnError makes an
                // unknown name fail at once.
                var type = typeof(Evrefen.IDeviceLib.Device).Assembly.GetType("Evrefen.IDeviceLib.Data." + rowType, true);
                var table = type.GetCustomAttribute<TableAttribute>().TableName;
                // Non-public properties count too. A column without FieldName takes the property
                // name. An identity becomes INTEGER PRIMARY KEY, and value types default to 0 so
                // columns left out of an insert read as 0, not NULL.
                var columns = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Select(p => new { p, m = p.GetCustomAttribute<MappingFieldAttribute>() }).Where(x => x.m != null)
                    .Select(x => (x.m.FieldName ?? x.p.Name) + (x.m.IsIdentity ? " INTEGER PRIMARY KEY" : x.p.PropertyType.IsValueType ? " DEFAULT 0" : ""));
                // When two row types name the same table, only the first one's columns are
                // created. Distinct drops only identical definitions.
                Execute("CREATE TABLE IF NOT EXISTS " + table + " (" + string.Join(", ", columns.Distinct()) + ")");
            }
        }

        /// <summary>
        /// Inserts a row: Insert("chat", "ROWID", 1, "chat_identifier", "+49123").
        /// </summary>
        public void Insert(string table, params object[] columnsAndValues)
        {
            using (var command = _connection.CreateCommand())
            {
                // Arguments alternate name and value; an odd trailing name is ignored. Names go
                // into the SQL as they are, values only as parameters.
                var names = Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => (string)columnsAndValues[2 * i]).ToArray();
                command.CommandText = "INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.Select(n => "@" + n)) + ")";
                for (int i = 0; i < names.Length; i++)
                    command.Parameters.AddWithValue("@" + names[i], columnsAndValues[2 * i + 1]);
                command.ExecuteNonQuery();
            }
        }

        public void Execute(string sql)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Callers dispose before the app opens the file, so every row is written by then.
        /// </summary>
        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
