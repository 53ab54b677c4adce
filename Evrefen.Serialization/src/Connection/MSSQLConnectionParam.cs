/*
 * Builds a SQL Server style connection string from the base settings plus packet size and the
 * persist-security flag. Each text value goes through QuoteValue so separators inside it cannot
 * split the string into extra keys.
 */
using System;
using System.Text;

namespace Evrefen.Serialization.Connection
{
    public sealed class MSSQLConnectionParam : AbstractConnectionParam, IDisposable
    {
        public int PacketSize { get; set; }

        public bool PersistSecurityInfo { get; set; }

        public override string ConnectionString
        {
            get
            {
                var sb = new StringBuilder();

                // The workstation id key is filled from SQLServerName, while the server itself
                // comes from DataSource.
                sb.AppendFormat("workstation id={0}", QuoteValue(SQLServerName));
                sb.AppendFormat(";packet size={0}", PacketSize);
                sb.AppendFormat(";user id={0}", QuoteValue(UserName));
                sb.AppendFormat(";data source={0}", QuoteValue(DataSource));
                sb.AppendFormat(";persist security info={0}", PersistSecurityInfo);
                sb.AppendFormat(";initial catalog={0}", QuoteValue(DatabaseName));
                sb.AppendFormat(";password={0}", QuoteValue(Password));
                sb.AppendFormat(";pooling={0}", Pooling ? bool.TrueString : bool.FalseString);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the text bare unless it contains ;, ', " or = or has leading or trailing
        /// whitespace. In those cases it wraps the text in double quotes and doubles any inner
        /// quotes, so a;b becomes "a;b". A null value becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private static string QuoteValue(object value)
        {
            var text = Convert.ToString(value);
            if (text.IndexOfAny(new[] { ';', '\'', '"', '=' }) < 0 && text.Trim() == text)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        public MSSQLConnectionParam()
        {
            PacketSize = 4096;
            PersistSecurityInfo = true;
            Pooling = true;
        }

        /// <summary>
        /// Only restores packet size and the security flag to their constructor defaults;
        /// base.Dispose is not called here.
        /// </summary>
        public override void Dispose()
        {
            PacketSize = 4096;
            PersistSecurityInfo = true;
        }
    }
}
