namespace Evrefen.Office.Data
{
	using Microsoft.Win32;
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Macro security and trust settings of an Office program, kept in
	/// HKCU\&lt;RegistrySettingsPath&gt;\Security. Every property set is written at once and raises Saved.
	/// </summary>
	[Serializable()]
	public sealed class Security
	{
		/// <summary>
		/// Raised after a value was written to the registry.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Saved;

		#region vars

		[NonSerialized]
		IOfficeComponent _component;
		SecurityLevel _level = SecurityLevel.High;
		bool _accessvbom;
		bool _donttrustinstalledfiles = true;
		bool _requireaddsign;
		bool _notbpromptunsignedaddin;
		bool _disablealladdins;

		bool _veryhighsupport;
		bool _highsupport = true;
		bool _middlesupport = true;
		bool _lowsupport = true;
		bool _accessvbomsupport;
		bool _donttrustinstalledfilessupport;
		bool _extendedsecuritysupport;

		#endregion

		#region properties

		/// <summary>
		/// Macro security level: "Level" up to Office 2003, "VBAWarnings" from Office 2007 on
		/// (1 = low, 2 = middle, 3 = high, 4 = very high).
		/// </summary>
		public SecurityLevel Level
		{
			get { return _level; }
			set
			{
				_level = value;
				Write(LevelValueName(_component), LevelToRegistry(value));
			}
		}

		/// <summary>
		/// Trust access to the Visual Basic project ("AccessVBOM" = 1).
		/// </summary>
		public bool AccessVBOM
		{
			get { return _accessvbom; }
			set
			{
				_accessvbom = value;
				Write("AccessVBOM", value ? 1 : 0);
			}
		}

		/// <summary>
		/// True when installed add-ins and templates are trusted, as the "trust add-ins" check box shows it:
		/// written as "DontTrustInstalledFiles" = 0, false as 1.
		/// </summary>
		public bool DontTrustInstalledFiles
		{
			get { return _donttrustinstalledfiles; }
			set
			{
				_donttrustinstalledfiles = value;
				Write("DontTrustInstalledFiles", value ? 0 : 1);
			}
		}

		/// <summary>
		/// Add-ins must be signed by a trusted publisher ("RequireAddinSig").
		/// </summary>
		public bool RequireAddSign
		{
			get { return _requireaddsign; }
			set
			{
				_requireaddsign = value;
				Write("RequireAddinSig", value ? 1 : 0);
			}
		}

		/// <summary>
		/// No notification bar for unsigned add-ins ("NoTBPromptUnsignedAddin").
		/// </summary>
		public bool NoTBPromptUnsignedAddin
		{
			get { return _notbpromptunsignedaddin; }
			set
			{
				_notbpromptunsignedaddin = value;
				Write("NoTBPromptUnsignedAddin", value ? 1 : 0);
			}
		}

		/// <summary>
		/// All application add-ins are disabled ("DisableAllAddins").
		/// </summary>
		public bool DisableAllAddins
		{
			get { return _disablealladdins; }
			set
			{
				_disablealladdins = value;
				Write("DisableAllAddins", value ? 1 : 0);
			}
		}

		public bool VeryHighSupport
		{
			get { return _veryhighsupport; }
			set { _veryhighsupport = value; }
		}

		public bool HighSupport
		{
			get { return _highsupport; }
			set { _highsupport = value; }
		}

		public bool MiddleSupport
		{
			get { return _middlesupport; }
			set { _middlesupport = value; }
		}

		public bool LowSupport
		{
			get { return _lowsupport; }
			set { _lowsupport = value; }
		}

		public bool AccessVBOMSupport
		{
			get { return _accessvbomsupport; }
			set { _accessvbomsupport = value; }
		}

		public bool DontTrustInstalledFilesSupport
		{
			get { return _donttrustinstalledfilessupport; }
			set { _donttrustinstalledfilessupport = value; }
		}

		public bool ExtendedSecuritySupport
		{
			get { return _extendedsecuritysupport; }
			set { _extendedsecuritysupport = value; }
		}

		#endregion

		#region Read / SetStandard

		/// <summary>
		/// Reads the security settings of the component from the registry.
		/// </summary>
		public static Security Read(IOfficeComponent component)
		{
			return Read(component, true);
		}

		/// <summary>
		/// Creates the security settings of the component; with readRegistry false (a product that
		/// is not installed) the defaults are kept and nothing is read.
		/// </summary>
		public static Security Read(IOfficeComponent component, bool readRegistry)
		{
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			Security security = new Security();
			security._component = component;
			if (!readRegistry)
			{
				return security;
			}
			if (component.VersionReader == null)
			{
				throw new NullReferenceException(strings.T90000);
			}

			string subKey = component.RegistrySettingsPath + "\\Security";
			object value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, LevelValueName(component));
			if (value != null)
			{
				security._level = LevelFromRegistry(ToInt(value));
			}
			value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, "AccessVBOM");
			security._accessvbom = value != null && ToInt(value) == 1;
			value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, "DontTrustInstalledFiles");
			security._donttrustinstalledfiles = value == null || ToInt(value) == 0;
			value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, "RequireAddinSig");
			security._requireaddsign = value != null && ToInt(value) == 1;
			value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, "NoTBPromptUnsignedAddin");
			security._notbpromptunsignedaddin = value != null && ToInt(value) == 1;
			value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, "DisableAllAddins");
			security._disablealladdins = value != null && ToInt(value) == 1;
			return security;
		}

		/// <summary>
		/// Deletes the security values of the component, so the program uses its defaults again.
		/// </summary>
		/// <returns>True if successful, otherwise false.</returns>
		public static bool SetStandard(IOfficeComponent component)
		{
			bool ret = false;
			try
			{
				if (component == null)
				{
					throw new NullReferenceException(strings.T90005);
				}
				string subKey = component.RegistrySettingsPath + "\\Security";
				foreach (string valueName in new string[] { LevelValueName(component), "AccessVBOM", "DontTrustInstalledFiles",
					"RequireAddinSig", "NoTBPromptUnsignedAddin", "DisableAllAddins" })
				{
					ret = component.RegFunctions.DelRegistryValue(Registry.CurrentUser, subKey, valueName) || ret;
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
			return ret;
		}

		#endregion

		#region privates

		void Write(string valueName, int value)
		{
			if (_component == null || _component.VersionReader == null)
			{
				return;
			}
			try
			{
				if (_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Security", valueName, value))
				{
					EventHandler saved = Saved;
					if (saved != null)
					{
						saved(this, EventArgs.Empty);
					}
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
		}

		static string LevelValueName(IOfficeComponent component)
		{
			return component != null && component.Version != null && component.Version.Major >= 12 ? "VBAWarnings" : "Level";
		}

		static int LevelToRegistry(SecurityLevel level)
		{
			switch (level)
			{
				case SecurityLevel.Low:
					return 1;
				case SecurityLevel.Middle:
					return 2;
				case SecurityLevel.VeryHigh:
					return 4;
				default:
					return 3;
			}
		}

		static SecurityLevel LevelFromRegistry(int value)
		{
			switch (value)
			{
				case 1:
					return SecurityLevel.Low;
				case 2:
					return SecurityLevel.Middle;
				case 4:
					return SecurityLevel.VeryHigh;
				default:
					return SecurityLevel.High;
			}
		}

		static int ToInt(object value)
		{
			int result;
			int.TryParse(value.ToString(), out result);
			return result;
		}

		#endregion
	}
}
