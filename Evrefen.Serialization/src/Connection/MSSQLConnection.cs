using System;
using System.Data;
using System.Data.SqlClient;

namespace Evrefen.Serialization.Connection
{
    public class MSSQLConnection
    {
        /// <summary>
        /// Tests the text that the builder produces, through the string overload.
        /// </summary>
        public static bool Test(SqlConnectionStringBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException("conParam cannot be null");

            return Test(builder.ConnectionString);
        }

        /// <summary>
        /// Returns true only when the connection opens; a failure to open throws and does not
        /// return false.
        /// </summary>
        public static bool Test(string connectionString)
        {
            var result = false;
            // Have to set up a new connection with the connection string
            // reference passed in
            if (connectionString == null)
                throw new ArgumentNullException("connectionString cannot be null");

            // Using block Ensures that connection will be 
            // returned back
            using (var conn = new SqlConnection(connectionString))
            {
                // open connection to the server
                if (conn != null)
                {
                    // A new SqlConnection starts closed, so Open always runs here.
                    if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken)
                    {
                        conn.Open();
                    }

                    result = true;
                }
            }

            return result;
        }
    }
}
