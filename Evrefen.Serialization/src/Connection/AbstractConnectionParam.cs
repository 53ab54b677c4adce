/*
 * Holds the shared settings of a database connection, and each subclass composes ConnectionString
 * from them. The finalizer calls the virtual Dispose, which clears names, password and port here.
 * A subclass that overrides Dispose replaces that reset unless it calls base.
 */
namespace Evrefen.Serialization.Connection
{
    /// <summary>
    /// abstract base class for connecting to databases
    /// </summary>
    public abstract class AbstractConnectionParam
    {
        public string SQLServerName { get; set; }

        public short SQLServerPort { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DatabaseName { get; set; }

        public string DataSource { get; set; }

        public bool Pooling { get; set; }

        public abstract string ConnectionString { get;  }

        public AbstractConnectionParam()
        {
            SQLServerPort = 0;
        }

        /// <summary>
        /// This runs on the finalizer thread, so any Dispose override also runs there.
        /// </summary>
        ~AbstractConnectionParam()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            DatabaseName = null;
            DataSource = null;
            Password = null;
            SQLServerName = null;
            SQLServerPort = 0;
            UserName = null;
        }
    }
}
