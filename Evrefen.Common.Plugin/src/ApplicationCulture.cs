namespace Evrefen.Common
{
	using System;
	using System.Globalization;
	using System.Windows.Forms;
	using Evrefen.Common.Logging;

	/// <summary>
	/// Stellt statische Funktionen für die Kultureinstellungen der Anwendung bereit.
	/// </summary>
	public class ApplicationCulture
	{
		static private Log _logger;

		#region Properties

		private static CultureInfo _appculture;

		/// <summary>
		/// Schnittstelle zu den globalen Einstellungen, Kultur.
		/// </summary>
		public static CultureInfo GetAppCulture
		{
			get
			{
				if (_appculture == null)
				{
					// First read without a prior set defaults to German, not to the thread
					// culture.
					SetAppCulture("de");	// Deklaration beim ersten Aufruf
				}
				return _appculture;
			}
		}
		#endregion

		#region Constructors and Destructors

		public ApplicationCulture()
		{
		}
		#endregion

		#region public Functions and Procedures

		/// <summary>
		/// Setzen der globalen, applikationweit genutzten Kultureinstellungen
		/// </summary>
		/// <param name="cultureShortName">Angabe der gewünschte Kultur (SHORT);
		/// falls null wird anhand der Kultur des aktuell laufenden Threads zwischen de und en gewählt.</param>
		public static void SetAppCulture(string cultureShortName)
		{
			try
			{
				if (cultureShortName != null)
				{
					_appculture = CultureInfo.CreateSpecificCulture(cultureShortName);
				}
				else
				{
					// Matches "de" anywhere in the lower-cased culture name, so any German culture
					// selects German; everything else falls back to English.
					if (CultureInfo.CurrentCulture.Name.ToLower().IndexOf("de") != -1)
					{
						_appculture = CultureInfo.CreateSpecificCulture("de");
					}
					else
					{
						_appculture = CultureInfo.CreateSpecificCulture("en");
					}
				}
			}
			catch (Exception exp)
			{
				_logger = LogManager.GetLogger(typeof(ApplicationCulture));
				_logger.Info("SetAppCulture",exp);
				// An unknown or invalid culture name ends in English rather than leaving the
				// setting unchanged or null.
				_appculture = CultureInfo.CreateSpecificCulture("en");
			}
		}

		/// <summary>
		/// Setzen der globalen, applikationweit genutzten Kultureinstellungen
		/// </summary>
		public static void SetAppCulture()
		{
			try
			{
				// This overload always selects English; it does not use the thread culture the way
				// SetAppCulture(null) does.
				SetAppCulture("en");
			}
			catch (Exception exp)
			{
				_logger = LogManager.GetLogger(typeof(ApplicationCulture));
				_logger.Info("SetAppCulture",exp);
				_appculture = CultureInfo.CreateSpecificCulture("en");
			}
		}
		#endregion

	}
}
