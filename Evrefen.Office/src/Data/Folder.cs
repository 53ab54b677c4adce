namespace Evrefen.Office.Data
{
	using Microsoft.Win32;
	using Evrefen.Common;
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Specifies information about a preffered folder in Microsoft Office.
	/// </summary>
	[Serializable()]
	public sealed class Folder
	{
		/// <summary>
		/// The Changed event is raised whenever any property is changed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Changed;

		#region vars
		
		string _folder;
		Microsoft.Win32.RegistryKey _mainkey;
		string _subkey;
		string _valuename;
		string _title;
		
		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the path of the default folder.
		/// </summary>
		public string FolderPath
		{
			get
			{
				return _folder;
			}
			set
			{
				_folder = value;
			}
		}

		/// <summary>
		/// Gets or sets the reference to the main key which also contains the value <see cref="ValueName"/>.
		/// </summary>
		public Microsoft.Win32.RegistryKey MainKey
		{
			get
			{
				return _mainkey;
			}
			set
			{
				_mainkey = value;
			}
		}

		/// <summary>
		/// Gets or sets the SubKey structure within <see cref="MainKey"/> which contains the value <see cref="ValueName"/>.
		/// </summary>
		public string SubKey
		{
			get
			{
				return _subkey;
			}
			set
			{
				_subkey = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the value within <see cref="SubKey"/> which will contains the default path.
		/// </summary>
		public string ValueName
		{
			get
			{
				return _valuename;
			}
			set
			{
				_valuename = value;
			}
		}

		/// <summary>
		/// Gets or sets the description of the default path.
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		#endregion
	
		#region OnChanged events

		/// <summary>
		/// Raises the Changed event.
		/// </summary>
		/// <param name="e"></param>
		internal void OnChanged(EventArgs e)
		{
			// check if the event is available/assigned
			if (this.Changed != null)
			{
				// routine for invoking multiple event handlers without freezing the UI
				foreach (EventHandler temp in this.Changed.GetInvocationList())
				{
					System.ComponentModel.ISynchronizeInvoke synchronize = temp.Target as System.ComponentModel.ISynchronizeInvoke;
					try
					{
						// check if the event handler must be invoked
						if (synchronize != null && synchronize.InvokeRequired)
						{
							synchronize.Invoke(temp, new object[] { this, e });
						}
						else
						{
							temp.Invoke(this, e);
						}
					}
					catch
					{
					}
				}
			}
		}

		#endregion
	
		#region Save / Delete

		/// <summary>
		/// Saves the changes (<see cref="FolderPath"/>) of this <see cref="Folder"/> instance to the registry.
		/// </summary>
		/// <returns>True if successful, otherwise False.</returns>
		/// <exception cref="DefaultPathException">No <see cref="MainKey"/> specified.</exception>
		public bool Save()
		{
			Evrefen.Common.RegistryLib.RegistryFunctions registry = null;
			bool ret = false;
			// This check is outside the try block, so DefaultPathException reaches the caller.
			// Registry errors inside the try are only logged.
			if (MainKey == null)
			{
				throw new DefaultPathException(this, strings.T90001);
			}
			try
			{
				// A new RegistryFunctions is created per call and always disposed in finally, even
				// after an exception.
				registry = new Evrefen.Common.RegistryLib.RegistryFunctions();
				// SubKey is relative to MainKey. MainKey itself is not disposed here, because the
				// caller owns it.
				ret = registry.SetRegistryValue(MainKey, SubKey, ValueName, FolderPath);

				// raise the event
				if (ret == true)
				{
					this.OnChanged(EventArgs.Empty);
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
			finally
			{
				if (registry != null)
				{
					registry.Dispose();
				}
			}
			return ret;
		}

		/// <summary>
		/// Removes this folder from the registry.
		/// </summary>
		/// <returns>True if successful, otherwise False.</returns>
		/// <exception cref="DefaultPathException">No <see cref="MainKey"/> specified.</exception>
		public bool Remove()
		{
			Evrefen.Common.RegistryLib.RegistryFunctions registry = null;
			bool ret = false;
			if (MainKey == null)
			{
				throw new DefaultPathException(this, strings.T90001);
			}
			try
			{
				registry = new Evrefen.Common.RegistryLib.RegistryFunctions();
				// A null value is passed to the same setter that Save uses. The effect depends on
				// how RegistryFunctions treats null.
				ret = registry.SetRegistryValue(MainKey, SubKey, ValueName, null);

				// raise the event
				if (ret == true)
				{
					this.OnChanged(EventArgs.Empty);
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
			finally
			{
				if (registry != null)
				{
					registry.Dispose();
				}
			}
			return ret;
		}

		/// <summary>
		/// Saves a specified <see cref="Folder"/> instance to the registry.
		/// </summary>
		/// <param name="folder">The <see cref="Folder"/> instance to be saved to the registry.</param>
		/// <returns>True if successful, otherwise False.</returns>
		public static bool Save(Folder folder)
		{
			if (folder == null)
			{
				// A null folder returns false instead of throwing.
				return false;
			}
			else
			{
				return folder.Save();
			}
		}

		/// <summary>
		/// Removes a specified <see cref="Folder"/> from the registry.
		/// </summary>
		/// <param name="folder">The <see cref="Folder"/> instance to be removed from the registry.</param>
		/// <returns>True if successful, otherwise False.</returns>
		public static bool Remove(Folder folder)
		{
			if (folder == null)
			{
				return false;
			}
			else
			{
				return folder.Remove();
			}
		}
		#endregion
	
		#region ToString

		/// <summary>
		/// Returns a formatted <see learef="String"/> which represent this Folder instance.
		/// </summary>
		/// <returns>A <see learef="String"/> which represent this Folder instance.</returns>
		public override string ToString()
		{
			// The format is "<title>; <path>". Null fields show as empty text.
			return string.Format("{0}; {1}", this._title, this._folder);
		}
		#endregion
	}
}
