/*
 * Keeps the address-book label table in memory as one sorted static array, `_labels`, that all
 * instances share, and builds it from the database through the serializer. Every lookup reloads
 * the array when it is null or holds a null entry, then searches it by type, by raw text or by row
 * number. Stored label texts may be wrapped in `_$!<` and `>!$_` markers. `Label` strips the
 * markers and `LabelType` maps the stripped text to an enum value, with anything unrecognised
 * counted as Custom. Create, Serialize and Destroy write through `Manager` and then update the
 * shared array, so that it stays sorted with system labels first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Serializer = Evrefen.Serialization.Serializer;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    [Table(TableName = "ABMultiValueLabel"), Serializable]
    public class ContactLabel : ISerialize, IDestroy, IContactLabel
    {
        #region CachedData

        /// <summary>
        /// Process-wide cache shared by every instance and static method. It is replaced as a
        /// whole, never edited in place, and re-sorted after Serialize and Destroy.
        /// </summary>
        private static ContactLabel[] _labels;

        #endregion

        #region Own Fields

        private string _label;

        #endregion

        #region Properties

        /// <summary>
        /// Set only by the private constructor. Serialize and Destroy use it to reach the
        /// serializer.
        /// </summary>
        private IDataAccess Manager { get; set; }

        [MappingField(FieldName = "value")]
        public string LabelOriginal { get; set; }

        /// <summary>
        /// Comes from ROWID and is only ever read in, so it stays 0 on a label that has not been
        /// loaded from the database.
        /// </summary>
        [MappingField(FieldName = "ROWID", OnlyDeserialize = true)]
        public ushort LabelNr { get; private set; }

        public string Label
        {
            // The result is computed once and cached in `_label`, and the LabelType setter clears
            // it. For example, "_$!<Home>!$_" becomes "Home". A null or blank original gives an
            // empty string.
            get { return _label ?? (_label = LabelOriginal.IsNullOrTrimmedEmpty() ? string.Empty : LabelOriginal.Replace("_$!<", null).Replace(">!$_", null)); }
        }
        public LabelType LabelType
        {
            get
            {
                // The comparison ignores case because the text is lowered first. Any text not
                // listed, including an empty one, maps to Custom.
                switch (Label.ToLower())
                {
                    case "mobile":
                        return LabelType.Mobile;
                    case "iphone":
                        return LabelType.iPhone;
                    case "home":
                        return LabelType.Home;
                    case "homefax":
                        return LabelType.HomeFax;
                    case "homepage":
                        return LabelType.Homepage;
                    case "work":
                        return LabelType.Work;
                    case "workfax":
                        return LabelType.WorkFax;
                    case "other":
                        return LabelType.Other;
                    case "pager":
                        return LabelType.Pager;
                    case "main":
                        return LabelType.CentralOffice;
                    case "mother":
                        return LabelType.Mother;
                    case "father":
                        return LabelType.Father;
                    default:
                        return LabelType.Custom;
                }
            }
            internal set
            {
                // Custom has no case here, so setting Custom leaves LabelOriginal as it is. In
                // object initializers LabelOriginal is assigned first, and this setter then
                // overwrites it for every listed type.
                switch (value)
                {
                    case LabelType.Home:
                        LabelOriginal = CreateLabel("Home");
                        break;
                    case LabelType.HomeFax:
                        LabelOriginal = CreateLabel("HomeFAX");
                        break;
                    case LabelType.Mobile:
                        LabelOriginal = CreateLabel("Mobile");
                        break;
                    case LabelType.iPhone:
                        LabelOriginal = CreateLabel("iPhone");
                        break;
                    case LabelType.Homepage:
                        LabelOriginal = CreateLabel("HomePage");
                        break;
                    case LabelType.Work:
                        LabelOriginal = CreateLabel("Work");
                        break;
                    case LabelType.WorkFax:
                        LabelOriginal = CreateLabel("WorkFAX");
                        break;
                    case LabelType.Other:
                        LabelOriginal = CreateLabel("Other");
                        break;
                    case LabelType.Pager:
                        LabelOriginal = CreateLabel("Pager");
                        break;
                    case LabelType.CentralOffice:
                        LabelOriginal = CreateLabel("Main");
                        break;
                    case LabelType.Mother:
                        LabelOriginal = CreateLabel("Mother");
                        break;
                    case LabelType.Father:
                        LabelOriginal = CreateLabel("Father");
                        break;
                }
                // Clears the cached stripped text so that Label is recomputed from the new
                // LabelOriginal.
                _label = null;
            }
        }
        
        #endregion

        #region PrivateConstructor

        private ContactLabel(IDataAccess dataAccess)
        {
            Manager = dataAccess;
        }

        #endregion

        #region InternalMethods

        internal static ContactLabel[] DeserializeAll(IDataAccess dataAccess) 
        {
            if (dataAccess == null) { throw new System.ArgumentNullException("dataAccess"); }

            // Sorts the loaded rows with ContactLabelComparer, which also drops null entries, and
            // stores the result as the shared cache.
            _labels = dataAccess.Serializer.DeserializeArray<ContactLabel>();
            _labels = SortLabels(_labels);

            return _labels;
        }

        internal static void ReloadCachedContactLabels(IDataAccess dataAccess)
        {
            DeserializeAll(dataAccess);
        }

        internal static ContactLabel GetContactLabel(IDataAccess dataAccess, LabelType labelType)
        {
            // A null dataAccess yields an empty cache here instead of an exception. An empty cache
            // stays empty until some other path reloads it.
            if (_labels == null || _labels.Any(c => c == null))
            { _labels = dataAccess == null ? new ContactLabel[0] : DeserializeAll(dataAccess); }
            if (_labels == null) { return null; }

            return System.Array.Find(_labels, label => label.LabelType == labelType);
        }

        internal static ContactLabel GetContactLabel(IDataAccess dataAccess, string labelText)
        {
            if (_labels == null || _labels.Any(c => c == null))
            { _labels = DeserializeAll(dataAccess); }
            if (_labels == null) { return null; }

            // Compares against the raw stored text, markers included, ignoring case.
            return System.Array.Find(_labels, label => string.Equals(label.LabelOriginal, labelText, System.StringComparison.InvariantCultureIgnoreCase));
        }

        internal static ContactLabel GetContactLabel(IDataAccess dataAccess, int labelNr)
        {
            if (_labels == null || _labels.Any(c => c == null)) 
            { _labels = DeserializeAll(dataAccess); }
            if (_labels == null) { return null; }

            return System.Array.Find(_labels, label => label.LabelNr == labelNr);
        }

        #endregion

        #region IDataSerializable

        string CreateLabel(string labelName)
        {
            // Adds the markers only when Enum.TryParse accepts the name, which is case-sensitive
            // by default. Any other name is returned unwrapped.
            return IsKnownLabelName(labelName) ? "_$!<{0}>!$_".FormatPlaceHolders(labelName) : labelName;
        }

        bool IsKnownLabelName(string labelName)
        {
            LabelType myLabelType;
            return System.Enum.TryParse(labelName, out myLabelType);
        }

        public void Serialize()
        {
            // Inserts only when this is a Custom label, the cache is loaded, the cache holds a
            // label whose raw text differs from this one, and the serializer reports no stored row
            // for the stripped text.
            if (LabelType == LabelType.Custom && _labels != null &&
                System.Array.Exists(_labels, label => !string.Equals(label.LabelOriginal, LabelOriginal, System.StringComparison.InvariantCultureIgnoreCase)) &&
                !Manager.Serializer.Exists<ContactLabel>(Label))
            {
                Manager.Serializer.Serialize(this, Serializer.SerializationMode.Insert);
                if (_labels == null) { _labels = new ContactLabel[0]; }
                // Appends this instance unless the cache already holds it, then re-sorts the
                // cache.
                _labels = SortLabels(_labels.Contains(this) ? _labels : new List<ContactLabel>(_labels) { this });
            }
        }
        public void Destroy()
        {
            // Only Custom labels that have a database row number and whose raw text matches a
            // cached entry (ignoring case) are deleted. In every other case this returns silently.
            if (LabelNr <= 0 || LabelType != LabelType.Custom || _labels == null ||
                !System.Array.Exists(_labels, label => string.Equals(label.LabelOriginal, LabelOriginal, System.StringComparison.InvariantCultureIgnoreCase))) return;

            Manager.Serializer.Destroy(this);
            // Removes this exact instance from the cache, compared by reference, and re-sorts.
            _labels = SortLabels(_labels.Where(contactLabel => contactLabel != this));
        }
        #endregion

        #region CreateAndGet

        public static ContactLabel CreateCustom(IDataAccess dataAccess, string customLabelText)
        {
            if (dataAccess == null) { throw new System.ArgumentNullException("dataAccess"); }
            // A null or blank text gives null and creates nothing.
            if (customLabelText.IsNullOrTrimmedEmpty()) { return null; }

            // Reuses an existing custom label when its stripped text matches, ignoring case.
            var myLabel = System.Array.Find(GetCustomLabels(dataAccess), c => c.LabelType == LabelType.Custom && string.Equals(c.Label, customLabelText, System.StringComparison.InvariantCultureIgnoreCase));

            if (myLabel == null)
            { myLabel = AddNewLabel(dataAccess, new ContactLabel(dataAccess) { LabelOriginal = customLabelText, LabelType = LabelType.Custom }); }

            return myLabel;
        }

        internal static ContactLabel CreateSystem(IDataAccess dataAccess, LabelType type)
        {
            if (dataAccess == null)
            {
                throw new System.ArgumentNullException("dataAccess");
            }

            ContactLabel myLabel = System.Array.Find(GetCustomLabels(dataAccess), c => c.LabelType == type);

            if (myLabel == null)
            {
                // Builds the marker-wrapped enum name as the raw text. The LabelType setter in the
                // same initializer then replaces it via CreateLabel.
                myLabel = AddNewLabel(dataAccess, new ContactLabel(dataAccess) { LabelOriginal = "_$!<{0}>!$_".Format(type), LabelType = type });
            }

            return myLabel;
        }

        public static ContactLabel[] GetCustomLabels(IDataAccess dataAccess)
        {
            if (_labels == null || _labels.Any(c => c == null))
            { _labels = DeserializeAll(dataAccess); }

            // Filters the cache to Custom labels only. It throws if the cache could not be loaded.
            return System.Array.FindAll(_labels, label => label.LabelType == LabelType.Custom);
        }

        public static IEnumerable<string> GetCustomLabelTexts(IDataAccess dataAccess)
        {
            // Keeps only custom labels whose raw text equals their stripped text (an ordinal
            // comparison), so texts that carried markers are left out.
            return System.Array.FindAll(GetCustomLabels(dataAccess), label => (label.LabelType == LabelType.Custom && string.Equals(label.LabelOriginal, label.Label))).Select(label => label.Label).ToList();
        }

        static ContactLabel AddNewLabel(IDataAccess dataAccess, ContactLabel label)
        {
            // Any missing input gives null rather than an exception.
            if (label == null || dataAccess == null || dataAccess.Serializer == null) {return null;}
            // DeserializeAll assigns `_labels` itself, so its return value is not needed here.
            if (_labels == null) { DeserializeAll(dataAccess); }
            if(_labels == null) { _labels = new ContactLabel[0]; }
            // Appends only when no cached label has the same stripped text (an ordinal
            // comparison). The array is not re-sorted here.
            if (_labels.All(l => l.Label != label.Label))
            {
                _labels = new List<ContactLabel>(_labels) { label}.ToArray();
            }
            // Returns the cached match instead of the argument when one exists. Custom labels
            // match on raw text ignoring case, and other labels match on type. Otherwise the
            // argument itself is returned.
            return _labels.FirstOrDefault(l => label.LabelType == LabelType.Custom ? (l.LabelType == LabelType.Custom && string.Equals(l.LabelOriginal, label.LabelOriginal, System.StringComparison.InvariantCultureIgnoreCase)) : l.LabelType == label.LabelType) ?? label;
        }

        static ContactLabel[] SortLabels(IEnumerable<ContactLabel> labels)
        {
            if (labels == null) { return new ContactLabel[0]; }
            
            // Null entries are dropped before sorting, so the cache never keeps one that came from
            // a sort.
            var myLabels = new List<ContactLabel>(labels.Where(c => c != null));
            myLabels.Sort(new ContactLabelComparer());
            return myLabels.ToArray();
        }
        #endregion

        /// <summary>
        /// Puts non-custom labels before custom ones. Among custom labels, those without a marker
        /// prefix come before those with one. Every other pair compares equal, and a null
        /// LabelOriginal only ever counts as equal.
        /// </summary>
        private class ContactLabelComparer : IComparer<ContactLabel>
        {
            public int Compare(ContactLabel x, ContactLabel y)
            {
                if (x.LabelType == LabelType.Custom && y.LabelType != LabelType.Custom) { return 1; }
                if (x.LabelType != LabelType.Custom && y.LabelType == LabelType.Custom) { return -1; }

                if (x.LabelType == LabelType.Custom && y.LabelType == LabelType.Custom)
                {
                    if (x.LabelOriginal != null && x.LabelOriginal.StartsWith("_$!<") && y.LabelOriginal != null && !y.LabelOriginal.StartsWith("_$!<"))
                    {
                        return 1;
                    }

                    if (x.LabelOriginal != null && !x.LabelOriginal.StartsWith("_$!<") && y.LabelOriginal != null && y.LabelOriginal.StartsWith("_$!<"))
                    {
                        return -1;
                    }
                }

                return 0;
            }
        }
    }
}
