// ReSharper disable CheckNamespace
namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Extension attribute is not found by default in .net 3.5
    /// </summary>
    #pragma warning disable
    public sealed class ExtensionAttribute : Attribute { }
}
