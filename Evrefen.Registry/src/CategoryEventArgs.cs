using System;
using Evrefen.Registry.Data;

namespace Evrefen.Registry
{
    /// <summary>Names a scan category (the one being scanned or selected).</summary>
    public class CategoryEventArgs : EventArgs
    {
        public CategoryEventArgs(Category category)
        {
            Category = category;
        }

        public Category Category { get; private set; }
    }
}
