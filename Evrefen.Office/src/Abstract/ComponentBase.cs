namespace Evrefen.Office.Abstract
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Threading;
	using System.Windows.Forms;

	using Microsoft.Win32;

	using Evrefen.Common;
	using Evrefen.Common.GetLicense;
	using Evrefen.Common.RegistryLib;
	using Evrefen.Office.Data;
	using Processing = Evrefen.Common.Processing;
	using Trace = Evrefen.Common.Trace;
	using Timer = System.Threading.Timer;

	/// <summary>
	///     Represents base implementation for
	///     all IOfficeComponent interface implementations.
	/// </summary>
	[Serializable()]
	public abstract class ComponentBase: IOfficeComponent
	{
		#region REGISTRY CONSTANTS
		/// <summary>
		///     Represents the list of keys with paths, where the
		///     office version can identified.
		/// </summary>
		internal const string OFFICEREGPATH = @"Software\Microsoft\Office\";
		#endregion

		#region FIELDS
		[NonSerialized()] private Evrefen.Common.GetLicense.EvrefenLicense _license;
		[NonSerialized()] private Evrefen.Common.RegistryLib.RegistryFunctions _regfunc;
		[NonSerialized()] private Evrefen.Common.FileFunctions _filefunc;
		[NonSerialized()] private Evrefen.Common.Windows _winver;
		[NonSerialized()] private readonly Timer _timer;

		RepairOptionsSupport _repairsupport;
		readonly OfficeVersionReader _versionreader;
		SupportedFeatures _supports;
		bool _isrunning;
		#endregion

		#region ABSTRACT METHODS
		/// <summary>
		///     Loads and sets all the properties which is type-specific.
		/// </summary>
		protected internal abstract void SetSupportedProperties();
		#endregion

		#region PROPERTIES
		///<summary>
		///     Gets or sets the registry function class instance.
		///</summary>
		///<remarks>
		///     After the true value is set, the created object will be
		///     disposed. For disposing the object manually is to set
		///     the property value to <see langword="null" />.
		///     <para>
		///         The instance is created automatically after the first call and
		///         stored in memory for a better performance.
		///     </para>
		///</remarks>
		///<param name="value">
		///     New instance of <see cref="Evrefen.Common.RegistryLib.RegistryFunctions">RegistryFunctions</see> class implementation or <see langword="null" />
		///     , to dispose the created one.
		///</param>
		///<returns>New <see cref="Evrefen.Common.RegistryLib.RegistryFunctions">RegistryFunctions</see> object or existing one.</returns>
		public RegistryFunctions RegFunctions
		{
			get
			{
				if ((this._regfunc == null))
				{
					this._regfunc = new RegistryFunctions();
				}
				return this._regfunc;
			}
			// Setting null disposes the cached instance; the next get then creates a fresh one.
			set
			{
				if (((value == null) 
							&& (this._regfunc != null)))
				{
					this._regfunc.Dispose();
				}
				this._regfunc = value;
			}
		}

		///<summary>
		///     Gets or sets the FileFunctions class instance.
		///</summary>
		///<remarks>
		///     After the true value is set, the created object will be
		///     disposed if necessary. For disposing the object manually is to set
		///     the property value to <see langword="null" />.
		///     <para>
		///         The instance is created automatically after the first call and
		///         stored in memory for a better performance.
		///     </para>
		///</remarks>
		///<param name="value">
		///     <see cref="Evrefen.Common.FileFunctions">FileFunctions</see> instance or <see langword="null" />.
		///</param>
		///<returns>Instance of <see cref="Evrefen.Common.FileFunctions">FileFunctions</see> object.</returns>
		public FileFunctions FileFunctions
		{
			get
			{
				if ((this._filefunc == null))
				{
					// validation of object is not done because of clone process not running 
					// constructors of object
					this._filefunc = new FileFunctions();
				}
				return this._filefunc;
			}
			set
			{
				if (((value == null) 
							&& (this._filefunc != null)))
				{
					this._filefunc.Dispose();
				}
				this._filefunc = value;
			}
		}

		///<summary>
		///     Gets the information about Windows OS.
		///</summary>
		///<remarks>
		///     After the true value is set, the created object will be
		///     disposed if neccessary. For disposing the object manually is to set
		///     the property value to <see langword="null" />.
		///     <para>
		///         The instance is created automatically after the first call and
		///         stored in memory for a better performance.
		///     </para>
		///</remarks>
		///<param name="value">
		///     <see cref="Evrefen.Common.Windows">Windows</see> instance or <see langword="null" />.
		///</param>
		///<returns>Instance of <see cref="Evrefen.Common.Windows">Windows</see> object.</returns>
		public Windows WinVer
		{
			get
			{
				if ((this._winver == null))
				{
					this._winver = new Windows();
				}
				return this._winver;
			}
			set
			{
				if (((value == null) 
							&& (this._winver != null)))
				{
					this._winver.Dispose();
				}
				this._winver = value;
			}
		}

		///<summary>
		///     Gets or sets the registry path under which the office settings are saved.
		///</summary>
		public string RegistrySettingsPath { get; set; }

		/// <summary>
		///     Occurs after a specific instance of component is initializing.
		/// </summary>
		/// <remarks>
		///     This event is raised after the <see cref="IOfficeComponent">IOfficeComponent</see> instance has been
		///     created usually through the calling of static members or CreateInstance static methods of particular
		///     component implementation.
		/// </remarks>
		public virtual event EventHandler ComponentLoading;

		/// <summary>
		///     Occurs after a specific instance of component is loaded.
		/// </summary>
		/// <remarks>
		///     This event is raised after the <see cref="IOfficeComponent">IOfficeComponent</see> instance has been
		///     created and all necessary properties has been loaded usually through the calling of
		///     static members or CreateInstance static methods of particular component implementation.
		///     <para>
		///         The properties loaded in the timing of this event include: <see cref="IOfficeComponent.VersionReader">
		///             VersionReader
		///         </see>, <see cref="IOfficeComponent.RepairSupport">RepairSupport</see> and <see cref="IOfficeComponent.Supports">Supports
		///         </see>. All other properties are loaded lazily
		///         on demand.
		///     </para>
		/// </remarks>
		public virtual event EventHandler ComponentLoaded;

		/// <summary>
		///     Occurs when the value of the <see cref="ComponentBase">ComponentBase</see> implementation property is changed.
		/// </summary>
		/// <remarks>
		///     This event is raised when the <see cref="ComponentBase.IsRunning">IsRunning</see> property has changed.
		///     The new value can be then taken from the property <see cref="ComponentBase.IsRunning">IsRunning</see> of
		///     the appropriate component instance.
		/// </remarks>
		public virtual event EventHandler RunningChanged;

		/// <summary>
		///     Gets the currently loaded version of the particular Office component.
		/// </summary>
		public virtual Version Version
		{
			get
			{
				if ((this._versionreader != null))
				{
					return this.VersionReader.Versionlong;
				}
				return new Version();
			}
		}

		/// <summary>
		///     Gets the OfficeVersionReader class instance with additional objects and methods for accessing
		///     lot of setup office values.
		/// </summary>
		/// <remarks>
		///     This property is loaded automatically while particular instance of object is created.
		/// </remarks>
		public virtual OfficeVersionReader VersionReader { get { return this._versionreader; } }

		/// <summary>
		///     Gets a value indicating whether certain office program is actually running.
		/// </summary>
		/// <value>
		///     <see langword="true" />, if the certain office program is running;<see langword="false" /> otherwise.
		/// </value>
		public virtual bool IsRunning { get { return this._isrunning; } }

		/// <summary>
		///     Gets the <see cref="SupportedFeatures">SupportedFeatures</see> of the certain specific object implementation.
		/// </summary>
		/// <remarks>
		///     This property is loaded automatically while particular instance of object is created.
		///     <para>
		///         The Supports properties are read-only, so there is no way how to set a support
		///         for certain feature.
		///     </para>
		/// </remarks>
		public virtual SupportedFeatures Supports { get { return this._supports; } }

		/// <summary>
		///     Gets the <see cref="RepairOptionsSupport">RepairOptionsSupport</see> of the particular object implementation.
		/// </summary>
		/// <remarks>
		///     This particular collection does not indicate whether the certain
		///     repair mechanism could be successfully used and work properly. The collection only indicates which repairs
		///     operations could
		///     be performed and which user actions could be required to let the particular repair work properly.
		///     <para>
		///         The RepairSupport object is read-only in the scope of all the Repair## manipulation methods
		///         and their auto-enabling/disabling functionality. For this reason there is no need, and there is no way
		///         to be able to set up the entering repair support collection properties
		///         of component.
		///     </para>
		///     <para>
		///         This property is loaded automatically and enabled/disabled regarding to the
		///         <see cref="System.Windows.Forms.DialogResult">DialogResult</see> while particular instance of object is
		///         created.
		///     </para>
		/// </remarks>
		public virtual RepairOptionsSupport RepairSupport { get { return this._repairsupport; } }

		#endregion

		#region METHODS

		/// <summary>
		///     Loads the particular instance of component again.
		/// </summary>
		public virtual void Reload()
		{
			// Setting the three helpers to null disposes them, so each is recreated lazily on its
			// next use.
			this.RegFunctions = null;
			this.WinVer = null;
			this.FileFunctions = null;
		}

		/// <summary>
		///     Changes the application language while Microsoft Office language settings
		///     does not match with the application.
		/// </summary>
		/// <param name="cultureInfo"> The culture info object to setup language for. </param>
		/// <remarks>
		///     The procedure of changing language is lead to a complete reload of internal component
		///     objects included in application. The internal supporting objects
		///     which uses the label language in the private methods and settings
		///     are watery. For this reason, only partial items are
		///     required to be reloaded.
		///     <para>
		///         All internal objects would be reloaded.
		///     </para>
		/// </remarks>
		public virtual void ChangeApplicationLanguage(CultureInfo cultureInfo)
		{
			// A null culture leaves the current thread cultures and the cached helpers untouched.
			if ((cultureInfo == null))
			{
				return;
			}
			// Both cultures are set before the reload so that helpers created afterwards pick up
			// the new culture.
			Thread.CurrentThread.CurrentCulture = cultureInfo;
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
			this.Reload();
		}

		/// <summary>
		///     Gets a value indicating whether the process was stopped or not.
		/// </summary>
		/// <remarks>
		///     If the <see cref="IsRunning">IsRunning</see> property indicates no
		///     runing process of the office application the method does nothing and returns <see langword="true" />.
		///     <para>
		///         Keep in mind that this method closes the main window of all processes using the value obtained from component
		///         properties <see cref="OfficeVersionReader.FileName">OfficeComponent.VersionReader.FileName</see>, which
		///         means that using wrong settings still can lead to any other process to be killed/closed, even
		///         if the possibility is very low. For this reason it is neccesery to be very carefull using this method,
		///         especially in case of using name direct in filesystem.
		///     </para>
		/// </remarks>
		///<returns>
		///     <see langword="true" /> if the process was stopped or closed successfully;<see langword="false" /> otherwise.
		///</returns>
		public virtual bool CloseRunningProcess()
		{
			bool success = true;

			// IsRunning is refreshed by the timer at most once a second, so a process started
			// since the last tick is not closed here.
			if ((!this.IsRunning))
			{
				return true;// there is mot running proccess to stop
			}
			try
			{
				Process[] procs = Processing.GetProcesses(this.VersionReader.FileName);
				if ((procs != null))
				{
					foreach(Process proc in procs)
					{
						try
						{
							// CloseMainWindow only asks the window to close; a process without a
							// main window, or one still running after 30 seconds (a prompt), is
							// reported as not closed.
							if (!proc.CloseMainWindow() || !proc.WaitForExit(30000))
							{
								success = false;
							}
						}
						catch(Exception ex)
						{
							// A failure on one process is logged and the loop goes on with the
							// rest, so one stuck process does not stop the others from being
							// closed.
							success = false;
							Trace.WriteLine(null, TraceLevel.Error, ex, "CloseMainWindow");
						}
					}
				}
			}
			catch(Exception e)
			{
				success = false;
				Trace.WriteLine(null, TraceLevel.Error, e);
			}
			return success;
		}

		/// <summary>
		///     Raises the ComponentLoading event.
		/// </summary>
		/// <param name="e"> An EventArgs containing event data. </param>
		protected virtual void OnComponentLoading(EventArgs e)
		{
			EventHandler evh = this.ComponentLoading;
			if ((evh != null))
			{
				foreach(EventHandler invoker in evh.GetInvocationList())
				{
					// Handlers whose target is a control owned by another thread are marshalled
					// through Invoke, because the timer raises RunningChanged on a thread-pool
					// thread.
					ISynchronizeInvoke target = invoker.Target as ISynchronizeInvoke;
					try
					{
						if (((target != null) 
									&& target.InvokeRequired))
						{
							target.Invoke(invoker, new object[] { this, e });
						}
						else
						{
							invoker(this, e);
						}
					}
					catch(Exception ex)
					{
						Trace.WriteLine(null, TraceLevel.Error, ex);
					}
				}
			}
		}

		/// <summary>
		///     Raises the ComponentLoaded event.
		/// </summary>
		/// <param name="e"> An EventArgs containing event data. </param>
		protected virtual void OnComponentLoaded(EventArgs e)
		{
			EventHandler evh = this.ComponentLoaded;
			if ((evh != null))
			{
				foreach(EventHandler invoker in evh.GetInvocationList())
				{
					ISynchronizeInvoke target = invoker.Target as ISynchronizeInvoke;
					try
					{
						if (((target != null) 
									&& target.InvokeRequired))
						{
							target.Invoke(invoker, new object[] { this, e });
						}
						else
						{
							invoker(this, e);
						}
					}
					catch(Exception ex)
					{
						Trace.WriteLine(null, TraceLevel.Error, ex);
					}
				}
			}
		}

		/// <summary>
		///     Raises the RunningChanged event.
		/// </summary>
		/// <param name="e"> An EventArgs containing event data. </param>
		protected virtual void OnRunningChanged(EventArgs e)
		{
			EventHandler evh = this.RunningChanged;
			if ((evh != null))
			{
				foreach(EventHandler invoker in evh.GetInvocationList())
				{
					ISynchronizeInvoke target = invoker.Target as ISynchronizeInvoke;
					try
					{
						if (((target != null) 
									&& target.InvokeRequired))
						{
							target.Invoke(invoker, new object[] { this, e });
						}
						else
						{
							invoker(this, e);
						}
					}
					catch(Exception ex)
					{
						Trace.WriteLine(null, TraceLevel.Error, ex);
					}
				}
			}
		}
		#endregion

		#region CONSTRUCTOR/DESTRUCTOR
		/// <summary>
		///     Initializes a new instance of ComponentBase class, with the specified product.
		/// </summary>
		/// <param name="product">The specified <see cref="OfficeProducts">product</see> to create the component for.</param>
		/// <param name="repairSupport">The specified list of supported repair options for component.</param>
		protected ComponentBase(OfficeProducts product, RepairOptionsSupport repairSupport)
		{
			this.RegistrySettingsPath = string.Empty;
			// License validation runs before the reader is created; if it throws, no timer is
			// started for this instance.
			this._license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
			this._versionreader = OfficeVersionReader.CreateInstance(product);
			if ((repairSupport == null))
			{
				// When no repair support is given, the default is built with the arguments true,
				// false, false.
				repairSupport = new RepairOptionsSupport(true, false, false);
			}
			this._repairsupport = repairSupport;
			this._isrunning = false;
			// The poll starts at once (due time 0) and repeats every 1000 ms, with the reader
			// passed as the callback state.
			this._timer = new Timer(this.CheckRunning, this._versionreader, 0, 1000);
		}

		/// <summary>
		///     Initializes a new instance of ComponentBase class which is an OfficeVersionReader class instance.
		/// </summary>
		/// <param name="versionReader">The specified instance of OfficeVersionReader.</param>
		/// <param name="repairSupport">The specified list of supported repair options for component.</param>
		/// <exception cref="ArgumentNullException">Raised when reader parameter i <see langword="null" />.</exception>
		protected ComponentBase(OfficeVersionReader versionReader, RepairOptionsSupport repairSupport)
		{
			this.RegistrySettingsPath = string.Empty;
			if ((versionReader == null))
			{
				throw new ArgumentNullException(strings.T90000);
			}
			if ((repairSupport == null))
			{
				repairSupport = new RepairOptionsSupport(true, false, false);
			}
			this._versionreader = versionReader;
			this._repairsupport = repairSupport;
			this._isrunning = false;
			this._timer = new Timer(this.CheckRunning, this._versionreader, 0, 1000);
		}

		/// <summary>
		///     Initializes a new instance of class with specified OfficeVersionReader instance.
		/// </summary>
		/// <param name="versionReader">The specified OfficeVersionReader instance.</param>
		internal protected ComponentBase(OfficeVersionReader versionReader)
		{
			this.RegistrySettingsPath = string.Empty;
			if ((versionReader == null))
			{
				throw new ArgumentNullException(strings.T90000);
			}
			// This constructor leaves the timer and repair support unset, so the running state is
			// never polled and RepairSupport stays null until SetRepairSupport is called.
			this._versionreader = versionReader;
		}

		///<summary>
		///     Ensures that object is disposed gracefully.
		///</summary>
		~ComponentBase()
		{
			// The finalizer calls the public Dispose, which also disposes the version reader, so a
			// reader that the caller supplied is disposed along with this one. A clone is not
			// finalized (see Clone).
			this.Dispose();
		}
		#endregion

		#region PRIVATE METHODS
		/// <summary>
		///     Sets the properties of the object used in output settings.
		/// </summary>
		///<param name="supports">
		///     The specified <see cref="SupportedFeatures">SopportedFeatures</see> collection of supporetd props.
		///</param>
		internal void SetProperties(SupportedFeatures supports)
		{
			this._supports = supports;
		}

		internal void SetRepairSupport(RepairOptionsSupport repairSupport)
		{
			this._repairsupport = repairSupport;
		}

		private void CheckRunning(object officeVersionReader)
		{
			// The timer hands over its state as object, so the type is checked before casting.
			if (((officeVersionReader == null) 
						|| !(officeVersionReader is OfficeVersionReader)))
			{
				return;
			}
			this.CheckRunning(((OfficeVersionReader)officeVersionReader).FileName);
		}

		private void CheckRunning(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}
			try
			{
				Process[] proc = Processing.GetProcesses(fileName);
				// RunningChanged fires only on a transition: false to true when at least one
				// process is found, true to false when none are.
				if (((proc != null) 
							&& (proc.Length > 0)))
				{
					if ((!this._isrunning))
					{
						this._isrunning = true;
						this.OnRunningChanged(EventArgs.Empty);
					}
					foreach(Process p in proc)
					{
						try
						{
							// The found processes are used only for the count, so each is disposed
							// at once to release its handle on every tick.
							p.Dispose();
						}
						catch(Exception e)
						{
							Trace.WriteLine(null, TraceLevel.Error, e);
						}
					}
				}
				else
				{
					if (this._isrunning)
					{
						this._isrunning = false;
						this.OnRunningChanged(EventArgs.Empty);
					}
				}
			}
			catch(Exception e)
			{
				Trace.WriteLine(null, TraceLevel.Error, e);
			}
		}
		#endregion

		#region IDISPOSABLE IMPLEMENTATION
		/// <summary>
		///     Disposes the object releasing all objects created.
		/// </summary>
		public virtual void Dispose()
		{
			// The timer is not stopped here, so CheckRunning can still fire afterwards and set the
			// flag again.
			this._isrunning = false;
			if ((this._versionreader != null))
			{
				this._versionreader.Dispose();
			}
			this.Reload();
		}
		#endregion

		#region Internal

		/// <summary>
		///     Gets a list of COM addins stored in the registry.
		/// </summary>
		/// <param name="registrySubKey"> Specified subkey of the registry to get the information from. </param>
		/// <param name="handle"> Event handler to call for a new Addin object. </param>
		/// <returns> An array of COM Addins. </returns>
		internal protected Addin[] GetCOMAddins(string registrySubKey, EventHandler handle)
		{
			List<Addin> addins = new List<Addin>();
			try
			{
				Addin addi;
				RegKeyList rkcol_unf = null;
				// Current-user entries come first and local-machine entries are appended; the same
				// add-in registered in both hives yields two entries.
				rkcol_unf = this.RegFunctions.GetRegistrySubKeyNamesList(Registry.CurrentUser, registrySubKey, true, false);
				if ((rkcol_unf != null))
				{
					rkcol_unf.AddRange(this.RegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, registrySubKey, true, false));
				}
				else
				{
					rkcol_unf = this.RegFunctions.GetRegistrySubKeyNamesList(Registry.LocalMachine, registrySubKey, true, false);
				}
				if (((rkcol_unf != null) 
							&& (rkcol_unf.Count > 0)))
				{
					foreach(RegKey rk in rkcol_unf)
					{
						// The listing includes the parent key itself; it is skipped so that only
						// add-in subkeys are read.
						if ((string.Compare(rk.SubKey, registrySubKey, true) != 0))
						{
							RegKeyList values = this.RegFunctions.GetRegistryValues(rk.MainKey, rk.SubKey, false, false);
							if (((values != null) 
										&& (values.Count > 0)))
							{
								addi = new Addin();
								addi.Changed += handle;
								addi.Addintype = AddinTypes.COMAddin;
								foreach(RegKey rkin in values)
								{
									if ((rkin.KeyName != null))
									{
										string kvalue = (rkin.KeyValue == null) ? string.Empty : rkin.KeyValue.ToString();
										addi.MainKey = rkin.MainKey;
										addi.SubKey = rkin.SubKey;
										if ((string.Compare(rkin.KeyName, "friendlyname", true) == 0))
										{
											addi.FriendlyName = kvalue;
											continue;
										}
										if ((string.Compare(rkin.KeyName, "description", true) == 0))
										{
											addi.Description = kvalue;
											continue;
										}
										int x;
										// Values are matched case-insensitively. For LoadBehavior,
										// 9 is mapped to DemandLoad like 8, while any unlisted
										// number becomes Unknown.
										if (((string.Compare(rkin.KeyName, "loadbehavior", true) == 0) 
													&& int.TryParse(kvalue, out x)))
										{
											try
											{
												switch(x)
												{
													case 0:
														addi.LoadBehavior = AddinLoadType.Disconnected;
														break;
													case 1:
														addi.LoadBehavior = AddinLoadType.Connected;
														break;
													case 2:
														addi.LoadBehavior = AddinLoadType.BootLoad;
														break;
													case 3:
														addi.LoadBehavior = AddinLoadType.Connected_BootLoad;
														break;
													case 8:
														addi.LoadBehavior = AddinLoadType.DemandLoad;
														break;
													case 9:
														addi.LoadBehavior = AddinLoadType.DemandLoad;
														break;
													case 16:
														addi.LoadBehavior = AddinLoadType.ConnectFirstTime;
														break;
													default:
														addi.LoadBehavior = AddinLoadType.Unknown;
														break;
												}
											}
											catch
											{
												addi.LoadBehavior = AddinLoadType.Unknown;
											}
											continue;
										}
										if ((string.Compare(rkin.KeyName, "filename", true) == 0))
										{
											addi.FileName = kvalue;
											continue;
										}
										// SatelliteDllName is used only while no FileName has been
										// read; a later FileName value still overrides it.
										if (((string.Compare(rkin.KeyName, "satellitedllname", true) == 0) 
													&& (addi.FileName == null)))
										{
											addi.FileName = kvalue;
										}
									}
								}
								// Without a file name in the registry, the path is resolved
								// through the add-in's COM registration.
								if (((addi.FileName == null) 
											&& (addi.FriendlyName != null)))
								{
									this.GetCOMAddinsFile(addi, rk.SubKey);
								}
								// Entries without a FriendlyName are dropped, even when other
								// values were read.
								if ((addi.FriendlyName != null))
								{
									addins.Add(addi);
								}
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				Trace.WriteLine(null, TraceLevel.Error, e);
			}
			return addins.ToArray();
		}

		private void GetCOMAddinsFile(Addin addi, string subKey)
		{
			if (((subKey == null) 
						|| (addi == null)))
			{
				return;
			}
			// The last segment of the subkey is taken as the ProgID. For example, Addins\My.Addin
			// gives My.Addin\CLSID under HKEY_CLASSES_ROOT, and the CLSID found there leads to
			// CLSID\{guid}\InprocServer32.
			string stemp = subKey.Substring((subKey.LastIndexOf('\\') + 1)) + @"\CLSID";
			object result = this.RegFunctions.GetRegistryValue(Registry.ClassesRoot, stemp, null);
			if ((result != null))
			{
				stemp = "CLSID\\" + result + "\\InprocServer32";
				result = this.RegFunctions.GetRegistryValue(Registry.ClassesRoot, stemp, null);
				if ((result != null))
				{
					addi.FileName = result.ToString();
				}
			}
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		///     Creates a copy of the object.
		/// </summary>
		public object Clone()
		{
			// The copy is shallow, so the clone shares the helper objects, the cached lists and the
			// version reader with this instance; disposing either one disposes them for both. The
			// clone is not finalized, so collecting it leaves them to this instance.
			object clone = this.MemberwiseClone();
			GC.SuppressFinalize(clone);
			return clone;
		}

		#endregion
	}
}
