using System;

namespace Evrefen.MediaToolkit
{
    /// <summary>
    /// Marks a type that is only created through the IoC container, so code analysis does not
    /// report it as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
