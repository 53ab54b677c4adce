/*
 * Keeps named Option items in a list where names are compared without regard to case, and defines
 * a small key record with four bytes and an operator character. Adding an option removes any
 * earlier one with the same name, so in a list filled only through Add, a lookup by name finds at
 * most one match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evrefen.Lima.Data
{
    public class OptionCollection
        : System.Collections.CollectionBase
    {
        ~OptionCollection()
        {
            System.GC.Collect();
        }

        /// <summary>
        /// Returns null for a null slot. An index outside 0 to Count-1 still throws from the
        /// underlying list.
        /// </summary>
        internal Option this[Int32 index]
        {
            get
            {
                if (!(List[index] == null))
                    return (Option) (List[index]);
                else
                    return null;
            }
            set { List[index] = value; }
        }

        internal String this[String name]
        {
            get
            {
                // Returns the Value of the first option whose name matches regardless of case, or
                // null when none matches.
                Option param = this.Cast<Option>().Where(opt => String.Equals(opt.Name, name, StringComparison.InvariantCultureIgnoreCase)).Select(opt => opt).FirstOrDefault();
                return (param == null) ? (null) : (param.Value);
            }
        }

        internal Int32 Add(Option value)
        {
            foreach (Option option in this)
            {
                if (String.Equals(option.Name, value.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The removal happens inside the loop, and break stops the loop at once,
                    // because continuing to enumerate a changed list throws.
                    Remove(option);
                    break;
                }
            }
            return (List.Add(value));
        }

        internal void Insert(Int32 index, Option value)
        {
            // Only an index from 0 to Count-1 is accepted, so nothing can be inserted into an
            // empty collection or at the end. A null value is ignored, and names are not checked
            // for duplicates here.
            if ((index < 0) || (index > (Count - 1)) || (value == null))
                return;
            List.Insert(index, value);
        }

        internal void Remove(Option value)
        {
            if ((value == null) || (!(Contains(value))))
                return;
            List.Remove(value);
        }

        internal void Remove(String name)
        {
            if (name == null)
                return;
            foreach (Option option in this)
            {
                if (String.Equals(option.Name, name, StringComparison.InvariantCultureIgnoreCase))
                {
                    Remove(option);
                    break;
                }
            }
        }

        internal Boolean Contains(Option value)
        {
            if (value == null)
                return false;
            return (List.Contains(value));
        }

        protected override void OnInsert(Int32 index, Object value)
        {
        }

        protected override void OnRemove(Int32 index, Object value)
        {
        }

        protected override void OnSet(Int32 index, Object oldValue, Object newValue)
        {
        }

        protected override void OnValidate(Object value)
        {
            // The exact-type test rejects anything that is not an Option, including subclasses of
            // Option.
            if (value.GetType() != typeof(Option))
            {
                throw new ArgumentException("Der Wert entspricht nicht dem erwarteten Typ Option.", "value");
            }
        }
    }

    internal class UniCodeKey
    {
        public UniCodeKey()
        {
            Operator = (Char)(0);
        }

        internal Byte Field1 { get; set; }

        internal Byte Field2 { get; set; }

        internal Byte Field3 { get; set; }

        internal Byte Field4 { get; set; }

        internal Char Operator { get; set; }
    }
}
