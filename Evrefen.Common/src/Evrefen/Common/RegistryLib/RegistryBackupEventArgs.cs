using System;

namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// Übergabeparameter für Ereignisse von Klasse <see cref="RegistryBackup"/>.
	/// </summary>
	public class RegistryBackupEventArgs : EventArgs
	{
        /// <summary>
        /// Set only by the constructor, so handlers can read the backup result but never change it.
        /// </summary>
        private bool _value;

        /// <summary>
        /// Gibt einen Wert zurück, ob die Datensicherung erfolgreich war.
        /// </summary>
        public bool Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Erstellt ein neues Objekt der Klasse <see cref="RegistryBackupEventArgs"/>.
        /// </summary>
        /// <param name="Value">True, wenn die Datensicherung erfolgreich war.</param>
        public RegistryBackupEventArgs(bool Value)
        {
            _value = Value;
        }
	}
}
