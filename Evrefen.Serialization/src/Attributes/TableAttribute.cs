/*
 * Class-level setting holding a table name and an IncludeBaseTypes flag; once per class, not
 * inherited.
 */
using System;

namespace Evrefen.Serialization.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class TableAttribute : Attribute
    {
        public string TableName { get; set; }
        public bool IncludeBaseTypes { get; set; }
    }
}
