using System;

namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// Die Ausnahme die ausgelöst wird, wenn ein Fehler beim Exportieren von Schlüsseln aufgetreten ist.
	/// </summary>
	public class RegistryExportException : Exception
	{
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse <see cref="RegistryExportException"/>.
		/// </summary>
		/// <param name="message">Die Fehlermeldung</param>
		public RegistryExportException(string message): base(message)
		{}
	}
}
