/*
 * Holds the details of one autostart entry as plain mutable values: a shortcut's name and file
 * path, the application file, its working directory, start parameters, icon path and index, a
 * loaded icon, window style and section. Every property reads and writes its backing field
 * directly, with no validation or side effects.
 */
using System.Diagnostics;
using System.Drawing;

namespace Evrefen.Autorun.Data
{
	internal class AutostartSettings
	{
		private string _description;
		private string _lnkname;
		private string _lnkfilepath;
		private string _appfilepath;
		private string _workingdir;
		private string _iconpath;
		private string _params;
		private int _iconindex;
		private ProcessWindowStyle _windowsstyle;
		private string _section;
		private Icon _icon;

		/// <summary>
		/// Only the icon index and window style get defaults (1 and Normal); every string property
		/// and the icon stay null until set.
		/// </summary>
		internal AutostartSettings()
		{
			_iconindex=1;
			_windowsstyle= ProcessWindowStyle.Normal;
		}

		internal string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description=value;
			}
		}

		internal string LinkName
		{
			get
			{
				return _lnkname;
			}
			set
			{
				_lnkname=value;
			}
		}

		internal string LinkFilePath
		{
			get
			{
				return _lnkfilepath;
			}
			set
			{
				_lnkfilepath=value;
			}
		}

		internal string AppFileName
		{
			get
			{
				return _appfilepath;
			}
			set
			{
				_appfilepath=value;
			}
		}

		internal string WorkingDirectory
		{
			get
			{
				return _workingdir;
			}
			set
			{
				_workingdir=value;
			}
		}

		internal string IconPath
		{
			get
			{
				return _iconpath;
			}
			set
			{
				_iconpath=value;
			}
		}

		internal string StartParameter
		{
			get
			{
				return _params;
			}
			set
			{
				_params=value;
			}
		}

		internal int IconIndex
		{
			get
			{
				return _iconindex;
			}
			set
			{
				_iconindex=value;
			}
		}

		/// <summary>
		/// Holds an icon object separately from IconPath and IconIndex; setting one does not update
		/// the others.
		/// </summary>
		internal Icon Icon
		{
			get
			{
				return _icon;
			}
			set
			{
				_icon=value;
			}
		}

		internal ProcessWindowStyle WindowsStyle
		{
			get
			{
				return _windowsstyle;
			}
			set
			{
				_windowsstyle=value;
			}
		}

		internal string Section
		{
			get
			{
				return _section;
			}
			set
			{
				_section=value;
			}
		}
	}
}
