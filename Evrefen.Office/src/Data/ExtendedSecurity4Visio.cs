namespace Evrefen.Office.Data
{
	using Microsoft.Win32;
	using Evrefen.Common;
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Specifies the level of code-execution functionality that is available in Microsoft Visio.
	/// </summary>
	[Serializable()]
	public sealed class ExtendedSecurity4Visio
	{
		/// <summary>
		/// The Changed event is raised whenever any property is changed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Changed;

		#region vars

		bool _novba;
		bool _createvbaprojects;
		bool _loadvbaprojectsfromtext;
		bool _enablecomaddins;
		bool _eventsenabled;
		bool _developer;

		#endregion

		#region properties

		/// <summary>
		/// NoVBA:
		/// Specifies whether code can be loaded. 
		/// If set to True, no code can be loaded and Microsoft Visio displays an error message if code is attempted to be loaded.
		/// </summary>
		public bool NoVBA
		{
			get
			{
				return _novba;
			}
			set
			{
				_novba = value;
			}
		}

		/// <summary>
		/// CreateVBAProjects:
		/// Specifies whether you can create projects. 
		/// If set to True, you can create projects. If set to False, you cannot create projects.
		/// </summary>
		public bool CreateVBAProjects
		{
			get
			{
				return _createvbaprojects;
			}
			set
			{
				_createvbaprojects = value;
			}
		}

		/// <summary>
		/// LoadVBAProjectsFromText:
		/// Specifies whether text-based projects saved in a Microsoft Visio file can be loaded. 
		/// If set to True, text-based projects can be loaded. If set to False, text-based projects cannot be loaded.
		/// </summary>
		public bool LoadVBAProjectsFromText
		{
			get
			{
				return _loadvbaprojectsfromtext;
			}
			set
			{
				_loadvbaprojectsfromtext = value;
			}
		}

		/// <summary>
		/// EnableCOMAddIns:
		/// Specifies whether COM add-ins can run. 
		/// If set to True, COM add-ins can run. If set to False, COM add-ins cannot run.
		/// </summary>
		public bool EnableCOMAddIns
		{
			get
			{
				return _enablecomaddins;
			}
			set
			{
				_enablecomaddins = value;
			}
		}

		/// <summary>
		/// EventsEnabled:
		/// Specifies whether a host application fires the event-triggering code that Microsoft Visio provides. 
		/// If set to True, the host application fires the event-triggering code. If set to False, the application does not.
		/// </summary>
		public bool EventsEnabled
		{
			get
			{
				return _eventsenabled;
			}
			set
			{
				_eventsenabled = value;
			}
		}

		/// <summary>
		/// Developer:
		/// Specifies whether developer commands are available to users on the Developer tab. 
		/// If set to True, developer commands are available to users. 
		/// If set to False, developer commands are not available.
		/// </summary>
		public bool Developer
		{
			get
			{
				return _developer;
			}
			set
			{
				_developer = value;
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
					// Handlers on a control or form expose ISynchronizeInvoke, so they can be
					// marshalled to their owning thread. Other targets, and static handlers with a
					// null Target, run on the calling thread.
					System.ComponentModel.ISynchronizeInvoke synchronize = temp.Target as System.ComponentModel.ISynchronizeInvoke;
					try
					{
						// check if the event handler must be invoked
						if (synchronize != null && synchronize.InvokeRequired)
						{
							// Invoke is synchronous, so this blocks until the UI thread has run
							// the handler.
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
	
		#region Save Methods

		/// <summary>
		/// Tries to save each settings-item to the registry.
		/// </summary>
		/// <param name="component">An instance of the <see cref="OfficeComponent"/> class, 
		/// which specifies the component where the values will be read.</param>
		/// <returns>True if successful, otherwise False.</returns>
		public bool SaveAll(IOfficeComponent component)
		{
			// Both checks happen before any write, so nothing is saved if either is missing.
			if (component == null ||
				component.VersionReader == null)
			{
				throw new NullReferenceException(strings.T90000);
			}

			// Each setter catches and logs its own failure, so these writes never throw. A failed
			// write does not stop the ones after it.
			this.SetNoVBA(component);
			this.SetCreateVBAProjects(component);
			this.SetLoadVBAProjectsFromText(component);
			this.SetEnableCOMAddIns(component);
			this.SetEventsEnabled(component);
			// Only the Developer write decides the return value and whether Changed fires. Results
			// of the earlier writes are discarded.
			bool ret = this.SetDeveloper(component);
			if (ret == true)
			{
				this.OnChanged(EventArgs.Empty);
			}
			return ret;
		}

		#region Set functions

		// NoVBA
		bool SetNoVBA(IOfficeComponent component)
		{
			bool success = false;

			try
			{
				// For NoVBA, true is written as '0' and false as '1'. Every other option maps true
				// to '1'.
				if (this.NoVBA)
				{
					// Each value is stored as a single character under
					// <RegistrySettingsPath>\Application in HKEY_CURRENT_USER.
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"NoVBA",
						'0');
				}
				else
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"NoVBA",
						'1');
				}
			}
			catch (Exception exc)
			{
				// A failure is logged and reported as false instead of being thrown.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}

			return success;
		}

		// LoadVBAProjectsFromText
		bool SetLoadVBAProjectsFromText(IOfficeComponent component)
		{
			bool success = false;

			try
			{
				if (this.LoadVBAProjectsFromText)
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"LoadVBAProjectsFromText",
						'1');
				}
				else
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"LoadVBAProjectsFromText",
						'0');
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}

			return success;
		}

		// EventsEnabled
		bool SetEventsEnabled(IOfficeComponent component)
		{
			bool success = false;

			try
			{
				if (this.EventsEnabled)
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"EventsEnabled",
						'1');
				}
				else
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"EventsEnabled",
						'0');
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}

			return success;
		}

		// EnableCOMAddIns
		bool SetEnableCOMAddIns(IOfficeComponent component)
		{
			bool success = false;

			try
			{
				if (this.EnableCOMAddIns)
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"EnableCOMAddIns",
						'1');
				}
				else
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"EnableCOMAddIns",
						'0');
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}

			return success;
		}

		// CreateVBAProjects
		bool SetCreateVBAProjects(IOfficeComponent component)
		{
			bool success = false;

			try
			{
				if (this.CreateVBAProjects)
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"CreateVBAProjects",
						'1');
				}
				else
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"CreateVBAProjects",
						'0');
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}

			return success;
		}

		// Developer
		bool SetDeveloper(IOfficeComponent component)
		{
			bool success = false;

			try
			{
				if (this.Developer)
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"Developer",
						'1');
				}
				else
				{
					success = component.RegFunctions.SetRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"Developer",
						'0');
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}

			return success;
		}

		#endregion

		/// <summary>
		/// Deletes all data and sets all other options to default.
		/// </summary>
		/// <param name="component">An instance of the <see cref="OfficeComponent"/> class, 
		/// which specifies the component where the values will be loaded.</param>
		/// <returns>True if successful, otherwise false.</returns>
		public bool SetStandard(IOfficeComponent component)
		{
			bool ret = false;
			// Every exception, including the argument checks below, is logged here, and the method
			// returns false. Callers never see these throws.
			try
			{
				if (component == null)
				{
					throw new NullReferenceException(strings.T90005);
				}

				if (component.VersionReader == null)
				{
					throw new NullReferenceException(strings.T90000);
				}

				// versions older than 10 are not supported
				if (component.Version.Major < 10)
				{
					throw new NotSupportedException(string.Format(
							strings.T90002,
							component.VersionReader.FullAppName));
				}

				// delete
				ret = component.RegFunctions.DelRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"NoVBA");
				ret = component.RegFunctions.DelRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"CreateVBAProjects");
				ret = component.RegFunctions.DelRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"LoadVBAProjectsFromText");
				ret = component.RegFunctions.DelRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"EnableCOMAddIns");
				ret = component.RegFunctions.DelRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"EventsEnabled");
				ret = component.RegFunctions.DelRegistryValue(
						Registry.CurrentUser,
						component.RegistrySettingsPath + "\\Application",
						"Developer");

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
			return ret;
		}

		#endregion
	}
}
