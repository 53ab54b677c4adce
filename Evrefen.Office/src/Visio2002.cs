using System;
using System.Collections.Generic;

using Microsoft.Win32;

using Evrefen.Common;
// using Evrefen.Common.Translate;
using Evrefen.Common.RegistryLib;

using Evrefen.Office;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;
using Evrefen.Office.Helper;

namespace Evrefen.Office
{
    /// <summary>
    /// Uses the Visio 2002 object.
    /// Just one instance of this object is allowed to exist in memory.
    /// </summary>
    public class Visio2002 : ComponentBase, IFolderSupport, IAddinSupport, ISecuritySupport, IRepairWithInstallerSupport, IRepairSupport, IDisabledElementsSupport, IExtendedSecurity4VisioSupport
	{
        #region Variables / Properties

		/// <summary>
		/// Contains the folder collection shown in the Visio program
		/// </summary>
		private Folder[] _folders;
        /// <summary>
        /// Contains the Add-Ons collection shown in the Visio program
        /// </summary>
        private Addin[] _addins;
        /// <summary>
        /// Contains the security items shown in the Visio program
        /// </summary>
        private Security _security;
        /// <summary>
        /// Contains the extended security items shown in the Visio program
        /// </summary>
        private ExtendedSecurity4Visio _extendedsecurity;
        /// <summary>
        /// Contains the disabled items collection in the Visio program.
        /// </summary>
        private DisabledElements _disabledelements;

        /// <summary>
        /// An array containing the add-ins setting by the object.
        /// The addins in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
        /// </summary>
        public virtual Addin[] Addins
        {
            get
            {
                if (_addins == null)
                {
                    // Loaded on first read. Any add-in's Changed event clears this cache through
                    // addi_Changed.
                    _addins = GetAddins();
                }
                return _addins;
            }
        }
        /// <summary>
        /// An array containing the folder setting by the object.
        /// The folders in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
        /// </summary>
        public virtual Folder[] Folders
        {
            get
            {
                if (_folders == null)
                {
                    // Loaded on first read. Any folder's Changed event clears this cache through
                    // fol_Changed.
                    _folders = GetFolders();
                }
                return _folders;
            }
        }
	
		/// <summary>
		/// An array containing the security setting by the object.
		/// The security in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
		/// </summary>
		public virtual Security Security
		{
			get
			{
				if (_security == null)
				{
                    // GetSecurity returns null if reading fails. The next read then tries again.
                    _security = GetSecurity();
				}
				return _security;
			}
		}
		/// <summary>
		/// An class containing the security setting by the object that are not shown in the Visio.
		/// The security in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
		/// </summary>
		public virtual ExtendedSecurity4Visio ExtendedSecurity
		{
			get
			{
				if (_extendedsecurity == null)
				{
					// The extended settings are loaded once and dropped again when their Changed
					// event fires.
					_extendedsecurity = GetExtendedSecurity();
				}
				return _extendedsecurity;
			}
		}
		/// <summary>
		/// An array containing the disabled items setting by the object.
		/// The items in the array aren't loaded up automatically until some item in the department is changed or the array has become null.
		/// </summary>
		public virtual DisabledElements DisabledItems
		{
			get
			{
				if (_disabledelements == null)
				{
					// The collection is built lazily. A Removed handler is attached to each new
					// instance so that any removal throws the collection away.
					_disabledelements = new DisabledElements(this);
                    _disabledelements.Removed += new EventHandler(_disabledelements_Removed);
                }
				return _disabledelements;
			}
		}
		#endregion
		#region Constructors/Destructors (2)
		/// <summary>
		/// Initializes a new instance of the <see cref="Visio2002"/> class.
		/// </summary>
		public Visio2002()
            : base(OfficeProducts.Visio, new RepairOptionsSupport(true,true,true))
		{
            // Visio derives straight from ComponentBase, so this check is the only place where the
            // version and product are verified. Throws if the major version is below 10 or if the
            // product is not Visio.
            if (Version.Major < 10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Visio)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Visio), 10));
            // The loading event is raised only after the check passes.
            OnComponentLoading(System.EventArgs.Empty);
            // Must be set before SetSupportedProperties and before any settings are read, because
            // every registry path is built from it.
            RegistrySettingsPath = @"Software\Microsoft\Visio";
            this.SetSupportedProperties();
            // The loaded event is raised only after the path and the features have been set.
            OnComponentLoaded(System.EventArgs.Empty);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Visio2002"/> class.
		/// </summary>
		/// <param name="versionReader">Can be provided when you need another set of information of the given component then the working component provides.
		/// (ie. Microsoft office information when using another Microsoft Office program).
		/// If this is null then the class will detect the current/needed information by it self.</param>
		public Visio2002(OfficeVersionReader versionReader) : base(versionReader, new RepairOptionsSupport(true, true, true))
		{
            // Runs the same check when a reader is passed in. A reader for another product is
            // rejected before any event is raised.
            if (Version.Major<10 || VersionReader.Product != Evrefen.Office.OfficeProducts.Visio)
                throw new System.NotSupportedException(String.Format(strings.T90018, GetType().Name, Enum.GetName(typeof(Evrefen.Office.OfficeProducts), Evrefen.Office.OfficeProducts.Visio), 10));
            OnComponentLoading(System.EventArgs.Empty);
            // Must be set before any read, because every registry path is built from it.
            RegistrySettingsPath = @"Software\Microsoft\Visio";
            this.SetSupportedProperties();
            this.OnComponentLoaded(System.EventArgs.Empty);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="Visio2002"/> class.
		/// </summary>
		~Visio2002()
		{
			// Finalization calls Dispose, which also runs Reload.
			this.Dispose();
		}
		#endregion

        #region Other Functions

        /// <summary>
        /// Releases all resources used by this <see cref="Visio2002"/> object.
        /// </summary>
        public override void Dispose()
        {
            // All caches are cleared before the base releases its resources.
            this.Reload();
            base.Dispose();
        }

		/// <summary>
		/// Get all the set folders in the visio application.
		/// </summary>
		/// <returns>Array containing the information about the settings.</returns>
		protected virtual Folder[] GetFolders()
		{
			// Eight entries are built in a fixed order. If one throws, the entries already built
			// are still returned and the rest are left out.
			List<Folder> tmpFolder = new List<Folder>();

			Folder fol = null;

			object answer = null;
			try
			{

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "AddonsPath";
				fol.Title = strings.T10032;

				// A missing value becomes an empty path. A value without ":\" is treated as
				// relative to the install path. For example, "Addons" with an install path of
				// "C:\Visio\" becomes "C:\Visio\Addons".
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					// Plain concatenation adds no separator, so the result is only correct when
					// Installpath ends with a backslash.
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "DrawingsPath";
				fol.Title = strings.T10033;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;

				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "HelpPath";
				fol.Title = strings.T10034;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "StartUpPath";
				fol.Title = strings.T10035;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "StencilPath";
				fol.Title = strings.T10036;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "TemplatePath";
				fol.Title = strings.T10037;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "SamplesPath";
				fol.Title = strings.T10038;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);

				fol = new Folder();
				fol.Changed += new EventHandler(fol_Changed);
				fol.MainKey = Registry.CurrentUser;
				fol.SubKey = RegistrySettingsPath + @"\Application";
				fol.ValueName = "FiltersPath32";
				fol.Title = strings.T10039;
				answer = RegFunctions.GetRegistryValue(fol.MainKey, fol.SubKey, fol.ValueName);
				if (answer == null)
				{
					answer = string.Empty;
				}
				else if (answer.ToString().IndexOf(":\\") == -1)
				{
					answer = VersionReader.Installpath + answer.ToString();
				}
				fol.FolderPath = answer.ToString();
				tmpFolder.Add(fol);
			}
			catch (Exception ee)
			{
				// A read failure is logged and does not throw, so callers may get fewer than eight
				// folders.
				Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ee);
			}
			return tmpFolder.ToArray();
		}

		/// <summary>
		/// Get all the set add-ins in the visio application.
		/// </summary>
		/// <returns>Array containing the information about the settings.</returns>
		protected virtual Addin[] GetAddins()
		{
			string usedKey = @"Software\Microsoft\Visio\Addins";
            // The add-ins key is fixed here and does not follow RegistrySettingsPath.
            return GetCOMAddins(usedKey, new System.EventHandler(addi_Changed));
		}
        
        /// <summary>
		/// Reads the security settings of the visio application.
		/// </summary>
		/// <returns>The security settings.</returns>
        protected virtual Security GetSecurity()
		{
			try
			{
				#region Security
				// Writes the field directly and also returns it. If Read throws, the field keeps
				// its previous value, which after Reload is null.
				_security = Security.Read(this);

				// The handler is attached to Saved, so a saved change drops the cache and the next
				// read reloads it.
				_security.Saved += new EventHandler(_security_Changed);
				// Visio offers all three levels: high, medium and low.
				_security.HighSupport = true;
                _security.MiddleSupport = true;
                _security.LowSupport = true;
				#endregion
            }
			catch(Exception ee)
			{
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ee);
            }
            return _security;
        }

        /// <summary>
        /// Reads the security settings of the visio application that are not shown in the Visio.
        /// </summary>
		/// <returns>The extended security settings.</returns>
        protected virtual ExtendedSecurity4Visio GetExtendedSecurity() 
        {
            object answer = null;

            // Each call builds a new object and subscribes to its Changed event.
            _extendedsecurity = new ExtendedSecurity4Visio();
            _extendedsecurity.Changed += new EventHandler(Extendedsecurity_Changed);

            // NoVBA is inverted: a stored 0 means NoVBA is true and any other number means false.
            // A missing value also gives true.
            answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", "NoVBA");
            if (answer != null)
            {
                byte tmpVal;
                // If parsing fails, tmpVal stays 0. An unreadable value therefore counts as 0.
                byte.TryParse(answer.ToString(), out tmpVal);
                _extendedsecurity.NoVBA = (tmpVal==0);
            }
            else
                _extendedsecurity.NoVBA = true;

            // For this flag and the next three, only a stored 1 means true, an unreadable value
            // means false, and a missing value means true.
            answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", "CreateVBAProjects");
            if (answer != null)
            {
                byte tmpVal;
                byte.TryParse(answer.ToString(), out tmpVal);
                _extendedsecurity.CreateVBAProjects = (tmpVal == 1);
            }
            else
                _extendedsecurity.CreateVBAProjects = true;
            
            answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", "LoadVBAProjectsFromText");
            if (answer != null)
            {
                byte tmpVal;
                byte.TryParse(answer.ToString(), out tmpVal);
                _extendedsecurity.LoadVBAProjectsFromText = (tmpVal == 1);
            }
            else
                _extendedsecurity.LoadVBAProjectsFromText = true;

            answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", "EnableCOMAddIns");
            if (answer != null)
            {
                byte tmpVal;
                byte.TryParse(answer.ToString(), out tmpVal);
                _extendedsecurity.EnableCOMAddIns = (tmpVal == 1);
            }
            else
                _extendedsecurity.EnableCOMAddIns = true;

            answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", "EventsEnabled");
            if (answer != null)
            {
                byte tmpVal;
                byte.TryParse(answer.ToString(), out tmpVal);
                _extendedsecurity.EventsEnabled = (tmpVal == 1);
            }
            else
                _extendedsecurity.EventsEnabled = true;

            // Unlike the flags above, a missing Developer value means false.
            answer = RegFunctions.GetRegistryValue(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", "Developer");
            if (answer != null)
            {
                byte tmpVal;
                byte.TryParse(answer.ToString(), out tmpVal);
                _extendedsecurity.Developer = (tmpVal == 1);
            }
            else
                _extendedsecurity.Developer = false;

            return _extendedsecurity;
        }


        /// <summary>
        /// Reloads settings the of <see cref="Visio2002"/> object.
        /// Changing some setting with "qFixO2K2.Visio2002" will call automatically this function.
        /// </summary>
        public override void Reload()
		{
            // The arrays are cleared before they are dropped, so anyone holding an old array sees
            // only null entries.
            if (_addins != null)
                Array.Clear(_addins, 0, _addins.Length);
            _addins = null;
            if (_folders !=null)
                Array.Clear(_folders, 0, _folders.Length);
			_folders = null;
			_security = null;
			_extendedsecurity = null;
            _disabledelements = null;

            // The caches are dropped before the base reloads, so later reads use the reloaded
            // state.
            base.Reload();
			//Set all the detection nad other base function once again.
			this.SetSupportedProperties();
		}
		/// <summary>
		/// Internal to save settings about the products that the class supports.
		/// </summary>
        protected internal override void SetSupportedProperties()
        { //Set the repairing options for visio.
            // Visio does not call a base SetSupportedProperties, so this feature set is the only
            // one applied.
            this.SetProperties(new SupportedFeatures(true, false, true, true, true, true, true));
        }

        /// <summary>
        /// Repair application with the selected options.
        /// </summary>
        /// <param name="options">Repair options.</param>
        /// <returns>Returns true if it was a success.</returns>
        public virtual bool Repair(RepairOptions options) 
        {
            return RepairSimple(options);
        }
        /// <summary>
        /// Cleans the registry from unnecesery settings from the selected options.
        /// It doesn't delete value from Data subkey because visio does not add this kind of information in the registry.
        /// </summary>
        /// <param name="options">Repair options.</param>
        /// <returns>Returns true if it was a success.</returns>
        private bool RepairSimple(RepairOptions options)
        {
            bool retValue = false;

            // A null options object throws before any registry work starts.
            if (options == null)
                throw new NullReferenceException(strings.T90003);

            RegKeyList list = new RegKeyList();
            try
            {
                if (options.FactorySettings)
                {
                    // A factory reset collects the whole Visio tree, subkeys included. Otherwise
                    // only the Application and Toolbars subkeys selected below are collected.
                    list.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath, true, true));
                }
                else
                {
                    if (options.Options)
                    {
                        list.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + @"\Application", true, true));
                    }
                    if (options.Toolbars)
                    {
                        list.AddRange(RegFunctions.GetRegistryValues(Registry.CurrentUser, this.RegistrySettingsPath + @"\Toolbars", true, true));
                    }
                }
                // The list is never null here, so an empty selection hands an empty list to the
                // delete call.
                retValue = RegFunctions.DelRegistrySubKeys(list, true);
                return retValue;
            }
            catch (Exception ee)
            {
                // Any failure is logged and reported as false.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ee);
                retValue = false;
                return retValue;
            }
            finally
            {
                if (list != null)
                    list.Dispose();
                list = null;
            }
        }

        /// <summary>
        /// Repairs the with installer.
        /// This option only works for user installation and will return an error if for all users installation is run on the PC.
        /// Do not work from version 2003 onwards. Installer cancels this function after few seconds. 
        /// Even if everything is all right it still cancels the repair function.
        /// </summary>
        /// <returns>Returns true if it was a success.</returns>
        public bool RepairWithInstaller(bool delUserSettings) 
        {
            // The constructors already reject major versions below 10, so this branch is never
            // reached through them.
            if (Version.Major == 8)
                throw new NotSupportedException(String.Format(strings.T90002, VersionReader.AppName));
            return Evrefen.Office.Helper.RepairWithInstaller.Start(this, delUserSettings);
        }


        /// <summary>
        /// Raise event when one item is removed from the list.
        /// Set the variable to null so it is reloaded when retrieved again.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _disabledelements_Removed(object sender, System.EventArgs e)
        {
            // Dropping the collection makes the next read of DisabledItems build it again.
            _disabledelements = null;
        }

        private void addi_Changed(object sender, EventArgs e)
        {
            // Any add-in change drops the whole add-in list, so it is read fresh on the next
            // access.
            _addins = null;
        }
        private void fol_Changed(object sender, EventArgs e)
        {
            // Any folder change drops all eight folders, so they are read fresh on the next
            // access.
            _folders = null;
        }
        private void _security_Changed(object sender, EventArgs e)
        {
            // The settings are read again, and the later versions set their security options on
            // them.
            _security = null;
            this.SetSupportedProperties();
        }

        private void Extendedsecurity_Changed(object sender, EventArgs e)
        {
            // Dropping the cache makes the next read of ExtendedSecurity read the registry again.
            _extendedsecurity = null;
        }
		#endregion
	}
}
