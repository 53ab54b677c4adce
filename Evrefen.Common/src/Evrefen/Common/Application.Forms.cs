using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Evrefen.Common
{
	/// <summary>
	/// The members of System.Windows.Forms.Application that code inside Evrefen.Common reaches
	/// through this class's name.
	/// </summary>
	public partial class Application
	{
		/// <summary>
		/// Each member forwards to System.Windows.Forms.Application with nothing added.
		/// </summary>
		public static string ProductName
		{
			get { return System.Windows.Forms.Application.ProductName; }
		}

		public static string ProductVersion
		{
			get { return System.Windows.Forms.Application.ProductVersion; }
		}

		public static string StartupPath
		{
			get { return System.Windows.Forms.Application.StartupPath; }
		}

		public static string ExecutablePath
		{
			get { return System.Windows.Forms.Application.ExecutablePath; }
		}

		public static CultureInfo CurrentCulture
		{
			get { return System.Windows.Forms.Application.CurrentCulture; }
			set { System.Windows.Forms.Application.CurrentCulture = value; }
		}

		/// <summary>
		/// Handlers go onto the WinForms event itself, so removing through this class detaches them
		/// as well.
		/// </summary>
		public static event ThreadExceptionEventHandler ThreadException
		{
			add { System.Windows.Forms.Application.ThreadException += value; }
			remove { System.Windows.Forms.Application.ThreadException -= value; }
		}

		/// <summary>
		/// Runs pending messages on the calling thread, so event handlers can re-enter the caller.
		/// </summary>
		public static void DoEvents()
		{
			System.Windows.Forms.Application.DoEvents();
		}

		public static void EnableVisualStyles()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
		}

		/// <summary>
		/// WinForms throws once any window has been created, so this must run first.
		/// </summary>
		public static void SetCompatibleTextRenderingDefault(bool defaultValue)
		{
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(defaultValue);
		}

		/// <summary>
		/// Must be called before any window is created, or WinForms throws
		/// InvalidOperationException.
		/// </summary>
		public static void SetUnhandledExceptionMode(UnhandledExceptionMode mode)
		{
			System.Windows.Forms.Application.SetUnhandledExceptionMode(mode);
		}

		/// <summary>
		/// Blocks until mainForm closes.
		/// </summary>
		public static void Run(Form mainForm)
		{
			System.Windows.Forms.Application.Run(mainForm);
		}

		public static void Exit()
		{
			System.Windows.Forms.Application.Exit();
		}

		public static void ExitThread()
		{
			System.Windows.Forms.Application.ExitThread();
		}
	}
}
