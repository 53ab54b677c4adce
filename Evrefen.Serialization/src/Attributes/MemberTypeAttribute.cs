/*
 * Marks a class with one Type in Member; classes only, once, not inherited.
 */
using System;


namespace Evrefen.Serialization.Attributes
{
    [AttributeUsage(AttributeTargets.Class,
        AllowMultiple = false,
        Inherited = false)]
    public class MemberTypeAttribute:Attribute
    {
        public Type Member { get; set; }
    }
}
