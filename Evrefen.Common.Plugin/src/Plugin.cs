namespace Evrefen.Common
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;

	using Evrefen.Common.Logging;

	/// <summary>
	/// Stellt Funktionen zur Kommunikation eines Plugins mit einer Anwendung bereit.
	/// </summary>
	public class Plugin
	{
		static private Log _logger;

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the Plugin class. 
		/// </summary>
		public Plugin()
		{
		}

		#endregion

		#region private Functions

		/// <summary>
		/// Initialisierungen
		/// </summary>
		static private void Initialize()
		{
			_logger = LogManager.GetLogger(typeof (Plugin));
		}

		#endregion

		#region public Functions and Procedures

		/// <summary>
		/// Liefert die requestete Grafik aus den Ressourcen der aufrufenden Assembly.
		/// </summary>
		/// <param name="size">gewünschte Imagegrösse</param>
		/// <returns>Liefert ein Image</returns>
		static public Image GetImage(ImageSize size)
		{
			Stream stream = null;
			Assembly callingassembly = null;
			// Returned unchanged when loading fails, so callers never receive null.
			Image image = new Bitmap(16, 16);
			try
			{
				if (_logger == null)
				{
					Initialize();
				}
				// GetCallingAssembly must run inside this method, so the lookup targets the module
				// that called GetImage, not this library.
				callingassembly = Assembly.GetCallingAssembly();
				if (size == ImageSize.Small)
				{
					// The resource name is the calling assembly's simple name plus
					// ".Resources.Icon_16.ico"; a missing resource yields a null stream, not an
					// exception.
					stream = callingassembly.GetManifestResourceStream(callingassembly.GetName().Name + ".Resources.Icon_16.ico");                   
				}
				else
				{
					stream = callingassembly.GetManifestResourceStream(callingassembly.GetName().Name + ".Resources.Icon_24.ico");
				}
				// wenn noch nichts definiert wurde: schauen ob in diesem Modul etwas enthalten ist					
				if (stream == null)
				{
					// Falls back to this library's own blank icons so a module without icons still
					// gets an image of the requested size.
					callingassembly = Assembly.GetExecutingAssembly();
					if (size == ImageSize.Small)
					{
						stream = callingassembly.GetManifestResourceStream("Evrefen.Common.blank16.ico");
					}
					else
					{
						stream = callingassembly.GetManifestResourceStream("Evrefen.Common.blank24.ico");
					}
				}
				image = Image.FromStream(stream);
			}
			catch (Exception ex)
			{
				// Any failure, including a null stream reaching FromStream, is logged and
				// swallowed.
				_logger.Info("GetPluginImage", ex);
			}
			return image;
		}

		#endregion
	}
}
