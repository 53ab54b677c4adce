using System;
using System.Collections;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace Evrefen.Lima.Data {
    /// <summary>
    /// lkeys Klasse zur Verwaltung der lkeys im DictionaryBase
    /// </summary>
    internal class LicKeys: DictionaryBase {
        internal LicKeys() {}

        // gibt den Wert zurück
        internal Byte this[Byte key] {
            // Reading a missing key throws, because the null returned for it cannot be unboxed to
            // Byte.
            get { return (Byte)Dictionary[key]; }
            // Adds the key if it is absent and otherwise overwrites its value.
            set { Dictionary[key] = value; }
        }

        /// <summary>
        /// ICollection für den Schlüssel
        /// </summary>
        internal ICollection Keys {
            // Live view of the keys, so it follows later additions and removals.
            get { return Dictionary.Keys; }
        }

        /// <summary>
        /// ICollection für Werte
        /// </summary>
        internal ICollection Values {
            get { return Dictionary.Values; }
        }

        /// <summary>
        /// Hinzufügen eines Schlüssels und deren dazugehörigen Werte
        /// </summary>
        /// <param name="key">Schlüsselbezeichnung</param>
        /// <param name="value">zugehöriger Wert</param>
        internal void Add(Byte key, Byte value) {
            // Throws if the key already exists. Use the indexer to overwrite instead.
            Dictionary.Add(key, value);
        }

        /// <summary>
        /// Überprüfung auf einen bestimmten Schlüssel
        /// </summary>
        /// <param name="key">Schlüsselbezeichnung</param>
        /// <returns>true/false</returns>
        internal Boolean Contains(Byte key) {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Entfernt die mit den Parametern vergebenen Schlüsselbezeichnungen und deren zugehörigen Werte
        /// </summary>
        /// <param name="key">Schlüssel</param>
        internal void Remove(Byte key) {
            // Does nothing if the key is absent.
            Dictionary.Remove(key);
        }
    }
}
