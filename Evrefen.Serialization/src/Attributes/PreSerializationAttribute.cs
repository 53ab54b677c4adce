/*
 * Method marker that SQLSerializer.Serialize passes to Invoker.InvokeMethod before reading
 * properties.
 */
using System;


namespace Evrefen.Serialization.Attributes
{
    [AttributeUsage(AttributeTargets.Method,
        AllowMultiple = false,
        Inherited = false)]
    public class PreSerializationAttribute : Attribute
    {
    }
}
