namespace Evrefen.Util
{
    using System;

    /// <summary>
    /// Marks an enum value whose display text comes from the resources; with UseResourceSubFolder
    /// the text is looked up in the resources of the enum's sub folder.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDescriptionAttribute : Attribute
    {
        public bool UseResourceSubFolder { get; set; }
    }
}
