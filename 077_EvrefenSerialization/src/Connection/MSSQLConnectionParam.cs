using System;
using System.Text;

namespace Evrefen.Serialization.Connection
{
    /// <summary>
    /// Builds a SQL Server connection string from the base settings.
    /// </summary>
    public sealed class MSSQLConnectionParam : AbstractConnectionParam, IDisposable
    {
        public int PacketSize { get; set; }

        public bool PersistSecurityInfo { get; set; }

        public override string ConnectionString
        {
            get
            {
                var sb = new StringBuilder();

                // The workstation id takes the server name, and the data source names the server
                // to connect to.
                sb.AppendFormat("workstation id={0}", SQLServerName);
                sb.AppendFormat(";packet size={0}", PacketSize);
                sb.AppendFormat(";user id={0}", UserName);
                sb.AppendFormat(";data source={0}", DataSource);
                sb.AppendFormat(";persist security info={0}", PersistSecurityInfo);
                sb.AppendFormat(";initial catalog={0}", DatabaseName);
                sb.AppendFormat(";password={0}", Password);
                sb.AppendFormat(";pooling={0}", Pooling ? bool.TrueString : bool.FalseString);

                return sb.ToString();
            }
        }

        public MSSQLConnectionParam()
        {
            PacketSize = 4096;
            PersistSecurityInfo = true;
            Pooling = true;
        }

        /// <summary>
        /// Resets only the SQL Server specific settings to their defaults and does not call the
        /// base Dispose, so the base settings and the password are kept.
        /// </summary>
        public override void Dispose()
        {
            PacketSize = 4096;
            PersistSecurityInfo = true;
        }
    }
}
