/*
 * Keeps a list of RegKey entries that checks for a license at construction and adds Guid-keyed
 * update, file serialization and cloning on top of List<RegKey>. Update sorts the list with
 * RegKeyComparer before each binary search, so entries are found by Guid and stored as clones.
 * Serialize and Deserialize hand a plain List<RegKey> to XMLSerializer, with binary format as the
 * default.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using Evrefen.Common.GetLicense;
#endregion Using Directives

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Class RegKeyList
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    [XmlInclude(typeof(RegKeyList))]
    [SoapInclude(typeof(RegKeyList))]

    public class RegKeyList : List<RegKey>, ICloneable, IDisposable
    {
        #region Variables

        /// <summary>
        /// Excluded from serialization; it is obtained in the parameterless constructor or passed
        /// in, and it is disposed together with the list.
        /// </summary>
        [NonSerialized]
        private EvrefenLicense _license;

        [NonSerialized]
        private bool _disposed;
        #endregion Variables

        #region Constructors and Destructors

        /// <summary>
        /// Constructor RegKeyList
        /// </summary>
        public RegKeyList()
        {
            // LicenseManager.Validate throws a LicenseException when no valid license is granted,
            // so construction fails instead of yielding an unlicensed list.
            _license = ((EvrefenLicense)LicenseManager.Validate(GetType(), this));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="license">the licens object</param>
        public RegKeyList(EvrefenLicense license)
        {
            // Skips validation and uses the given license as it is; Clone relies on this to share
            // its license.
            _license = license;
        }

        /// <summary>
        /// Destructor RegKeyList
        /// </summary>
        ~RegKeyList()
        {
            Dispose();
        }
        #endregion Constructors and Destructors

        #region Methods
        /// <summary>
        /// Methode Dispose
        /// </summary>
        public virtual void Dispose()
        {
            if (!_disposed)
            {
                if (_license != null)
                {
                    _license.Dispose();
                    _license = null;
                }

                // Removes the entries without disposing them.
                Clear();

                _disposed = true;
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Methode Update
        /// </summary>
        /// <param name="value">the RegKey object</param>
        public virtual void Update(RegKey value)
        {
            int? idx = null;
            RegKeyComparer comp = new RegKeyComparer();

            // Sorting first is required because BinarySearch needs the list ordered by the same
            // comparer it searches with.
            Sort(comp);
            idx = BinarySearch(value, comp);

            // BinarySearch returns the found index, or else the bitwise complement of the
            // insertion point: with Guid strings starting 1a and 5c and a search for 3b, it
            // returns ~1 = -2, and ~(-2) gives back 1.
            if (idx >= 0)
            {
                // The stored entry is a clone, so later assignments to the properties of value do
                // not reach the list.
                this[idx.Value] = value.Clone() as RegKey;
            }
            else
            {
                Insert(~idx.Value, value.Clone() as RegKey);
            }
        }

        /// <summary>
        /// Methode Serialize
        /// </summary>
        /// <param name="fileName">the filename</param>
        public void Serialize(string fileName)
        {
            Serialize(fileName, SerializedFormats.Binary);
        }

        /// <summary>
        /// Methode Serialize
        /// </summary>
        /// <param name="fileName">the filename</param>
        /// <param name="serializedFormat">the fileformat</param>
        public void Serialize(string fileName, SerializedFormats serializedFormat)
        {
            // GetRange copies the references into a plain List<RegKey>, so the file holds that
            // type rather than RegKeyList.
            XMLSerializer<List<RegKey>>.Serialize(GetRange(0, this.Count), fileName, serializedFormat);
        }

        /// <summary>
        /// Methode Deserialize
        /// </summary>
        /// <param name="fileName">the filename</param>
        public static RegKeyList Deserialize(string fileName)
        {
            return Deserialize(fileName, SerializedFormats.Binary);
        }

        /// <summary>
        /// Methode Deserialize
        /// </summary>
        /// <param name="fileName">the filename</param>
        /// <param name="serializedFormat">the fileformat</param>
        public static RegKeyList Deserialize(string fileName, SerializedFormats serializedFormat)
        {
            // Created before the try block, so a failed license check still throws, while errors
            // during reading are only traced.
            RegKeyList deserializedKeyList = new RegKeyList();

            try
            {
                List<RegKey> keylist = XMLSerializer<List<RegKey>>.Deserialize(fileName, serializedFormat);

                // A null result from the serializer also yields an empty list.
                if (keylist != null)
                {
                    deserializedKeyList.AddRange(keylist);
                }
            }
            catch (Exception ex)
            {
                // Any error while reading is swallowed after tracing, and the caller gets an empty
                // list.
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }

            return deserializedKeyList;
        }

        /// <summary>
        /// Methode Clone
        /// </summary>
        public object Clone()
        {
            // The clone shares this list's license object, so disposing either list disposes that
            // license for both.
            RegKeyList clonedObject = new RegKeyList(_license);

            foreach (RegKey item in this)
            {
                // Entries are cloned one by one, so each copy gets a new Guid.
                clonedObject.Add(item.Clone() as RegKey);
            }

            return clonedObject;
        }
        #endregion Methods
    }
}
