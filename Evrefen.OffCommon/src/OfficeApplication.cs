using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Evrefen.Common;
using Evrefen.Common.Logging;

namespace Evrefen.OffCommon
{
	/// <summary>
	/// Summary description for OfficeApplication.
	/// </summary>
	public class OfficeApplication
	{
		private static Log _logger;

		private static void Initialize()
		{
			_logger = LogManager.GetLogger(typeof(OfficeApplication));
		}

		public static void Start(string filePath)
		{
			Processing process = null;
			try
			{
				// A null path returns before the logger is set up, so nothing is logged for it.
				if (filePath == null)
				{
					return;
				}
				// The logger is created lazily by whichever static method runs first, and the
				// catch blocks rely on it being set.
				if (_logger == null)
				{
					Initialize();
				}
				process = new Processing();
				// ProgramStart is given the file path itself, so no executable is named here.
				Processing.ProgramStart(filePath);
				if (process != null)
				{
					process.Dispose();
				}
			}
			catch (Exception write)
			{
				_logger.Info("Start", write);
			}
			finally
			{
				process = null;
			}
		}

		public static void Close(string fileName)
		{
			Process proc = null;
			int timeToWait = 0;
			Processing process = null;
			try
			{
				
				if (fileName == null)
				{
					return;
				}
				if (_logger == null)
				{
					Initialize();
				}
				// TickCount is in milliseconds, so adding 10000 gives the 10 second grace period.
				timeToWait = Environment.TickCount + 10000;      // 10 s für eine saubere Beendigung von Excel oder Word
				process = new Processing();
				proc = process.GetProcess(fileName);
				if (proc != null)
				{
					// CloseMainWindow only asks the process to close, so the process can show
					// prompts and save before the forced kill below.
					proc.CloseMainWindow();
					while (Environment.TickCount < timeToWait)
					{
						// Pumping messages while waiting keeps the calling form responsive.
						System.Windows.Forms.Application.DoEvents();
						if (proc.HasExited == true)
						{
							break;
						}
						System.Windows.Forms.Application.DoEvents();
					}
					// Still running after ten seconds, the process is forced to end and unsaved
					// work is lost.
					if (!proc.HasExited)
					{
						proc.Kill();
					}
				}
				if (process != null)
				{
					process.Dispose();
				}
			}
			catch (Exception write)
			{
				_logger.Info("Close", write);
			}
			finally
			{
				proc = null;
				process = null;
			}
		}

		/// <summary>
		/// Prüfen ob eine Datei momentan in einem Prozess geöffnet ist
		/// </summary>
		/// <param name="fileName">
		/// Filepath der zu prüfenden Datei
		/// </param>
		/// <returns>
		/// true -> wenn Datei geöffnet
		/// false -> wenn Datei nicht geöffnet
		/// </returns>
		public static bool IsRuning(string fileName)
		{
			bool isLocked = false;
			Process proc = null;
			Processing process = null;
			string lk;
			try
			{
				
				if (fileName == null)
				{
					return isLocked;
				}

				if (_logger == null)
				{
					Initialize();
				}
//{ Damit nicht mehrere Instanzen gleichzeitig ablaufen }
				lk = fileName;
				// The lock is taken on the path string itself, so only calls that pass the same
				// string instance are serialized against each other.
				System.Threading.Monitor.Enter(lk);      // jetzt wird Thread angehalten bis ich synchronisation freigebe
				try
				{
					process = new Processing();
					proc = process.GetProcess(fileName);
					if (proc != null)
					{
						_logger.Debug(fileName + " läuft");
						isLocked = true;
					}
					if (process != null)
					{
						process.Dispose();
					}
				}
				finally
				{
					// Exit sits in a finally block so the lock is released even when GetProcess
					// throws.
					System.Threading.Monitor.Exit(lk);
				}
			}
			catch (Win32Exception wini)
			{
				_logger.Info("IsRuning", wini);
			}
			catch (Exception ex)
			{
				_logger.Info("IsRuning", ex);
			}
			finally
			{
				process = null;
				proc = null;
			}
			// Any exception is logged and gives false, so false can mean either not open or that
			// the check failed.
			return isLocked;
		}
	}
}
