/*
 * Manages one user's settings for a single Office product at major version 9 or later, building on
 * the version 8 class it derives from. Add-in lists and security settings are read on first use
 * and kept in private fields. Reload, Dispose and the change handlers set these fields back to
 * null, so the next property read builds them again. Each constructor checks the version and
 * product first, then registers this class's feature flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office
{
	/// <summary>
	/// Represents the methods and properties necessary to manipulate Microsoft Access
	/// </summary>
	public class Access2000 : Access97, Evrefen.Office.ISecuritySupport, Evrefen.Office.IRepairWithInstallerSupport, Evrefen.Office.IRepairSupport
	{
		#region private members

		/// <summary>
		/// Cached add-in list. Null means it has not been built yet or was invalidated by Reload or
		/// Addin_Changed.
		/// </summary>
		private Evrefen.Office.Data.Addin[] _addins;
		/// <summary>
		/// Cached security settings. Null means they must be read again. Reload and
		/// _security_Changed set it to null.
		/// </summary>
		private Evrefen.Office.Data.Security _security;

		#endregion

		#region public members

		public override Evrefen.Office.Data.Addin[] Addins	
		{
			get 
			{
				// If GetAddins fails partway, it still returns a non-null array, so the partial
				// result stays cached until the next Reload or Addin_Changed.
				if (_addins == null)
					_addins = GetAddins();
				return _addins; 
			}
		}

		#region ISecuritySupport

		public virtual Evrefen.Office.Data.Security Security
		{
			get 
			{
				// If Security.Read throws, the field is still null and the call returns null.
				// Nothing is cached, so the next read tries again.
				if (_security == null)
					_security = GetSecurity();
				return (_security);
			}
		}

		#endregion

		#endregion

		#region public methods

		#region .ctor
			
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		public Access2000()
		{
			// A major version below 9, or a reader for another product, throws. The message is
			// built from the class name, the product name and the minimum version 9. A version 8
			// reader, for example, is rejected here.
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Access)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 
					9));
			// Runs only after the guard, so feature flags are never registered for a rejected
			// version.
			SetSupportedProperties();
		}

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="versionReader">User specific version of Microsoft Office.</param>
		public Access2000(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (Version.Major < 9 || VersionReader.Product != OfficeProducts.Access)
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, 
					Enum.GetName(typeof(OfficeProducts), OfficeProducts.Access), 
					9));
			SetSupportedProperties();
		}
		
		/// <summary>
		/// Destructor of the class.
		/// </summary>
		~Access2000()
		{	
			Dispose();
		}

		#region IDisposable

		/// <summary>
		/// Clean up object.
		/// </summary>
		public override void Dispose()
		{
			// Clears the caches and re-registers the feature flags before the base class releases
			// its own state.
			Reload();

			base.Dispose();
		}

		#endregion

		#endregion

		#region GetSetting Methods

		#region IAddinSupport

		/// <summary>
		/// Determine all installed Add-Ins.
		/// </summary>
		/// <returns>Field of <see cref="Evrefen.Office.Data.Addin">Add-Ins</see>.</returns>
		protected override Evrefen.Office.Data.Addin[] GetAddins()
		{
			// Scans the roaming add-in folder first, then the COM add-ins under the registry key.
			// Each COM add-in reports changes to Addin_Changed. On an exception, the add-ins found
			// so far are still returned and the error is traced.
			List<Evrefen.Office.Data.Addin> addins = new List<Evrefen.Office.Data.Addin>();
			string folderPath = null;
			string registrySubKeyCOM = null;

			try 
			{
				folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Addins";
				addins.AddRange(base.GetAddins(folderPath));

				registrySubKeyCOM = @"Software\Microsoft\Office\Access\Addins";
				addins.AddRange(this.GetCOMAddins(registrySubKeyCOM, new EventHandler(this.Addin_Changed)));

			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return addins.ToArray();
		}

		#endregion

		public override void Reload()
		{
			// Clears the entries as well as dropping the array, so anyone still holding the old
			// array sees null entries.
			if (_addins != null)
				Array.Clear(_addins, 0, _addins.Length);
			_addins = null;
			_security = null;

			// The flags are set again after the base reload so that this class's values win.
			base.Reload ();
			SetSupportedProperties();
		}

		#region internals

		/// <summary>
		/// Set supported properties.
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			base.SetSupportedProperties();

			// This set differs from Excel2000's only in the third flag, which is false here.
			SetProperties(new SupportedFeatures(true, true, false, true, true, true, false));
		}

		#endregion

		#region IRepairWithInstallerSupport, IRepairSupport

		public bool RepairWithInstaller(bool delUserSettings)
		{
			if (Version.Major == 8)
				throw new NotSupportedException(string.Format(strings.T90002, VersionReader.AppName));
			// Hands the component and the flag to the installer helper and returns its result
			// unchanged.
			return Evrefen.Office.Helper.RepairWithInstaller.Start(this, delUserSettings); 
		}
		#endregion

		#region privates
		#region ISecuritySupport

		/// <summary>
		/// Read or load security settings.
		/// </summary>
		/// <returns>Returns <see cref="Evrefen.Office.Data.Security">security</see>.</returns>
		protected virtual Evrefen.Office.Data.Security GetSecurity()
		{
			try 
			{
				// Saved is hooked so that a saved change drops the cache, and the next Security
				// read loads fresh values. All four support levels are enabled.
				_security = Evrefen.Office.Data.Security.Read(this);
				_security.Saved += new EventHandler(this._security_Changed);
				_security.HighSupport = true;
				_security.MiddleSupport = true;
				_security.LowSupport = true;
				_security.DontTrustInstalledFilesSupport = true;
			}
			catch (Exception ex) 
			{  
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return _security;
		}
		#endregion

		#region EventHandlers

		private void _security_Changed(object sender, EventArgs e)
		{
			// The settings are read again, and the later versions set their security options on
			// them.
			_security = null;
			SetSupportedProperties();
		}
		#endregion
		#endregion

		#region internal members

		/// <summary>
		/// Command when <see cref="Evrefen.Office.Data.Addin">Addins</see> changed. 
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Arguments.</param>
		protected internal void Addin_Changed(object sender, EventArgs e)
		{
			// Dropping the cache makes the next Addins read scan again.
			_addins = null;
		}

		#endregion
		#endregion
		#endregion
	}
}
