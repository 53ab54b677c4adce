/*
 * Extends RegKey with a delete flag, a category, an error type and a package Guid, all carried
 * through XML serialization. The two-argument-free constructors build an empty instance or copy
 * every RegKey field from an existing key while keeping its Guid. Clone and ToString work only
 * from the stored properties.
 */
using System;
using Evrefen.Common.RegistryLib;
using System.Xml.Serialization;

namespace Evrefen.Registry.Data
{
    [Serializable]
    [XmlInclude(typeof(RegKeyEx))]
    [SoapInclude(typeof(RegKeyEx))]
    public class RegKeyEx : RegKey
    {
        [XmlElement("Delete")]
        public bool Delete { get; set; }

        [XmlElement("Category")]
        public Category Category { get; set; }

        [XmlElement("RegKeyErrorType")]
        public RegKeyErrorType RegKeyErrorType { get; set; }

        [XmlAttribute("PackageGuid")]
        public Guid PackageGuid { get; set; }

        public RegKeyEx()
            : base()
        { }

        /// <summary>
        /// Wrapping a plain RegKey defaults to no category, Delete set to true, an Undefined error
        /// type and a freshly generated PackageGuid, so wrapping the same key twice yields two
        /// different package ids.
        /// </summary>
        public RegKeyEx(RegKey regKey)
            : this(regKey, null, true, RegKeyErrorType.Undefined, Guid.NewGuid())
        { }

        /// <summary>
        /// Passing regKey.Guid to the base keeps the identity of the source key, and the remaining
        /// RegKey fields are copied one by one; a null regKey throws on the Guid access before any
        /// copying.
        /// </summary>
        public RegKeyEx(RegKey regKey, Category category, bool delete, RegKeyErrorType regKeyErrorType, Guid packageGuid) :
            base(regKey.Guid)
        {
            this.KeyName = regKey.KeyName;
            this.KeyType = regKey.KeyType;
            this.KeyValue = regKey.KeyValue;
            this.MainKey = regKey.MainKey;
            this.SubKey = regKey.SubKey;
            this.ValueType = regKey.ValueType;
            this.Category = category;
            this.Delete = delete;
            this.RegKeyErrorType = regKeyErrorType;
            this.PackageGuid = packageGuid;
        }

        public override object Clone()
        {
            return new RegKeyEx()
            {
                Delete = this.Delete,
                KeyName = base.KeyName,
                Category = this.Category,
                KeyType = base.KeyType,
                KeyValue = base.KeyValue,
                MainKey = base.MainKey,
                SubKey = base.SubKey,
                ValueType = base.ValueType,
                RegKeyErrorType = this.RegKeyErrorType
            };
        }

        public override string ToString()
        {
            try
            {
                // Produces the root key name, a backslash, the subkey, then name=value and the
                // value type in parentheses, for example HKEY_CURRENT_USER\Software\App Size=5
                // followed by the type.
                return string.Format(@"{0}\{1} {2}={3} ({4})", base.MainKey.Name, base.SubKey, base.KeyName, base.KeyValue, this.ValueType);
            }
            catch
            {
                // A null MainKey makes the format call throw, so the text falls back to the bare
                // type name RegKeyEx.
                return this.GetType().Name;
            }
        }
    }
}
