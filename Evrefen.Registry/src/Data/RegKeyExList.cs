using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Evrefen.Common;

namespace Evrefen.Registry.Data
{
    /// <summary>
    /// Faulty entries of a scan. Saved as XML, it is the rescue (backup) file a clean can be
    /// undone from.
    /// </summary>
    [Serializable]
    [XmlRoot("RegKeyExList")]
    public class RegKeyExList : List<RegKeyEx>, ICloneable
    {
        public RegKeyExList()
        {
        }

        public RegKeyExList(IEnumerable<RegKeyEx> collection)
            : base(collection)
        {
        }

        public void Serialize(string fileName)
        {
            XMLSerializer<RegKeyExList>.Serialize(this, fileName, SerializedFormats.Xml);
        }

        public static RegKeyExList Deserialize(string fileName)
        {
            return XMLSerializer<RegKeyExList>.Deserialize(fileName, SerializedFormats.Xml);
        }

        public object Clone()
        {
            RegKeyExList clone = new RegKeyExList();
            foreach (RegKeyEx regKeyEx in this)
                clone.Add(regKeyEx == null ? null : (RegKeyEx)regKeyEx.Clone());
            return clone;
        }

        /// <summary>
        /// Removes the entries that match one of the given entries (same main key, subkey and
        /// value name) and returns this list.
        /// </summary>
        public RegKeyExList RemoveRange(RegKeyExList regKeyExList)
        {
            if (regKeyExList == null)
                return this;
            RemoveAll(item => item != null && regKeyExList.Exists(other => other != null
                && item.MainKey == other.MainKey
                && string.Equals(item.SubKey, other.SubKey, StringComparison.InvariantCultureIgnoreCase)
                && string.Equals(item.KeyName, other.KeyName, StringComparison.InvariantCultureIgnoreCase)));
            return this;
        }
    }
}
