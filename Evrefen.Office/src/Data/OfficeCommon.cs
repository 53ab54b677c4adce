using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Office.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office.Data
{
	/// <summary>
	/// Class for OfficeCommon information
	/// </summary>
	[Serializable]
	public sealed class OfficeCommon : OfficeCommonBase
	{
		// ---------------- fields ---------------------------------------------
		private bool _adaptivemenu;
		/// <summary>
		/// Each backing field is filled by the static Read and written back by the matching Set
		/// method. Assigning through a property writes the registry at once.
		/// </summary>
		private bool _autoexpandmenus;
		private bool _isctfmonactive;
		private bool _securedmode;
		private bool _disable_all_controls_without_notice;
		private UFIControlSettings _activexcontrol;
		// ---------------- events ---------------------------------------------

		/// <summary>AutoExpand menu option changed</summary>
		public event EventHandler AutoExpandMenusChanged;
		/// <summary>Adaptive menues changed</summary>
		public event EventHandler AdaptiveMenuChanged;
		/// <summary>CTF monitor value changed</summary>
		public event EventHandler IsCTFMonActiveChanged;
		/// <summary>Secured Mode value changed</summary>
		public event EventHandler SecuredModeChanged;
		/// <summary>DisableAllControlsWithoutNotice flag changed</summary>
		public event EventHandler DisableAllControlsWithoutNoticeChanged;
		/// <summary>UFIControls value changed</summary>
		public event EventHandler ActiveXControlChanged;
		// ---------------- properties -----------------------------------------

		/// <summary>Menu expanded after a short moment</summary>
		public bool AutoExpandMenus
		{
			// Assigning the value writes it to the registry and raises AutoExpandMenusChanged,
			// even when the value is unchanged.
			set
			{
				_autoexpandmenus = value;
				SetAutoExpandMenus();
			}
			get { return _autoexpandmenus; }
		}
		/// <summary>Adaptive menues</summary>
		public bool AdaptiveMenu
		{
			// Assigning the value writes it to the registry and raises AdaptiveMenuChanged, even
			// when the value is unchanged.
			set
			{
				_adaptivemenu = value;
				SetAdaptiveMenu();
			}
			get { return _adaptivemenu; }
		}
		/// <summary>CTFMonitor</summary>
		public bool IsCTFMonActive
		{
			// Assigning the value starts or stops ctfmon at once. CTFMon may then overwrite the
			// field with the value it actually reached.
			set
			{
				_isctfmonactive = value;
				CTFMon(_isctfmonactive);
			}
			get { return _isctfmonactive; }
		}
		/// <summary>Secured Mode, for microsoft controls</summary>
		public bool SecuredMode
		{
			// SecuredMode and ActiveXControl are stored together as one registry value, so
			// changing either one rewrites it.
			set
			{
				_securedmode = value;
				SetUFIControls();
			}
			get { return _securedmode; }
		}
		/// <summary>DisableAllControlsWithoutNotice, for microsoft controls</summary>
		public bool DisableAllControlsWithoutNotice
		{
			// This has no effect on Office versions with major version 11 or lower, but the field
			// still changes.
			set
			{
				_disable_all_controls_without_notice = value;
				SetDisableAllActiveX();
			}
			get { return _disable_all_controls_without_notice; }
		}
		/// <summary>UFIControls, for microsoft controls</summary>
		public UFIControlSettings ActiveXControl
		{
			set
			{
				_activexcontrol = value;
				SetUFIControls();
			}
			get { return _activexcontrol; }
		}
		// ---------------- methodes -------------------------------------------
		private void OnAutoExpandMenusChanged(EventArgs e)
		{
			// Each handler is called on its own. A handler whose target is a control living on
			// another thread is marshalled with Invoke, which blocks until that handler returns.
			// An exception from one handler is swallowed so the remaining handlers still run.
			if (AutoExpandMenusChanged != null)
			{
				foreach(EventHandler h in AutoExpandMenusChanged.GetInvocationList())
				{
					ISynchronizeInvoke x = h.Target as ISynchronizeInvoke;
					try
					{
						if ((x != null) && x.InvokeRequired)
						{
							x.Invoke(h,new object[]{this,e});
						}
						else
						{				
							h(this,e);
						}
					}
					catch {}
				}
			}
		}
		private void OnAdaptiveMenuChanged(EventArgs e)
		{
			if (AdaptiveMenuChanged != null)
			{
				foreach(EventHandler h in AdaptiveMenuChanged.GetInvocationList())
				{
					ISynchronizeInvoke x = h.Target as ISynchronizeInvoke;
					try
					{
						if ((x != null) && x.InvokeRequired)
						{
							x.Invoke(h,new object[]{this,e});
						}
						else
						{				
							h(this,e);
						}
					}
					catch {}
				}
			}
		}
		private void OnIsCTFMonActiveChanged(EventArgs e)
		{
			if (IsCTFMonActiveChanged != null)
			{
				foreach(EventHandler h in IsCTFMonActiveChanged.GetInvocationList())
				{
					ISynchronizeInvoke x = h.Target as ISynchronizeInvoke;
					try
					{
						if ((x != null) && x.InvokeRequired)
						{
							x.Invoke(h,new object[]{this,e});
						}
						else
						{				
							h(this,e);
						}
					}
					catch {}
				}
			}
		}
		private void OnSecuredModeChanged(EventArgs e)
		{
			if (SecuredModeChanged != null)
			{
				foreach(EventHandler h in SecuredModeChanged.GetInvocationList())
				{
					ISynchronizeInvoke x = h.Target as ISynchronizeInvoke;
					try
					{
						if ((x != null) && x.InvokeRequired)
						{
							x.Invoke(h,new object[]{this,e});
						}
						else
						{				
							h(this,e);
						}
					}
					catch {}
				}
			}
		}
		private void OnDisableAllControlsWithoutNoticeChanged(EventArgs e)
		{
			if (DisableAllControlsWithoutNoticeChanged != null)
			{
				foreach(EventHandler h in DisableAllControlsWithoutNoticeChanged.GetInvocationList())
				{
					ISynchronizeInvoke x = h.Target as ISynchronizeInvoke;
					try
					{
						if ((x != null) && x.InvokeRequired)
						{
							x.Invoke(h,new object[]{this,e});
						}
						else
						{				
							h(this,e);
						}
					}
					catch {}
				}
			}
		}
		private void OnActiveXControlChanged(EventArgs e)
		{
			if (ActiveXControlChanged != null)
			{
				foreach(EventHandler h in ActiveXControlChanged.GetInvocationList())
				{
					ISynchronizeInvoke x = h.Target as ISynchronizeInvoke;
					try
					{
						if ((x != null) && x.InvokeRequired)
						{
							x.Invoke(h,new object[]{this,e});
						}
						else
						{				
							h(this,e);
						}
					}
					catch {}
				}
			}
		}
		/// <summary>
		/// The base constructor already reads the animation and button size values.
		/// </summary>
		private OfficeCommon(IOfficeComponent component) : base(component)
		{
			// intentially is empty	
		}
		/// <summary>
		/// This method is static and is using a global OfficeComponent class which provides the paths of office installation
		/// and product version. All necessary datas will be collected under this methode and returend as instance of OfficeCommon class.
		/// </summary>
		/// <exception cref="System.NotSupportedException">This exception is thrown if the office product is not supported.</exception>
		/// <exception cref="System.UnauthorizedAccessException">This exception will be thrown if the runtime account have no rights to
		/// read the registry entries under local current user key.</exception>
		/// <returns>An instance of OfficeCommon class.</returns>
		public static OfficeCommon Read(IOfficeComponent component)
		{
			OfficeCommon x = null;
			object tmp = null;

			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			// if not the right product, throw exception
			if(component.VersionReader.Product != OfficeProducts.Office)
			{
				throw new NotSupportedException(string.Format(strings.T90002, component.VersionReader.FullAppName));
			}
			// wrap in try catch to finaly cleanup allocated resources
			try
			{
				// The base constructor already called Read, so the call below reads the same
				// values a second time.
				x = new OfficeCommon(component);
				// load the common informations
				x.Read();
				// need for office 2000 or higher
				if (component.Version.Major > 8)
				{
					// A value that is missing, or is not an int so the cast throws, leaves
					// adaptive menus off.
					tmp = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.ADAPTIVEMENUS);
					// if not set, use default value = false
					if (tmp != null)
					{
						try
						{
							// The registry value is inverted: 0 means adaptive menus are on and 1
							// means they are off. SetAdaptiveMenu writes it the same way.
							switch((int)tmp)
							{
								case 0:
									x._adaptivemenu = true;
									break;
								case 1:
									x._adaptivemenu = false;
									break;
								default:
									x._adaptivemenu = false;
									break;
							}
						}
						catch
						{
							x._adaptivemenu = false;
						}
					}
					else
					{
						x._adaptivemenu = false;
					}
					tmp = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.AUTOEXPANDMENUS);
					// if not set, use default value = false
					if (tmp != null)
					{
						try
						{
							switch((int)tmp)
							{
								case 0:
									x._autoexpandmenus = false;
									break;
								case 1:
									x._autoexpandmenus = true;
									break;
								default:
									x._autoexpandmenus = false;
									break;
							}
						}
						catch
						{
							x._autoexpandmenus = false;
						}
					}
					else
					{
						x._autoexpandmenus = false;
					}

					// read ctf monitor status
					try
					{
						// The flag is only ever set to true here. If no ctfmon process is found,
						// or the lookup fails, it keeps its default of false.
						Process[] g = Processing.GetProcesses("ctfmon");
						if (g != null && g.Length > 0)
						{
							x._isctfmonactive = true;
						}
					}
					catch(Exception ex)
					{
						Trace.WriteLine(null, TraceLevel.Error, ex);
					}
				}
				// need for office 2007 or higher
				if (component.Version.Major > 11)
				{
					// This value lives under the shared Office key, not under the version-specific
					// settings path.
					tmp = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS);
					// if not set, use default value
					if (tmp != null)
					{
						try
						{
							// The stored value packs two settings. Values 1-2 mean all controls,
							// 3-4 mean prompting for UFI controls, and 5-6 mean prompting for all
							// controls. An even value also sets secured mode. SetUFIControls
							// writes the same table.
							switch((int)tmp)
							{
								case 1:
									x._activexcontrol = UFIControlSettings.ActivateAllControlsWithoutConstrains;
									break;
								case 2:
									x._activexcontrol = UFIControlSettings.ActivateAllControlsWithoutConstrains;
									x._securedmode = true;
									break;
								case 3:
									x._activexcontrol = UFIControlSettings.PromptBeforeActivateUFIControls;
									break;
								case 4:
									x._activexcontrol = UFIControlSettings.PromptBeforeActivateUFIControls;
									x._securedmode = true;
									break;
								case 5:
									x._activexcontrol = UFIControlSettings.PromptBeforeActivateControls;
									break;
								case 6:
									x._activexcontrol = UFIControlSettings.PromptBeforeActivateControls;
									x._securedmode = true;
									break;
								default:
									// Any unknown value falls back to the most restrictive pair:
									// prompt for all controls, with secured mode on.
									x._activexcontrol = UFIControlSettings.PromptBeforeActivateControls;
									x._securedmode = true;
									break;
							}
						}
						catch
						{
							x._activexcontrol = UFIControlSettings.PromptBeforeActivateControls;
							x._securedmode = true;
						}
					}
					else
					{
						x._activexcontrol = UFIControlSettings.PromptBeforeActivateControls;
						x._securedmode = true;
					}

					tmp = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.DISABLEALLACTIVEX);
					// if not set, use default value = false
					if (tmp != null)
					{
						// A value that is not an int falls into the empty catch and leaves the
						// field at false.
						try
						{
							switch((int)tmp)
							{
								case 1:
									x._disable_all_controls_without_notice = true;
									break;
								default:
									x._disable_all_controls_without_notice = false;
									break;
							}
						}
						catch{}
					}
					else
					{
						x._disable_all_controls_without_notice = false;
					}
				}
			}
			catch(Exception ex)
			{
				// Exceptions reach the caller with the stack trace reset to this point.
				throw ex;
			}
			finally
			{
				tmp = null;
				GC.Collect();
			}
			return x;
		}
		/// <summary>
		/// Save all setting values under registry
		/// </summary>
		/// <returns>bool</returns>
		public bool SaveAll()
		{
			// Every setter raises its changed event, so saving raises six events. The result is
			// always true.
			SetAdaptiveMenu();
			SetAutoExpandMenus();
			SetLargeSymbols();
			SetMenuAnimation();
			SetDisableAllActiveX();
			SetUFIControls();
			return true;
		}
		/// <summary>
		/// Enable/Disable the CTF Monitor
		/// </summary>
		/// <param name="enable">bool flag to enable or disable CTF Monitor</param>
		public bool CTFMon(bool enable)
		{
			Process p	= null;
			bool result	= false;
			string arg	= "/s ";

			try
			{
				ProcessStartInfo psi;

				// Disabling kills all running ctfmon instances first. A failure to kill one is
				// traced, and the next instance is still tried.
				if (!enable)
				{
					// if ctfmon exists, kill it.
					Process[] running = Processing.GetProcesses("ctfmon");
					if (running != null && running.Length > 0)
					{
						foreach (Process k in running)
						{
							try
							{
								k.Kill();
							}
							catch (Exception ex)
							{
								Trace.WriteLine(null, TraceLevel.Error, ex);
							}
						}
					}
					arg = "/u ";
				}

				// get reg pointer for: msimtf.dll
				psi = new ProcessStartInfo(System.Environment.SystemDirectory + "\\regsvr32.exe");
				psi.UseShellExecute = false;
				psi.Arguments = arg + "/s msimtf.dll";
				Processing.ProgramStart(psi);
				Trace.WriteLine(null, TraceLevel.Verbose, psi.ToString());

				// get reg pointer for: msctf.dll
				psi.Arguments = arg + "/s msctf.dll";
				Processing.ProgramStart(psi);
				Trace.WriteLine(null, TraceLevel.Verbose, psi.ToString());

				// get reg pointer for: msctfp.dll
				psi.Arguments = arg + "/s msctfp.dll";
				Processing.ProgramStart(psi);
				Trace.WriteLine(null, TraceLevel.Verbose, psi.ToString());

				// On disable, success means the autostart entry was deleted. The flag is set to
				// the opposite, so it stays true if the deletion failed.
				if (!enable)
				{
					// delete autostart entry for ctfmon.exe
					result = _component.RegFunctions.DelRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Run", "CTFMON.EXE");
					_isctfmonactive = !result;
				}
				else
				{
					// start ctfmon.exe, and store process pointer in p
					psi.FileName = System.Environment.SystemDirectory + "\\ctfmon.exe";
					psi.Arguments = null;
					p = Processing.ProgramStart(psi);
					// Here enable is always true, so only the first branch can apply. Success
					// means a ctfmon process object was returned.
					if (enable && p != null)
					{
						result = true;
					}
					else if (!enable && p == null)
					{
						result = true;
					}
					_isctfmonactive = result;
				}
				Trace.WriteLine(null, TraceLevel.Verbose, string.Format("CTFMon: {0}", _isctfmonactive));
				// The event is raised on both paths, even if the state did not change.
				OnIsCTFMonActiveChanged(EventArgs.Empty);
			}
			catch(Exception e)
			{
				throw e;
			}
			return result;
		}

		/// <summary>
		/// Enable/disable adaptive menues option under registry
		/// </summary>
		public void SetAdaptiveMenu()
		{
			// The value is stored inverted (on = 0, off = 1), matching how the static Read decodes
			// it.
			_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.ADAPTIVEMENUS, AdaptiveMenu ? 0 : 1);
			OnAdaptiveMenuChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Enable/disable auto expand menus option under registry
		/// </summary>
		public void SetAutoExpandMenus()
		{
			_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.AUTOEXPANDMENUS, AutoExpandMenus ? 1 : 0);
			OnAutoExpandMenusChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Set microsoft control UFI security settings
		/// </summary>
		public void SetUFIControls()
		{
			// only used from office 2007 up
			if (!(_component.Version.Major > 11))
			{
				return;
			}
			// activate all controls, no constrains
			if (this.ActiveXControl == UFIControlSettings.ActivateAllControlsWithoutConstrains && this.SecuredMode == false)
			{
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS, 1);
			}
				// activate all controls, no constrains
			else if (this.ActiveXControl == UFIControlSettings.ActivateAllControlsWithoutConstrains && this.SecuredMode == true)
			{
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS, 2);
			}
				// activate UFI controls when prompted
			else if (this.ActiveXControl == UFIControlSettings.PromptBeforeActivateUFIControls && this.SecuredMode == false)
			{
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS, 3);
			}
				// activate UFI controls when prompted
			else if (this.ActiveXControl == UFIControlSettings.PromptBeforeActivateUFIControls && this.SecuredMode == true)
			{
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS, 4);
			}
				// activate all controls when prompted
			else if (this.ActiveXControl == UFIControlSettings.PromptBeforeActivateControls && this.SecuredMode == false)
			{
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS, 5);
			}
				// activate all controls when prompted
			else if (this.ActiveXControl == UFIControlSettings.PromptBeforeActivateControls && this.SecuredMode == true)
			{
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.UFICONTROLS, 6);
			}
			// The event is raised even when the setting matched no branch and nothing was written.
			OnActiveXControlChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Disable all microsoft controls
		/// </summary>
		public void SetDisableAllActiveX()
		{
			// only used from office 2007 up
			if (!(_component.Version.Major > 11))
			{
				return;
			}
			_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\Common\Security", CommonRegistrySettings.DISABLEALLACTIVEX, DisableAllControlsWithoutNotice ? 1 : 0);
			OnDisableAllControlsWithoutNoticeChanged(EventArgs.Empty);
		}
	}
}
