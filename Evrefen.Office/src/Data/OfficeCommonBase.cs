using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace Evrefen.Office.Data
{
	/// <summary>
	/// Class OfficeCommon
	/// </summary>
	[Serializable]
	public class OfficeCommonBase
	{
		#region internal classes
		protected class CommonRegistrySettings
		{
			/// <summary>
			/// These are value names under the Office registry keys, shared by the base and derived
			/// readers and writers.
			/// </summary>
			internal static string ADAPTIVEMENUS		= "AdaptiveMenus";
			internal static string AUTOEXPANDMENUS		= "AutoExpandMenus";
			internal static string ANIMATION			= "Animation";
			internal static string BTNSIZE				= "BtnSize";
			internal static string DISABLEALLACTIVEX	= "DisableAllActiveX";
			internal static string UFICONTROLS			= "UFIControls";
		}
		#endregion
		#region fields
		/// <summary>
		/// The component supplies the registry access, the settings path and the Office version
		/// used by every read and write.
		/// </summary>
		protected IOfficeComponent _component;
		private bool _largesymbols;
		private MenuAnimation _menuanimation;
		#endregion
		#region events
		// ---------------- events ---------------------------------------------

		/// <summary>Large symbols option changed</summary>
		public event EventHandler LargeSymbolsChanged;
		/// <summary>Menu animation value changed</summary>
		public event EventHandler MenuAnimationChanged;
		#endregion
		// ---------------- methodes -------------------------------------------
		private void OnLargeSymbolsChanged(EventArgs e)
		{
			if (LargeSymbolsChanged != null)
			{
				// Handlers are marshalled to their owning thread when required. Exceptions are
				// swallowed so one failing handler does not stop the others.
				foreach(EventHandler h in LargeSymbolsChanged.GetInvocationList())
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
		private void OnMenuAnimationChanged(EventArgs e)
		{
			if (MenuAnimationChanged != null)
			{
				foreach(EventHandler h in MenuAnimationChanged.GetInvocationList())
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
		#region properties
		/// <summary>Large symbols</summary>
		public bool LargeSymbols
		{
			set
			{
				_largesymbols = value;
				SetLargeSymbols();
			}
			get { return _largesymbols; }
		}
		/// <summary>Menu animation</summary>
		public MenuAnimation MenuAnimation
		{
			set { _menuanimation = value;SetMenuAnimation(); }
			get { return _menuanimation; }
		}
		#endregion
		/// <summary>
		/// The animation and button size are loaded from the registry as part of construction, so
		/// the component must be non-null with usable RegFunctions.
		/// </summary>
		protected internal OfficeCommonBase(IOfficeComponent component)
		{
			_component = component;
			Read();
		}
		/// <summary>
		/// This method is static and is using a global OfficeComponent class which provides the paths of office installation
		/// and product version. All necessary datas will be collected under this methode and returend as instance of OfficeCommonBase class.
		/// </summary>
		/// <exception cref="System.UnauthorizedAccessException">This exception will be thrown if the runtime account have no rights to
		/// read the registry entries under local current user key.</exception>
		/// <returns>An instance of OfficeCommonBase class.</returns>
		public static OfficeCommonBase Read(IOfficeComponent component)
		{
			return new OfficeCommonBase(component);
		}
		/// <summary>
		/// reads the registry settings
		/// </summary>
		public void Read()
		{
			object tmp = _component.RegFunctions.GetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.ANIMATION);
			// if set, use readen global value
			if (tmp != null)
			{
				try
				{
					// A missing value, a non-int value, or a number outside 0-4 is treated as
					// SystemDefault.
					switch((int)tmp)
					{
						case 0:
							_menuanimation = MenuAnimation.SystemDefault;
							break;
						case 1:
							_menuanimation = MenuAnimation.Random;
							break;
						case 2:
							_menuanimation = MenuAnimation.Unfold;
							break;
						case 3:
							_menuanimation = MenuAnimation.Slide;
							break;
						case 4:
							_menuanimation = MenuAnimation.Fade;
							break;
						default:
							_menuanimation = MenuAnimation.SystemDefault;
							break;
					}
				}
				catch
				{
					_menuanimation = MenuAnimation.SystemDefault;
				}
			}
			else
			{
				_menuanimation = MenuAnimation.SystemDefault;
			}

			tmp = _component.RegFunctions.GetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.BTNSIZE);
			// if set, use readen global value
			if (tmp != null)
			{
				try
				{
					// Only the value 1 means large icons. A missing value, any other number or a
					// non-int value means small icons.
					switch((int)tmp)
					{
						case 0:
							_largesymbols = false;
							break;
						case 1:
							_largesymbols = true;
							break;
						default:
							_largesymbols = false;
							break;
					}
				}
				catch
				{
					_largesymbols = false;
				}
			}
			else
			{
				_largesymbols = false;
			}
		}
		public void SetLargeSymbols()
		{
			_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.BTNSIZE, LargeSymbols ? 1 : 0);
			OnLargeSymbolsChanged(EventArgs.Empty);
		}
		public void SetMenuAnimation()
		{
			// SystemDefault is stored by deleting the value rather than writing 0, so Office falls
			// back to its own default.
			if (this.MenuAnimation == MenuAnimation.SystemDefault)
			{
				_component.RegFunctions.DelRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.ANIMATION);
			}
			else
			{
				// This writes the enum's numeric value, which relies on Random, Unfold, Slide and
				// Fade having the numbers 1-4 that Read decodes.
				_component.RegFunctions.SetRegistryValue(Registry.CurrentUser, _component.RegistrySettingsPath + "\\Common\\Toolbars", CommonRegistrySettings.ANIMATION, (int)this.MenuAnimation);
			}
			OnMenuAnimationChanged(EventArgs.Empty);
		}
	}
}
