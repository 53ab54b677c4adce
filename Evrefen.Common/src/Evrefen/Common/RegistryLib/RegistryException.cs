using System;

namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// Keeps its own message, key and inner exception; the Message and InnerException properties
	/// hide the base members, and no base constructor gets the message, so base.Message keeps the
	/// default text.
	/// </summary>
	public class RegistryException : Exception
	{
        #region private-Felder
        private string _message;
		private RegKey _regkey;
		private Exception _innerexception;
        #endregion
        #region Properties
        /// <summary>
        /// Gibt ein <see cref="RegKey"/>-Objekt zurück.
        /// </summary>
        public RegKey RegKey
        {
            get { return _regkey; }
        }
        /// <summary>
        /// Gibt die Fehlermeldung zurück.
        /// </summary>
        public string Message
        {
            get { return _message; }
        }
        /// <summary>
        /// Gibt die Instanz der inneren Ausnahme zurück.
        /// </summary>
        public Exception InnerException
        {
            get { return _innerexception; }
        }
        #endregion
        #region Konstruktoren
        /// <summary>
        /// Erstellt ein neues Objekt der Klasse <see cref="RegistryException"/>.
        /// </summary>
        /// <param name="message">Die Fehlermeldung.</param>
        public RegistryException(string message) : this(message, null, null)
        { }
        /// <summary>
        /// Erstellt ein neues Objekt der Klasse <see cref="RegistryException"/>.
        /// </summary>
        /// <param name="message">Die Fehlermeldung.</param>
        /// <param name="regKey">Ein <see cref="RegKey"/>-Objekt.</param>
		public RegistryException(string message, RegKey regKey)
		{
			// The key may be null; the one-argument constructor passes null for both key and inner
			// exception.
			_regkey = regKey;
			_message = message;
		}
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryException"/>.
		/// </summary>
		/// <param name="message">Die Fehlermeldung.</param>
		/// <param name="innerException">Die innere Ausnahme.</param>
		public RegistryException(string message, Exception innerException)
		{
			// No key is stored by this constructor, so RegKey stays null.
			_message = message;
			_innerexception = innerException;
		}
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryException"/>.
		/// </summary>
		/// <param name="message">Die Fehlermeldung.</param>
		/// <param name="regKey">Ein <see cref="RegKey"/>-Objekt.</param>
		/// <param name="innerException">Die innere Ausnahme.</param>
        public RegistryException(string message, RegKey regKey, Exception innerException)
		{
			_regkey = regKey;
			_message = message;
			_innerexception = innerException;
		}
		#endregion
	}
}
