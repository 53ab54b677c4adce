/*
 * Method marker that SQLSerializer.Serialize passes to Invoker.InvokeMethod after the store call.
 */
using System;


namespace Evrefen.Serialization.Attributes
{
    [AttributeUsage(AttributeTargets.Method,
        AllowMultiple = false,
        Inherited = false)]
    public class PostSerializationAttribute : Attribute
    {
    }
}
