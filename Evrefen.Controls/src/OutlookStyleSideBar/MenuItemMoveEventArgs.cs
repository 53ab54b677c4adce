using System;

namespace Evrefen.Controls.OutlookStyleSideBar
{
	/// <summary>
	/// Specifies the arguments for the menu item move event.
	/// </summary>
	internal class MenuItemMoveEventArgs : EventArgs
	{
		/// <summary>
		/// Indicates movement direction.
		/// </summary>
		private MoveType _movetype;

		#region Public Properties
		/// <summary>
		/// Gets the move direction.
		/// </summary>
		internal MoveType MoveType
		{
			// Read-only; the direction is fixed when the instance is created.
			get
			{
				return _movetype;
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="MenuItemMoveEventArgs"/> class.
		/// </summary>
		/// <param name="moveType">Type of the move.</param>
		internal MenuItemMoveEventArgs(MoveType moveType)
		{
			// The direction is stored once here and never changes afterwards.
			_movetype = moveType;
		}
		#endregion
	}
}
