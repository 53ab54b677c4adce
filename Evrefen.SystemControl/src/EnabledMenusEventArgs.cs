using System;

namespace Evrefen.SystemControl
{
	/// <summary>
	/// Event data for enabling or disabling sub menus
	/// </summary>
	[Serializable]
	public class EnabledMenusEventArgs : EventArgs<bool>
	{
		/// <summary>
		/// The sub menu this event refers to; the enable flag is carried by the base value.
		/// </summary>
		private readonly SubMenu _subMenus;

		/// <summary>
		/// c'tor
		/// </summary>
		/// <param name="subMenu"></param>
		/// <param name="enable"></param>
		public EnabledMenusEventArgs(SubMenu subMenu, bool enable)
			: base(enable)
		{
			_subMenus = subMenu;
		}

		/// <summary>
		/// Display the used sub menu
		/// </summary>
		public SubMenu SubMenus
		{
			get { return _subMenus; }
		}
	}
}
