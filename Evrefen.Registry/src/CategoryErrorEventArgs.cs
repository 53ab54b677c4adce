using System;
using Evrefen.Registry.Data;

namespace Evrefen.Registry
{
    /// <summary>A category has been scanned: how many faulty entries it holds.</summary>
    public class CategoryErrorEventArgs : CategoryEventArgs
    {
        public CategoryErrorEventArgs(Category category, int errorCount)
            : base(category)
        {
            ErrorCount = errorCount;
        }

        public int ErrorCount { get; private set; }
    }
}
