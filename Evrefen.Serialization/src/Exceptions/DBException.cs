/*
 * An exception that can carry a numeric Number beside its message; constructors without a number
 * leave it at 0. SQLSerializer throws it when a type has no mapped properties or a single-object
 * read returns several rows.
 */
using System;

namespace Evrefen.Serialization.Exceptions
{
    public class DBException : Exception
    {
        public int Number { get; set; }

        public DBException(string message, int number, Exception innerException)
            : base(message, innerException)
        {
            Number = number;
        }

        public DBException(string message)
            : base(message)
        {
            
        }


        public DBException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public DBException(string message, int number)
            : base(message)
        {
            Number = number;
        }
    }
}
