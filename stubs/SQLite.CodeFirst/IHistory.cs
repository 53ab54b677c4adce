// Stand-in for SQLite.CodeFirst's IHistory (not served): the row that keeps the hash of the model the schema was made from.
using System;

namespace SQLite.CodeFirst
{
    public interface IHistory
    {
        int Id { get; set; }

        string Hash { get; set; }

        string Context { get; set; }

        DateTime CreateDate { get; set; }
    }
}
