/*
 * Describes one registry location as a root key, a subkey and an optional value name, serializable
 * to XML. The root key itself is not serialized; its name string is written instead and turned
 * back into a RegistryKey when read.
 */
using System;
using System.Xml.Serialization;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using Evrefen.Common;

namespace Evrefen.Registry.Data
{
    [Serializable]
    [XmlInclude(typeof(ScanException))]
    [SoapInclude(typeof(ScanException))]
    public class ScanException : XMLSerializerAbstract<ScanException>
    {
        [XmlIgnore]
        public const string FILENAME = "ScanExceptions.xml";

        [XmlIgnore]
        public RegistryKey RegMainKey { get; set; }

        /// <summary>
        /// Getter yields the root key's Name or null when none is set; the setter rebuilds
        /// RegMainKey through RegistryFunctions.ConvertString2RegistryKey, so a round trip only
        /// restores the key if that conversion recognizes the stored name.
        /// </summary>
        [XmlElement("MainKey")]
        public string RegMainKeyName
        {
            get
            {
                if (this.RegMainKey == null)
                {
                    return null;
                }

                return this.RegMainKey.Name;
            }
            set
            {
                this.RegMainKey = RegistryFunctions.ConvertString2RegistryKey(value);
            }
        }

        [XmlElement("SubKey")]
        public string SubKey { get; set; }

        [XmlElement("ValueName")]
        public string ValueName { get; set; }

        /// <summary>
        /// Not serialized and readable only inside this assembly, so entries loaded from XML always
        /// read false here; only the embedded-resource loader sets it true.
        /// </summary>
        [XmlIgnore]
        public bool ApplicationDefined { internal get; set; }

        public ScanException() { }

        /// <summary>
        /// Leaves ValueName null, naming the subkey without a particular value.
        /// </summary>
        public ScanException(RegistryKey regMainKey, string subKey) :
            this(regMainKey, subKey, null)
        { }

        public ScanException(RegistryKey regMainKey, string subKey, string valueName)
        {
            this.RegMainKey = regMainKey;
            this.SubKey = subKey;
            this.ValueName = valueName;
        }
    }
}
