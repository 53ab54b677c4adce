/*
 * Option is a name/value pair of strings. OptionCollection is a CollectionBase list of them in
 * which names match case-insensitively. Add keeps at most one entry per name, and the string
 * indexer returns the value of the first match.
 */
using System.Collections;
using System.Linq;

namespace Evrefen.Lic.Data
{
    internal sealed class Option
    {
        internal string Name { get; set; }
        internal string Value { get; set; }
    }


    public sealed class OptionCollection : CollectionBase
    {
        #region Destructor
        ~OptionCollection()
        {
            System.GC.Collect();
        }

        #endregion

        #region Indexer

        internal Option this[int index]
        {
            get => (Option)List[index];
            set => List[index] = value;
        }

        /// <summary>
        /// Returns the value of the first option whose name matches case-insensitively, or null
        /// when none matches.
        /// </summary>
        internal string this[string name]
        {
            get
            {
                var res =
                    from Option opt in this
                    where string.Equals(opt.Name, name, System.StringComparison.InvariantCultureIgnoreCase)
                    select opt.Value;
                foreach (var opt in System.Linq.Enumerable.Cast<string>(res))
                {
                    return opt;
                }
                return null;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Collects every case-insensitive match before removing them, so the enumeration is not
        /// changed while it runs. The new option is then appended and its index returned. Example:
        /// with "RegisterCode" present, adding "registercode" leaves one entry, now at the end.
        /// </summary>
        internal int Add(Option value)
        {
            var list = new ArrayList();
            foreach (Option tmp in this)
            {
                if (string.Equals(tmp.Name, value.Name, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    list.Add(tmp);
                }
            }
            var enumerator1 = list.GetEnumerator();
            while (enumerator1.MoveNext())
            {
                var opt = (Option)enumerator1.Current;
                List.Remove(opt);
            }
            return List.Add(value);
        }

        internal void Insert(int index, Option value)
        {
            // Only positions 0 through Count-1 are accepted, so nothing can be inserted into an
            // empty collection or at its end.
            if (index < 0 | index > Count - 1)
            {
                return;
            }
            if (value == null)
            {
                return;
            }
            List.Insert(index, value);
        }


        internal void Remove(Option value)
        {
            if (value == null)
            {
                return;
            }
            // Removal is by reference, because Option does not override Equals.
            if (!Contains(value))
            {
                return;
            }
            List.Remove(value);
        }

        internal void Remove(string name)
        {
            if (name == null)
            {
                return;
            }

            // Removes only the first matching option. Returning at once keeps the enumeration from
            // continuing over the changed list.
            foreach (Option opt in this)
            {
                if (string.Equals(opt.Name, name, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    Remove(opt);
                    return;
                }
            }
        }

        internal bool Contains(Option value)
        {
            if (value == null)
            {
                return false;
            }
            return List.Contains(value);
        }
        #endregion


        #region Protected Methods

        protected override void OnInsert(int index, object value)
        {
        }

        protected override void OnRemove(int index, object value)
        {
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Rejects every object whose exact type is not Option before it enters the list. The int
        /// indexer's setter passes this check but does not remove other entries with the same name.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (value.GetType() != typeof(Option))
                throw new System.ArgumentException(@"Der Wert entspricht nicht dem erwarteten Typ Option.", nameof(value));
        }
        #endregion

    }
}
