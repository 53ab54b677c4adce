namespace Evrefen.Common.PList
{
    /// <summary>
    /// A node of a property list: a container (dict, array) or a primitive value.
    /// </summary>
    public interface IPListElement
    {
    }
}
