/*
 * Method marker with no data; one per method and not inherited by overrides.
 */
using System;


namespace Evrefen.Serialization.Attributes
{
    [AttributeUsage(AttributeTargets.Method,
        AllowMultiple = false,
        Inherited = false)]
    public class PreDeserializationAttribute : Attribute
    {
    }
}
