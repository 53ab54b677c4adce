using System;
using System.Collections;
using System.ComponentModel;

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Die kontrollierte Sammlung von RegKeys.
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(GetLicense.EvrefenLicenseProvider))]
    [Obsolete("Benutze statt der Collection die typensichere Generic Liste RegKeyList.")]
    public class RegKeyCollection : CollectionBase, IDisposable, ICloneable
    {
        #region Member
        /// <summary>
        /// These fields are not serialized, so a deserialized instance has no licence and no
        /// message text.
        /// </summary>
        [NonSerialized]
        private string _errormessage;
        [NonSerialized]
        private GetLicense.EvrefenLicense _license;
        [NonSerialized]
        private bool _disposed;
        #endregion

        /// <summary>
        /// Der Standardkonstruktor.
        /// Wird eine gültige Lizenz benötigt, so wird diese in _license gespeichert,
        /// sofern die Lizenz gültig ist.
        /// Ist die Lizenz nicht gültig, so bricht der Konstruktor ab.
        /// </summary>
        public RegKeyCollection()
        {
            this._errormessage = "Der Wert value muss vom Typ RegKey sein.";
            // Validate throws when no valid licence exists, so no instance is created.
            this._license = (GetLicense.EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
        }

        /// <summary>
        /// Konstruktor für die kontrollierte Sammlung von RegKeys,
        /// wenn die Lizenz schon vorher geholt wurde.
        /// </summary>
        /// <param name="license">
        /// Die Lizenz.
        /// </param>
        public RegKeyCollection(GetLicense.EvrefenLicense license)
        {
            this._errormessage = "Der Wert value muss vom Typ RegKey sein.";
            // This collection takes over the licence and disposes it in Dispose.
            this._license = license;
        }

        /// <summary>
        /// Der Destruktor für RegKeyCollection.
        /// </summary>
        ~RegKeyCollection()
        {
            this.Dispose();
        }

        /// <summary>
        /// Disposer für RegKeyCollection.
        /// </summary>
        public void Dispose()
        {
            // After the first call, repeated calls, including from the finalizer, do nothing.
            if (!this._disposed)
            {
                if (this._license != null)
                {
                    this._license.Dispose();
                    this._license = null;
                }
                this.Clear();
                this._errormessage = null;
                this._disposed = true;
                System.GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Diese Klasse wird nur als Container für RegKeys benutzt.
        /// Daher soll hier auf den Container als Array zugegriffen werden
        /// können.
        /// </summary>
        public RegKey this[int index]
        {
            get
            {
                // OnValidate admits only RegKey, so this cast yields null for no stored entry.
                return List[index] as RegKey;
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Einen RegKey zum Container hinzufügen.
        /// </summary>
        /// <param name="value">Ein RegKey</param>
        public int Add(RegKey value)
        {
            return List.Add(value);
        }

        public void AddCollection(RegKeyCollection value)
        {
            foreach (RegKey rk in value)
            {
                List.Add(rk);
            }
        }

        /// <summary>
        /// Replaces the first entry with equal MainKey, SubKey and KeyName at that entry's own
        /// position; if nothing matches, the value is appended. Example: with three entries and a
        /// match at 1, the new value lands at 1; with no match, at 3.
        /// </summary>
        public int Update(RegKey value)
        {
            int index = 0;
            foreach (RegKey rk in this)
            {
                if (rk.MainKey == value.MainKey
                    && rk.SubKey == value.SubKey
                    && rk.KeyName == value.KeyName)
                {
                    this.Remove(rk);
                    // Leaving the loop here is required, because the enumerator throws once the
                    // list has changed.
                    break;
                }
                index++;
            }
            this.Insert(index, value);
            return index;
        }

        public int IndexOf(RegKey value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, RegKey value)
        {
            List.Insert(index, value);
        }

        public void Remove(RegKey value)
        {
            List.Remove(value);
        }

        public bool Contains(RegKey value)
        {
            return List.Contains(value);
        }

        protected override void OnInsert(int index, object value)
        {
            if (!(value is RegKey))
            {
                throw new ArgumentException(this._errormessage, "value");
            }
            base.OnInsert(index, value);
        }

        protected override void OnRemove(int index, object value)
        {
            if (!(value is RegKey))
            {
                throw new ArgumentException(this._errormessage, "value");
            }
            base.OnRemove(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (!(newValue is RegKey))
            {
                throw new ArgumentException(this._errormessage, "newValue");
            }
            base.OnSet(index, oldValue, newValue);
        }

        /// <summary>
        /// Runs before every insert, set and remove, so null and non-RegKey values never enter the
        /// list.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (!(value is RegKey))
            {
                throw new ArgumentException(this._errormessage, "value");
            }
            base.OnValidate(value);
        }

        public object Clone()
        {
            // The default constructor fetches a separate licence, so the original and the copy
            // each dispose their own.
            RegKeyCollection newObject = new RegKeyCollection();
            foreach (RegKey rk in this)
            {
                newObject.Add(rk.Clone() as RegKey);
            }
            return newObject;
        }
    }
}
