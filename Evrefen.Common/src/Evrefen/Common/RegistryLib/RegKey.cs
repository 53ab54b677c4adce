/*
 * Holds one registry value in memory: its root key, subkey path, value name, value, .NET type and
 * RegistryValueKind, plus a Guid that identifies the entry. The root key is kept as a RegistryKey
 * but written to XML through its name string, and the type is written through its full name.
 * Setting ValueType to MultiString, or reading the type back while the kind is MultiString,
 * switches an assigned type to string[]. CompareTo and RegKeyComparer both go by the Guid alone,
 * while Equals and GetHashCode stay reference-based.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Win32;

#endregion Using Directives

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Class RegKey
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(RegKey))]
    [SoapInclude(typeof(RegKey))]
    [DebuggerDisplay("MainKey={MainKeyString}; SubKey={SubKey}; KeyName={KeyName}; Type={KeyType}; KeyValue={KeyValue}")]
    public class RegKey : IDisposable, ICloneable, IComparable<RegKey>, IComparable
    {
        #region Variables

        /// <summary>
        /// Root hive; XML serialization reaches it only through MainKeyString, because MainKey is
        /// marked XmlIgnore.
        /// </summary>
        private RegistryKey _mainkey;
        private string _subkey;
        private string _keyname;

        private object _keyvalue;

        /// <summary>
        /// Excluded from binary serialization; XML carries it as a type name through KeyTypeName
        /// instead.
        /// </summary>
        [NonSerialized]
        private Type _keytype;

        [NonSerialized]
        private bool _disposed;

        private RegistryValueKind _valuetype;
        /// <summary>
        /// Readonly and assigned only by the constructors; Clone does not carry it over.
        /// </summary>
        private readonly Guid _guid;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Property MainKey
        /// </summary>
        [XmlIgnore]
        public RegistryKey MainKey
        {
            get { return _mainkey; }
            set { _mainkey = value; }
        }

        /// <summary>
        /// Property MainKeyString
        /// </summary>
        [XmlElement("MainKey")]
        public string MainKeyString
        {
            // Returns the RegistryKey name, for example HKEY_CURRENT_USER for that root, or null
            // when no root is set.
            get { return _mainkey == null ? null : _mainkey.Name; }
            set { _mainkey = RegistryAPI.ConvertRegistryMainkey(value); }
        }

        /// <summary>
        /// Property SubKey
        /// </summary>
        [XmlElement("SubKey")]
        public string SubKey
        {
            get { return _subkey; }
            set { _subkey = value; }
        }

        /// <summary>
        /// Property KeyName
        /// </summary>
        [XmlElement("KeyName")]
        public string KeyName
        {
            get { return _keyname; }
            set { _keyname = value; }
        }

        /// <summary>
        /// Property KeyValue
        /// </summary>
        [XmlElement("KeyValue")]
        public object KeyValue
        {
            get { return _keyvalue; }
            set
            {
                if (value is string[])
                {
                    // A string array is flattened into one string with no separator: starting from
                    // null, each += on an object and a string concatenates, so {"a","b"} becomes
                    // "ab" and an empty array leaves null.
                    _keyvalue = null;
                    foreach (var item in (string[])value)
                    {
                        _keyvalue += item;
                    }
                }
                else
                {
                    _keyvalue = value;
                }
            }
        }

        /// <summary>
        /// Property KeyType
        /// </summary>
        [XmlIgnore]
        public Type KeyType
        {
            get
            {
                if (ValueType == RegistryValueKind.MultiString && _keytype != null && _keytype.GetType() != typeof(string[]))
                {
                    _keytype = typeof(string[]);
                }
                return _keytype;
            }

            set
            {
                _keytype = value;
            }
        }

        /// <summary>
        /// Property KeyTypeName
        /// </summary>
        [XmlElement("Type")]
        public string KeyTypeName
        {
            get
            {
                // With no type assigned, null is returned and no switch to string[] takes place.
                if (_keytype == null)
                {
                    return null;
                }
                else
                {
                    // While the kind is MultiString, any other type is replaced with string[], so
                    // the name returned is then System.String[].
                    if (ValueType == RegistryValueKind.MultiString && _keytype != null && _keytype != typeof(string[]))
                    {
                        _keytype = typeof(string[]);
                    }
                    return _keytype.FullName;
                }
            }
            set
            {
                // Type.GetType with a single name argument returns null when the name cannot be
                // resolved, leaving the entry without a type.
                _keytype = Type.GetType(value);
            }
        }

        /// <summary>
        /// Property ValueType
        /// </summary>
        [XmlElement("ValueType")]
        public RegistryValueKind ValueType
        {
            get
            {
                return _valuetype;
            }

            set
            {
                // Only a type that is already assigned is switched; if the type is still null
                // here, it stays null until something assigns it.
                if (value == RegistryValueKind.MultiString && _keytype != null && _keytype != typeof(string[]))
                {
                    _keytype = typeof(string[]);
                }

                _valuetype = value;
            }
        }

        /// <summary>
        /// Property Guid
        /// </summary>
        [XmlAttribute("Guid")]
        public Guid Guid
        {
            get { return _guid; }
        }
        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Constructor RegKey
        /// </summary>
        public RegKey()
        {
            // Each new instance gets its own Guid, which is the identity used for comparison and
            // sorting.
            _guid = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RegKey(Guid guid)
        {
            // Lets a caller supply the identity instead of generating a new one.
            _guid = guid;
        }

        /// <summary>
        /// Destructor RegKey
        /// </summary>
        ~RegKey()
        {
            Dispose();
        }
        #endregion Constructors and Destructors

        #region Methods Public

        /// <summary>
        /// Methode Dispose
        /// </summary>
        public void Dispose()
        {
            // Only drops the references held; the RegistryKey in _mainkey is not closed here, and
            // the flag makes repeated calls do nothing.
            if (!_disposed)
            {
                _mainkey = null;
                _subkey = null;
                _keyname = null;
                _keyvalue = null;
                _keytype = null;

                _disposed = true;
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Ueberschriebene Methode ToString zur Ausgabe von RegKey-Informationen
        /// </summary>
        /// <returns>Informationsstring</returns>
        public override string ToString()
        {
            // With a root set, the output looks like HKEY_CURRENT_USER\Software : Name=Value
            // (String); without one, it falls back to the type name.
            return _mainkey != null ? string.Format("{0}\\{1} : {2}={3} ({4})", _mainkey.Name, _subkey, _keyname, _keyvalue, _valuetype) : base.ToString();
        }

        /// <summary>
        /// Methode Clone
        /// </summary>
        /// <returns>Cloned Object</returns>
        public virtual object Clone()
        {
            // Uses the parameterless constructor, so the copy gets a fresh Guid and never compares
            // equal to its source under CompareTo or RegKeyComparer. The value object itself is
            // shared, not copied.
            RegKey clone = new RegKey
            {
                _mainkey = _mainkey,
                _subkey = _subkey,
                _keyvalue = _keyvalue,
                _keytype = _keytype,
                _keyname = _keyname,
                _valuetype = _valuetype
            };

            return clone;
        }

        /// <summary>
        /// Methode CompareTo
        /// </summary>
        /// <param name="other">the other object</param>
        /// <returns>-1,0 or 1</returns>
        public virtual int CompareTo(RegKey other)
        {
            if (other == null)
            {
                return -1;
            }

            // Returns 0 only for matching Guids and -1 otherwise, null included, so this works as
            // an identity test rather than an ordering.
            return other._guid != this._guid ? -1 : 0;
        }

        /// <summary>
        /// Methode CompareTo
        /// </summary>
        /// <param name="other">the other object</param>
        /// <returns>-1,0 or 1</returns>
        public virtual int CompareTo(object other)
        {
            // Requires the exact RegKey type, so an instance of a derived class also yields -1.
            if (other == null || other.GetType() != typeof(RegKey))
            {
                return -1;
            }

            return ((other as RegKey)._guid != this._guid) ? -1 : 0;
        }

        /// <summary>
        /// Override Methode Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equality and hashing stay reference-based and ignore the Guid.
            return base.Equals(obj);
        }

        /// <summary>
        /// Override Methode GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            return (base.GetHashCode());
        }
        #endregion Methods Public
    }
}
