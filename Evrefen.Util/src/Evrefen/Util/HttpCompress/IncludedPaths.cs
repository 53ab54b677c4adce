/*
 * Holds the configured IncludedPath elements as a configuration collection keyed by each element's
 * Path, and offers positional access and case-insensitive lookup by path.
 */
namespace Evrefen.Util.HttpCompress
{
    using System;
    using System.Configuration;
    using System.Linq;

    public class IncludedPaths : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new IncludedPath();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((IncludedPath)element).Path;
        }

        public IncludedPath this[int index]
        {
            get
            {
                return (IncludedPath)this.BaseGet(index);
            }

            // Any element already at the index is removed first, so the new value takes over that
            // slot instead of pushing later elements along.
            set
            {
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }

        public bool Contains(string path)
        {
            // Both sides are lowercased, so "Docs" matches "docs". A null path argument throws.
            return this.Cast<IncludedPath>().Any(ex => ex.Path.ToLower().Equals(path.ToLower()));
        }
    }
}
