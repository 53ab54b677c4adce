namespace Evrefen.Common
{
	using System;
	using System.Windows.Forms;
	using TD.Eyefinder;
	using TD.SandBar;
	using ToolBar = TD.SandBar.ToolBar;

	/// <summary>
	/// Grössen für Plugin-Grafiken
	/// </summary>
	public enum ImageSize
	{
		/// <summary>
		/// Kleines Icon
		/// </summary>
		Small = 16,
		/// <summary>
		/// Großes Icon
		/// </summary>
		Large = 32
	}

	/// <summary>
	/// Interface für Plugins
	/// </summary>
	public interface IPlugin
	{
		#region Events

		/// <summary>
		/// Event für Änderungen im Statustext
		/// </summary>
		event StringReturnEventHandler OnSetStatusText;

		/// <summary>
		/// Event für beenden
		/// </summary>
		event EventHandler OnExit;

		#endregion Events

		#region Properties

		/// <summary>
		/// Konfiguration des Hauptbereichs
		/// </summary>
		string XmlMainSection { set; }

		/// <summary>
		/// Namen des Plugins
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Path for the Pluginbackup-Files
		/// </summary>
		string BackupPath { get; set; }

		/// <summary>
		/// Path for the Pluginconfig-Files
		/// </summary>
		string ConfigPath { get; set; }

		/// <summary>
		/// NavigationPane des Plugins
		/// </summary>
		NavigationPane NavPane { get; }

		/// <summary>
		/// ToolBar des Plugins
		/// </summary>
		ToolBar Toolbar { get; }

		/// <summary>
		/// [OUT] Fensterstatus ändern, beim Tabwechsel evtl. auf minimiert setzen
		/// </summary>
		FormWindowState WindowState { set; }

		#endregion Properties

		#region Functions

		/// <summary>
		/// Was passiert wenn die Hauptfunktion gestartet wird??
		/// </summary>
		/// <param name="sender">Absender</param>
		/// <param name="e">Ereignis</param>
		void StartMainFunction(object sender, EventArgs e);

		/// <summary>
		/// Was soll passieren wenn die Hauptfunktion gestoppt wird?
		/// </summary>
		/// <param name="sender">Absender</param>
		/// <param name="e">Ereignis</param>
		void StopMainFunction(object sender, EventArgs e);

		/// <summary>
		/// [OUT] Hauptprozedur des Plugins, stellt eigentliche Plugin-Oberfläche zur Verfügung
		/// </summary>
		/// <param name="parent">Hauptfenster der Applikation</param>
		/// <param name="licensed">Lizenzstatus für das Plugin</param>
		void ShowForm(Form parent, bool licensed);

		/// <summary>
		/// [OUT] Dispose, das heißt beim beenden noch alle Forms die hier im Plugin sind schließen!!
		/// </summary>
		void Dispose();

		#endregion Functions
	}
}
