using System;
using System.Collections;
using System.Security.Permissions;

namespace Evrefen.Lima.Data {
    /// <summary>
    /// Zur Verwaltung der Liste von UniCodeKey-Objekten
    /// </summary>
    public class UniCodeKeyCollection: CollectionBase {

        // gibt den Wert zurück
        internal UniCodeKey this[Byte index] {
            // The Byte index limits access to positions 0 to 255. Later items can be reached only
            // through the base list.
            get { return (UniCodeKey)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Fügt einen Schlüssel hinzu
        /// </summary>
        /// <param name="value">Schlüssel</param>
        /// <returns>Index der collection</returns>
        internal Int32 Add(UniCodeKey value) {
            // If List.Add throws, for example because OnValidate rejects the value, the exception
            // is swallowed and 0 is returned.
            Int32 nReturn=0;
            try {
                nReturn = List.Add(value);
            }
            catch {}

            return nReturn; // Index der collection
        }

        /// <summary>
        /// Entfernt die mit den Parametern vergebenen Schlüsselbezeichnungen
        /// </summary>
        /// <param name="value">Schlüssel</param>
        internal void Remove(UniCodeKey value) {
            try {
                // Removing a key that is not in the list is ignored here.
                List.Remove(value);
            }
            catch{}
        }

        /// <summary>
        /// Überprüfung
        /// </summary>
        /// <param name="value">Schlüssel</param>
        internal void Contains(UniCodeKey value) {
            try {
                List.Contains(value);
            }
            catch{}
        }

        // beim Einfügen
        protected override void OnInsert(Int32 index, Object value)
        {
            // To be called when items of lkeys are inserted.
        }

        // beim Entfernen
        protected override void OnRemove(Int32 index, Object value)
        {
            // To be called when items of lkeys are removed.
        }

        // beim Ändern eines Eintrages
        protected override void OnSet(Int32 index, Object oldValue, Object newValue)
        {
            // To be called when the value for an item of lkeys is changed.
        }

        // Überprüfung auf den richtigen Typ
        protected override void OnValidate(Object value)
        {
            // The type must match exactly, so objects of a type derived from UniCodeKey are
            // rejected too.
            if (value.GetType() != typeof(UniCodeKey))
                throw new ArgumentException("Der Wert entspricht nicht dem erwarteten Typ UniCodeKey.","value");
        }
    }
}
