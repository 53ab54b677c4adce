using System;
using System.Diagnostics;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office.Data {
    /// <summary>
    /// Nimmt alle Angaben für die COM-Addins auf.
    /// </summary>
    [Serializable]
    public sealed class Addin {
        /// <summary>
        /// Tritt ein, wenn sich Attribute der Instanz ändern.
        /// </summary>
        public event EventHandler Changed;

        #region Felder

        private string _friendlyname;
        private AddinLoadType _loadbehavior;
        private AddinTypes _addintype;
        private string _filename;
        private string _description;
        [NonSerialized]
        private Microsoft.Win32.RegistryKey _mainkey;
        private string _subkey;
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt den Importnamen dieser Instanz zurück oder legt ihn fest.
        /// Nur für Registry-Addins relevant.
        /// </summary>
        public string FriendlyName { get { return _friendlyname; } set { _friendlyname = value; } }

        /// <summary>
        /// Gibt den Namen dieser Instanz zurück oder legt ihn fest.
        /// Nur für Addins vom Typ 'Addin' relevant.
        /// Beispiel: C:\Users\<XXXXX>\AppData\Roaming\Microsoft\Addins\Microsoft.Office.Interop.Communicator.dll
        /// </summary>
        public string FileName { get { return _filename; } set { _filename = value; } }

        /// <summary>
        /// Gibt die Beschreibung dieser Instanz zurück oder legt sie fest.
        /// </summary>
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// Gibt den Addin-Typ dieser Instanz zurück oder legt ihn fest.
        /// </summary>
        public AddinTypes Addintype { get { return _addintype; } set { _addintype = value; } }

        /// <summary>
        /// Gibt das Load-Behavior dieser Instanz zurück oder legt ihn fest.
        /// </summary>
        public AddinLoadType LoadBehavior { get { return _loadbehavior; } set { _loadbehavior = value; } }

        /// <summary>
        /// Gibt den BasisKey in der Registry zurück oder legt ihn fest.
        /// </summary>
        internal Microsoft.Win32.RegistryKey MainKey { get { return _mainkey; } set { _mainkey = value; } }

        /// <summary>
        /// Gibt den SubKey des COM-Addins in der Registry zurück oder legt ihn fest.
        /// </summary>
        internal string SubKey { get { return _subkey; } set { _subkey = value; } }
        #endregion

        /// <summary>
        /// Setzt das Ereignis Changed ab
        /// </summary>
        internal void OnChanged(EventArgs e) {
            // Each subscriber is called separately so that one throwing handler cannot stop the
            // rest; its exception is swallowed.
            if(!ReferenceEquals(Changed, null)) {
                System.Delegate[] invocationList = Changed.GetInvocationList();
                for(int index = 0; index < invocationList.Length; index++) {
                    System.ComponentModel.ISynchronizeInvoke syncer = invocationList[index].Target as System.ComponentModel.ISynchronizeInvoke;
                    try {
                        // Handlers whose target is a control on another thread are marshalled with
                        // a blocking Invoke, so this waits for the UI thread.
                        if(!ReferenceEquals(syncer, null) && syncer.InvokeRequired) {
                            syncer.Invoke(invocationList[index], new object[] { this, e });
                        }
                        else {
                            invocationList[index].DynamicInvoke(this, e);
                        }
                    }
                    catch {
                        // Ignore catch!
                    }
                }
            }
        }

        /// <summary>
        /// Speichert das derzeitige COM-Addin-Load-Behavior
        /// </summary>
        /// <returns>Zeigt an ob erfolgreich ausgeführt wurde.</returns>
        public bool Save() {
            RegistryFunctions regfuncs = null;
            bool success = false;
            // A missing registry base key is a usage error and throws, unlike the registry
            // failures inside the try, which only return false.
            if(ReferenceEquals(MainKey, null)) {
                throw new AddinException(this, strings.T90001);
            }
            try {
                regfuncs = new RegistryFunctions();
                // The enum value is written as an integer LoadBehavior value under SubKey of
                // MainKey.
                success = regfuncs.SetRegistryValue(MainKey, SubKey, "LoadBehavior", (int)LoadBehavior);
                if(success) {
                    // Changed fires only after a successful write, so listeners never see an
                    // unsaved state.
                    OnChanged(EventArgs.Empty);
                }
            }
            catch(Exception exc) {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
            finally {
                if(!ReferenceEquals(regfuncs, null)) {
                    regfuncs.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// Löscht das derzeitige COM-Addin-Load-Behavior
        /// </summary>
        /// <returns>Zeigt an ob erfolgreich ausgeführt wurde.</returns>
        public bool Remove() {
            RegKeyList list = null;
            RegistryFunctions regfuncs = null;
            Evrefen.Common.FileFunctions filefuncs = null;
            bool success = false;
            if(ReferenceEquals(MainKey, null)) {
                throw new AddinException(this, strings.T90001);
            }
            try {
                // File add-ins are removed by deleting FileName from disk, so MainKey is still
                // required here even though this branch does not use it.
                if(Addintype == AddinTypes.Addin) {
                    /*Löschen der ausgewählten Datei*/
                    filefuncs = new Evrefen.Common.FileFunctions();
                    success = filefuncs.Delete(FileName, true);
                }
                else {
                    regfuncs = new RegistryFunctions();
                    // All values and subkeys below SubKey are collected first and then deleted
                    // together; the list holds registry handles and is disposed in finally.
                    list = regfuncs.GetRegistryValues(MainKey, SubKey, true, true, null);
                    success = regfuncs.DelRegistrySubKeys(list, true);
                }
                if(success) {
                    OnChanged(EventArgs.Empty);
                }
            }
            catch(Exception exc) {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
            finally {
                if(!ReferenceEquals(list, null)) {
                    list.Dispose();
                }
                if(!ReferenceEquals(regfuncs, null)) {
                    regfuncs.Dispose();
                }
                if(!ReferenceEquals(filefuncs, null)) {
                    filefuncs.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// Vergleicht die Instanz mit dem angegebenen Objekt.
        /// </summary>
        /// <returns>Zeigt an, ob Gleichheit vorliegt.</returns>
        public override bool Equals(object obj) {
            // An exact type check rather than "is" keeps equality symmetric for this sealed type.
            if(ReferenceEquals(obj, null) || obj.GetType() != typeof(Evrefen.Office.Data.Addin)) {
                return false;
            }
            // Identity rests on FileName, type and SubKey, so registry add-ins without a
            // FileName are told apart by their registry entry.
            Evrefen.Office.Data.Addin other = (Evrefen.Office.Data.Addin)obj;
            return FileName == other.FileName && Addintype == other.Addintype && SubKey == other.SubKey;
        }

        /// <summary>
        /// Ruft den Hashcode für diese Instanz ab.
        /// </summary>
        public override int GetHashCode() {
            // Must match Equals: a null FileName hashes to 0, and add-ins that compare equal share
            // their FileName.
            return ReferenceEquals(FileName, null) ? 0 : FileName.GetHashCode();
        }

        /// <summary>
        /// Statische Methode zur Speicherung des COM-AddIns-Loadbehaviors
        /// </summary>
        /// <param name="addin">Welche Addin's unter Kontrolle</param>
        /// <returns>Zeigt an, ob erfolgreich ausgeführt wurde.</returns>
        public static bool Save(Addin addin) {
            // Null input returns false instead of throwing; a non-null add-in without MainKey
            // still throws from the instance method.
            if(ReferenceEquals(addin, null)) {
                return false;
            }
            return addin.Save();
        }

        /// <summary>
        /// Statische Methode zur Löschung des COM-AddIns-Loadbehaviors
        /// </summary>
        /// <param name="addin">Welche Addin's unter Kontrolle</param>
        /// <returns>Zeigt an, ob erfolgreich ausgeführt wurde.</returns>
        public static bool Remove(Addin addin) {
            // Same contract as the static Save: false for null, an exception for a missing
            // MainKey.
            if(ReferenceEquals(addin, null)) {
                return false;
            }
            return addin.Remove();
        }

        /// <summary>
        /// Gibt den Inhalt der Instanz als Zeichenkette zurück.
        /// </summary>
        public override string ToString() {
            return string.Format("{0}; {1}; {2}", _filename, _addintype, _loadbehavior);
        }
    }
}
