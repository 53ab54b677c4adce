/*
 * Builds a SQLite style connection string from the base settings and SQLite-specific flags. Values
 * are inserted as they are, with no quoting, and booleans are written as True or False.
 */
using System;
using System.Text;

namespace Evrefen.Serialization.Connection
{
    public sealed class SQLiteConnectionParam : AbstractConnectionParam
    {
        public byte MaxPoolSize { get; set; }

        public bool IntegratedSecurity { get; set; }

        public bool FailIfMissing { get; set; }

        public byte Version { get; set; }

        public bool New { get; set; }

        public override string ConnectionString
        {
            get
            {
                var sb = new StringBuilder();

                sb.AppendFormat("Data Source={0}", DataSource);
                sb.AppendFormat(";Initial Catalog={0}", DatabaseName);
                sb.AppendFormat(";Integrated Security={0}",
                                                IntegratedSecurity ? bool.TrueString : bool.FalseString);
                // MaxPoolSize is a byte, so the pool limit can only range from 0 to 255.
                sb.AppendFormat(";Max Pool Size={0}", MaxPoolSize);
                sb.AppendFormat(";Pooling={0}", Pooling ? bool.TrueString : bool.FalseString);
                sb.AppendFormat(";FailIfMissing={0}", FailIfMissing ? bool.TrueString : bool.FalseString);
                sb.AppendFormat(";New={0}", New ? bool.TrueString : bool.FalseString);
                sb.AppendFormat(";Version={0}", Version);

                return sb.ToString();
            }
        }
        /// <summary>
        /// The single path fills both DataSource and DatabaseName, so the Data Source and Initial
        /// Catalog keys carry the same file. Pooling and integrated security start on, New starts
        /// off, pool size starts at 10 and Version at 3.
        /// </summary>
        public SQLiteConnectionParam(string fullDatabaseName)
        {
            SQLServerName = "localhost";
            DataSource = fullDatabaseName;
            DatabaseName = fullDatabaseName;
            MaxPoolSize = 10;
            IntegratedSecurity = true;
            Pooling = true;
            Version = 3;
            New = false;
        }
    }
}
