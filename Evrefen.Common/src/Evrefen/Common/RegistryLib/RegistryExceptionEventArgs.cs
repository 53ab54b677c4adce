using System;
using Microsoft.Win32;

namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// Gibt für Ereignisse der Funktionen dieser Bibliotheken per Namen einstellbare Zusatzinformationen anderer Anwendungen zurück.
	/// </summary>
	public class RegistryExceptionEventArgs : EventArgs
	{
        #region private-Felder
        /// <summary>
        /// Typed as Exception, so any exception can be passed, not only RegistryException.
        /// </summary>
        private Exception _ex;
		private RegKey _regkey;
		private object _tag;
        #endregion
        #region Properties
        /// <summary>
        /// Gibt die <see cref="RegistryException"/>-Exception zurück.
        /// </summary>
        public Exception RegistryException
        {
            get { return _ex; }
        }
        /// <summary>
        /// Gibt ein <see cref="RegKey"/>-Objekt zurück.
        /// </summary>
        public RegKey RegKey
        {
            get { return _regkey; }
        }
        /// <summary>
        /// Gibt das Zusatzobjekt zurück.
        /// </summary>
        public object Tag
        {
            get { return _tag; }
        }
        #endregion
        #region Konstruktoren
        /// <summary>
        /// Erstellt ein neues Objekt der Klasse <see cref="RegistryExceptionEventArgs"/>.
        /// </summary>
        /// <param name="ex">Die Registryausnahme.</param>
        public RegistryExceptionEventArgs(Exception ex) : this(ex, (Microsoft.Win32.RegistryKey)null, (string)null)
        { }
        /// <summary>
        /// Erstellt ein neues Objekt der Klasse <see cref="RegistryExceptionEventArgs"/>.
        /// </summary>
        /// <param name="ex">Die Registryausnahme.</param>
        public RegistryExceptionEventArgs(Exception ex, RegKey regKey) : this(ex, regKey, null)
        { }
        /// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryExceptionEventArgs"/>.
		/// </summary>
		/// <param name="ex">Die Registryausnahme.</param>
		/// <param name="regKey">Ein <see cref="RegKey"/>-Objekt.</param>
		/// <param name="tag">Ein Zusatzobjekt welches von der Anwendung per Namen definiert wird.</param>
		public RegistryExceptionEventArgs(Exception ex, RegKey regKey, object tag)
		{
			// All three arguments are stored as given, including null.
			_ex = ex;
			_regkey = regKey;
			_tag = tag;
		}
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryExceptionEventArgs"/>.
		/// </summary>
		/// <param name="ex">Die Registryausnahme.</param>
		/// <param name="mainKey">Der <see cref="Microsoft.Win32.RegistryKey"/>.</param>
		/// <param name="subKey">Der Unterschlüssel der Registry.</param>
		public RegistryExceptionEventArgs(Exception ex, Microsoft.Win32.RegistryKey mainKey, string subKey)
        {
            _ex = ex;
            // A new RegKey is always created here, so RegKey is never null from this constructor,
            // even when mainKey is null.
            _regkey = new RegKey();
            // Any exception from the RegKey setters is swallowed; the args are still built, with
            // the key possibly only partly filled.
            try
            {
                _regkey.MainKey = mainKey;
                _regkey.SubKey = subKey;
            }
            catch { }
        }
        /// <summary>
        /// Erstellt ein neues Objekt der Klasse <see cref="RegistryExceptionEventArgs"/>.
        /// </summary>
        /// <param name="ex">Die Registryausnahme.</param>
        /// <param name="mainKey">Der <see cref="Microsoft.Win32.RegistryKey"/>.</param>
        /// <param name="subKey">Der Unterschlüssel der Registry.</param>
        /// <param name="tag">Ein Zusatzobjekt welches von der Anwendung per Namen definiert wird.</param>
        public RegistryExceptionEventArgs(Exception ex, Microsoft.Win32.RegistryKey mainKey, string subKey, object tag)
        {
            _ex = ex;
            _tag = tag;
            // Same as the constructor above: RegKey is never null, and setter errors are ignored.
            _regkey = new RegKey();
            try
            {
                _regkey.MainKey = mainKey;
                _regkey.SubKey = subKey;
            }
            catch { }
        }
        #endregion
	}
}
