/*
 * Declares a control's paired loading and warning events, its Frame, a column sorter and a way to
 * set the file view.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;

using Evrefen.Common.ColumnSorter;

namespace Evrefen.IDeviceManager.Controls
{
	using EventHandler = EventHandler<EventArgs<string>>;

	public interface IBaseUserControl
	{
		/// <summary>
		/// The alias above gives Loading a string-typed event argument, while Loaded uses plain
		/// System.EventHandler.
		/// </summary>
		event EventHandler Loading;
		event System.EventHandler Loaded;

		event EventHandler ShowNonJailbreakWarning;
		event System.EventHandler HideNonJailbreakWarning;

		Frame Frame { get; set; }

		ListViewColumnSorter Sorter { get; }

		void SetFileView(View view);
	}
}
