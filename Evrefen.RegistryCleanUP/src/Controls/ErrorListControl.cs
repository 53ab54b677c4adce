/*
 * Shows registry error entries as one collapsible group per package, where a package is every
 * entry sharing a PackageGuid, and splits the packages into pages of MAXLISTENTRIES. Add stores
 * the entries in _regKeyExList, filtering them by category in category mode. It then resets the
 * page, rebuilds the page menu and calls FillList, which turns the current page into group items
 * with tri-state checkboxes. Expanding a group builds its detail rows, and checkbox changes write
 * the Delete flags back into the shared RegKeyEx objects, which GetSelectedRegKeyExList later
 * collects. Hovering switches which ignore entry the context menu shows, and those entries raise
 * ItemToExcetionList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry.Data;
using Evrefen.RegistryCleanUP.Resources;

namespace Evrefen.RegistryCleanUP.Controls
{
	public partial class ErrorListControl : UserControl
	{
		/// <summary>
		/// Static, so FillList calls on every instance of this control share one lock. Monitor
		/// locks are reentrant, so a FillList reached again on the same thread through
		/// Application.DoEvents is not blocked by it.
		/// </summary>
		private static readonly object _generalLockObject = new object();

		#region Constants

		/// <summary>
		/// Counts packages (distinct PackageGuids) per page, not single entries. For example, 250
		/// packages give pages of 100, 100 and 50 groups.
		/// </summary>
		private const int MAXLISTENTRIES = 100;

		#endregion

		#region Private fields

		/// <summary>
		/// Every entry the control shows, across all pages. The Delete flag of each entry holds its
		/// selection state.
		/// </summary>
		private RegKeyExList _regKeyExList;
		/// <summary>
		/// Set only when Add runs in category mode with a non-null category.
		/// </summary>
		private Category _category;

		/// <summary>
		/// The detail container most recently built by expanding a group. SetDefaultTexts,
		/// GetListViewGroup and the listview-item ignore menu all work on this one container.
		/// </summary>
		private CollapsibleListViewContainer _colListViewContainer;

		private bool _categoryModus;

		/// <summary>
		/// Zero-based index of the shown page. Add resets it to 0.
		/// </summary>
		private int _pageIndex;

		private IFrame _frame;
		/// <summary>
		/// Group last right-clicked. AlwaysIgnoreCollapsibleItemMenu_Click reads it.
		/// </summary>
		private CollapsibleListItem _rightClickedCollapsibleListItem;

		#endregion

		#region Events

		/// <summary>
		/// Raised once for each entry chosen through one of the two "always ignore" menu entries.
		/// </summary>
		[Category("Behavior")]
		public event EventHandler<EventArgs<RegKeyEx>> ItemToExcetionList;

		#endregion

		#region Public properties

		/// <summary>
		/// Gibt true zurück, wenn die Breite des Kontrols größer 0 und damit sichrbar ist.
		/// </summary>
		[Category("Appearance"), Description("Gibt true zurück, wenn die Breite des Kontrols größer 0 und damit sichrbar ist."), DefaultValue(false)]
		public bool IsVisible
		{
			get
			{
				return Width > 0;
			}
		}

		/// <summary>
		/// Gibt die aktuell hinterlegte Category zurück.
		/// </summary>
		[Category("Appearance"), Description("Gibt die aktuell hinterlegte Category zurück.")]
		public Category Category
		{
			get
			{
				return _category;
			}
		}

		/// <summary>
		/// Legt den Modus des Kontrols fest oder gibt ihn zurück.
		/// </summary>
		[Category("Appearance"), Description("Legt den Modus des Kontrols fest oder gibt ihn zurück."), DefaultValue(false)]
		public bool CategoryModus
		{
			get
			{
				return _categoryModus;
			}
			set
			{
				_categoryModus = value;
			}
		}

		/// <summary>
		/// Anzahl der Seiten des Listview
		/// </summary>
		private byte CountOfPages
		{
			get
			{
				// Rescans the whole list for distinct packages on each read. For example, 250
				// packages give Ceiling(2.5) = 3 pages, and no entries give 0.
				return (byte)Math.Ceiling(CountOfDiffPackages(_regKeyExList).Count / (double)MAXLISTENTRIES);
			}
		}

        /// <summary>
        /// Gibt die aktuelle RegKeyExList zurück
        /// </summary>
        public RegKeyExList RegKeyExList
        {
            get
            {
                return _regKeyExList;
            }
        }


        #endregion

        #region Protected method

        /// <summary>
        /// Raises ItemToExcetionList only when a handler is attached.
        /// </summary>
        protected virtual void OnItemToExcetionList(EventArgs<RegKeyEx> e)
        {
            if (ItemToExcetionList != null)
                ItemToExcetionList(this, e);
		}

		#endregion

		#region -- Default -------------

		public ErrorListControl()
		{
			InitializeComponent();

			// Theme changes update the back colours for the life of the control.
			ThemeManager.SchemeChanged += this.ThemeManager_SchemeChanged;

			// A null sender skips the list rebuild in SetDefaultTexts, so only the menu and
			// waiting texts are set here.
			SetDefaultTexts(null, EventArgs.Empty);

			// Applies the current theme colours right away rather than waiting for the first
			// scheme change.
			ThemeManager_SchemeChanged(null, null);
		}

		#endregion


		#region Public method

		public void Initialize(IFrame frame)
		{
			if (frame == null)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", this.GetType().Name);
			}

			_frame = frame;
			// When the frame raises CultureChanged with an IFrame as sender, SetDefaultTexts
			// rebuilds the list and the labels in the new language.
			_frame.CultureChanged += this.SetDefaultTexts;

			SetDefaultTexts(null, EventArgs.Empty);

		}


		#endregion

		#region Private methods

		private void SetDefaultTexts(object sender, EventArgs e)
		{
			clvErrorList.WaitingText = strings.NoErrorsAvailable;

			mnuSelectAll.Text = strings.SelectAll;
			mnuUnselectAll.Text = strings.UnselectAll;
			AlwaysIgnoreCollapsibleItemMenu.Text = strings.AlwaysIgnoreKey;
			AlwaysIgnoreListviewItemMenu.Text = strings.AlwaysIgnoreKey;

			// Only a culture change coming from an IFrame refills the list. The calls from the
			// constructor, Initialize and group expansion only update texts.
			if (sender is IFrame)
			{
				FillList();
				if (_regKeyExList != null)
				{
					lblTotalEntries.Text = string.Format(strings.ErrorListEntriesTotal, _regKeyExList.Count);
					lblPage.Text = string.Format(strings.ErrorListEntriesCurrent, _pageIndex + 1, CountOfPages);
				}
			}

			// Column headers are set only once a detail container exists and has at least four
			// columns. Until then the method ends here.
			if (_colListViewContainer == null || _colListViewContainer.Columns.Count < 4)
				return;

			_colListViewContainer.ColumnMainKeyText = strings.MainKey;
			_colListViewContainer.ColumnSubKeyText = strings.SubKey;
			// A fixed width in pixels for the sub key column, applied again on every text refresh.
			_colListViewContainer.ColumnSubKeyWidth = 220;
			_colListViewContainer.ColumnValueNameText = strings.ValueName;
			_colListViewContainer.ColumnTypeText = strings.Type;
			_colListViewContainer.ColumnValueText = strings.Value;
		}

		public void SetHeaderText(string text)
		{
			capHeader.Text = text;
		}

		/// <summary>
		/// Setzt ein RegKeyEx in die Liste ein.
		/// </summary>
		/// <param name="regKeyEx"></param>
		public void Add(RegKeyEx regKeyEx)
		{
			// Without a category, the four-argument Add replaces the whole list.
			Add(regKeyEx, null);
		}

		/// <summary>
		/// Setzt ein RegKeyEx initialer Übergabe einer Category in die Liste ein.
		/// </summary>
		/// <param name="regKeyEx"></param>
		/// <param name="category"></param>
		public void Add(RegKeyEx regKeyEx, Category category)
		{
			// A null key gives an empty list, so the display is cleared and shows the no-errors
			// text.
			RegKeyExList regKeyExList = new RegKeyExList();
			if (regKeyEx != null)
				regKeyExList.Add(regKeyEx);

			Add(regKeyExList, category);
		}

		/// <summary>
		/// Setzt eine RegKeyEx liste in die Liste ein.
		/// </summary>
		/// <param name="regKeyExList"></param>
		public void Add(RegKeyExList regKeyExList)
		{
			Add(regKeyExList, null);
		}

		/// <summary>
		/// Setzt eine RegKeyEx liste in die Liste ein.
		/// </summary>
		/// <param name="regKeyExList"></param>
		/// <param name="category"></param>
		public void Add(RegKeyExList regKeyExList, Category category)
		{
			// Filtering applies only when category mode is on and a category is given. Otherwise
			// the control keeps the caller's list instance as its own.
			if (_categoryModus && category != null)
			{
				_category = category;

				if (_regKeyExList == null)
					_regKeyExList = new RegKeyExList();

				// Unless the incoming list equals the stored one, earlier entries are dropped, so
				// the result holds only the matching entries of this call.
				if (!_regKeyExList.Equals(regKeyExList))
					_regKeyExList.Clear();

				// zur RegKeyExList hinzufügen, die nur Einträge mit der entsprechenden Category enthält.
				_regKeyExList.AddRange(regKeyExList.FindAll(delegate(RegKeyEx regKeyEx) { return regKeyEx != null && regKeyEx.Category.Icon_ID == category.Icon_ID; }));
			}
			else
				_regKeyExList = regKeyExList;

			// The page count may change with the new list, so the page is reset before the page
			// menu is rebuilt.
			_pageIndex = 0;
			SetMenuToNaviButtons();

			FillList();
		}

		public void Clear()
		{
			// Removes only the shown group items. _regKeyExList and its Delete flags are kept.
			clvErrorList.Items.Clear();
		}

		public RegKeyExList GetSelectedRegKeyExList()
		{
			RegKeyExList selectedRegKeyExList = new RegKeyExList();
			// Collects entries ticked for deletion from every page, not only from the shown one.
			selectedRegKeyExList.AddRange(_regKeyExList.FindAll(regKeyEx => regKeyEx != null && regKeyEx.Delete));

			return selectedRegKeyExList;
		}


		#region Actions

		private void CollapsibleListItem_ItemClicked(object sender, CollapsibleListItemEventArgs e)
		{
			if (e == null || e.GroupListItem == null || _regKeyExList == null)
				return;

			// Collapsing only empties the detail rows of the clicked group. Expanding always builds a
			// new container, so details never carry over between groups.
			if (!e.GroupListItem.IsExpanded && e.GroupListItem.DetailsContainer is CollapsibleListViewContainer collapsedContainer && collapsedContainer.ListItems != null)
			{
				collapsedContainer.ListItems.Clear();
				return;
			}

			// Built before the field is set so that the loop below can restore the field to this
			// container after each DoEvents.
			CollapsibleListViewContainer container = new CollapsibleListViewContainer();
			_colListViewContainer = container;
			_colListViewContainer.Dock = DockStyle.Fill;
			// Hovering over detail rows makes the context menu offer the listview-item ignore
			// entry.
			_colListViewContainer.ItemMouseHover += this.ColListViewContainer_MouseHover;
			_colListViewContainer.MouseHover += this.ColListViewContainer_MouseHover;

			// Unless the sender is an IFrame, this only sets the column headers of the new
			// container.
			SetDefaultTexts(sender, EventArgs.Empty);

			// Uses the group's Tag entry to find every entry of its package across the whole list,
			// not just the shown page.
			List<RegKeyEx> regKeyExListItems = _regKeyExList.FindAll(item => item.PackageGuid.Equals((e.GroupListItem.Tag as RegKeyEx).PackageGuid));

			// Jetzt in die neue liste einsetzen 

			// durchlaufe hier den packagebereich bzw. den itembereich der packageliste.
			foreach (RegKeyEx regKeyEx in regKeyExListItems)
			{
				ListViewItem listViewItem = new ListViewItem();
				listViewItem.Text = regKeyEx.MainKey.Name;
				listViewItem.SubItems.Add(regKeyEx.SubKey);
				listViewItem.SubItems.Add(regKeyEx.KeyName);
				listViewItem.Checked = regKeyEx.Delete;
				listViewItem.Tag = regKeyEx;

				if (regKeyEx.KeyType != null)
				{
					// byte[], byte and Array values are all shown as binary hex. Other types pick
					// their own image index, type text, group and value format.
					if (regKeyEx.KeyType == typeof(byte[]))
					{
						listViewItem.ImageIndex = 2;
						listViewItem.SubItems.Add(strings.BinaryType);
						listViewItem.Group = GetListViewGroup(strings.BinaryTypeGroup);
						listViewItem.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regKeyEx.KeyValue as byte[]));
					}
					else if (regKeyEx.KeyType == typeof(byte))
					{
						listViewItem.ImageIndex = 2;
						listViewItem.SubItems.Add(strings.BinaryType);
						listViewItem.Group = GetListViewGroup(strings.BinaryTypeGroup);
						listViewItem.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regKeyEx.KeyValue as byte[]));
					}
					else if (regKeyEx.KeyType == typeof(Array))
					{
						listViewItem.ImageIndex = 2;
						listViewItem.SubItems.Add(strings.BinaryType);
						listViewItem.Group = GetListViewGroup(strings.BinaryTypeGroup);
						listViewItem.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regKeyEx.KeyValue as byte[]));
					}
					else if (regKeyEx.KeyType == typeof(string[]))
					{
						listViewItem.ImageIndex = 1;
						listViewItem.SubItems.Add(strings.MultiLineType);
						listViewItem.Group = GetListViewGroup(strings.MultiLineTypeGroup);

						if (regKeyEx.KeyValue is string[])
							listViewItem.SubItems.Add(RegistryFunctions.ConvertStringArray2String(regKeyEx.KeyValue as string[]));
						else
							listViewItem.SubItems.Add(regKeyEx.KeyValue != null ? regKeyEx.KeyValue.ToString() : string.Empty);
					}
					else if (regKeyEx.KeyType == typeof(int) || regKeyEx.KeyType == typeof(UInt32))
					{
						listViewItem.ImageIndex = 2;
						listViewItem.SubItems.Add(strings.NumberType);
						listViewItem.Group = GetListViewGroup(strings.NumberTypeGroup);

						if (regKeyEx.KeyValue != null)
						{
							// Negative values are turned into their unsigned 32-bit equivalent and
							// written back into the entry. For example, -1 becomes 4294967295 +
							// (-1) + 1 = 4294967295, shown as FFFFFFFF.
							if (Convert.ToInt64(regKeyEx.KeyValue) < 0)
								regKeyEx.KeyValue = System.UInt32.MaxValue + Convert.ToInt64(regKeyEx.KeyValue) + 1;

							string hexValue = Convert.ToUInt32(regKeyEx.KeyValue).ToString("X");

							// let leading zeros
							for (int i = 8; i > hexValue.Length; hexValue = "0" + hexValue, i++, i--) ;
							listViewItem.SubItems.Add(string.Format("0x{0} ({1})", hexValue, regKeyEx.KeyValue));
						}
						else
							listViewItem.SubItems.Add(string.Empty);
					}
					else if (regKeyEx.KeyType == typeof(string))
					{
						listViewItem.ImageIndex = 1;
						listViewItem.SubItems.Add(strings.TextType);
						listViewItem.Group = GetListViewGroup(strings.TextTypeGroup);

						if (regKeyEx.KeyValue != null)
							listViewItem.SubItems.Add(regKeyEx.KeyValue.ToString());
						else
							listViewItem.SubItems.Add(string.Empty);
					}
					else
					{
						listViewItem.ImageIndex = 1;
						listViewItem.SubItems.Add(strings.UnknownType);
						listViewItem.Group = GetListViewGroup(strings.UnknownTypeGroup);

						if (regKeyEx.KeyValue != null)
							listViewItem.SubItems.Add(regKeyEx.KeyValue.ToString());
						else
							listViewItem.SubItems.Add(string.Empty);
					}
				}
				else
				{
					// A null KeyType marks a key rather than a value, so it gets the folder image
					// and the key group.
					listViewItem.ImageIndex = 0;
					listViewItem.SubItems.Add(strings.KeyType);
					listViewItem.Group = GetListViewGroup(strings.KeyTypeGroup);

					if (regKeyEx.KeyValue != null)
						listViewItem.SubItems.Add(regKeyEx.KeyValue.ToString());
					else
						listViewItem.SubItems.Add(string.Empty);
				}

				// Lets the window repaint and handle input while a large package fills. Other
				// handlers can run in between these steps; a click on another group replaces
				// _colListViewContainer, so it is set back to this group's container first.
				Application.DoEvents();
				_colListViewContainer = container;
				_colListViewContainer.ListItems.Add(listViewItem);

			}


			// At this point the field holds this group's container, because the loop puts it back
			// after each DoEvents.
			e.GroupListItem.DetailsContainer = _colListViewContainer;
		}

		private void ColListViewContainer_MouseHover(object sender, EventArgs e)
		{
			// Shows the listview-item ignore entry and hides the group one.
			EnableContextMenu(false);
		}

		private void CollapsibleListItem_CheckStateChanged(object sender, CollapsibleListItemEventArgs e)
		{
			if (e == null || e.GroupListItem == null || e.GroupListItem.Tag == null)
				return;

			// check every packageguid in _regKeyExList for all items including packageguid and update the delete properties of packageguids items
			foreach (RegKeyEx item in _regKeyExList.FindAll(item => item.PackageGuid.Equals((e.GroupListItem.Tag as RegKeyEx).PackageGuid)))
			{
				// A checked group sets Delete on every entry of its package, and an unchecked
				// group clears it. In the indeterminate state only the entry behind the changed
				// detail row takes that row's tick, and all others keep their flag. For example,
				// unticking one of five rows changes just that one entry.
				item.Delete = e.GroupListItem.CheckboxCheckState == CheckState.Checked ? true : e.GroupListItem.CheckboxCheckState == CheckState.Unchecked ? false : e.ChangedListViewItem != null && (e.ChangedListViewItem.Tag as RegKeyEx).Guid.Equals(item.Guid) ? e.ChangedListViewItem.Checked : item.Delete;
			}
		}

		private void CollapsibleListItem_ItemRightClicked(object sender, CollapsibleListItemEventArgs e)
		{
			// Remembers the group for the group-level ignore menu entry, or forgets it when the
			// event carries no group.
			if (e != null && e.GroupListItem != null)
				_rightClickedCollapsibleListItem = e.GroupListItem;
			else
				_rightClickedCollapsibleListItem = null;
		}

		private void clvErrorList_ListItemsChanged(object sender, EventArgs e)
		{
			// An emptied list shows the no-errors text in place of items.
			if (clvErrorList.Items.Count == 0)
				clvErrorList.WaitingText = strings.NoErrorsAvailable;
		}

		private void clvErrorList_MouseHover(object sender, EventArgs e)
		{
			clvErrorList.Focus();
		}

		#region -- Menu actions -------------

		private void mnuUnselectAll_Click(object sender, EventArgs e)
		{
			CheckItems(false);
		}

		private void mnuSelectAll_Click(object sender, EventArgs e)
		{
			CheckItems(true);
		}

		#endregion

		private void ThemeManager_SchemeChanged(object sender, EventArgs e)
		{
			BackColor = ThemeManager.ColorSettings.ClientBackColor;

			borderPanel1.BackColor = BackColor;
		}

		private void AlwaysIgnoreCollapsibleItemMenu_Click(object sender, EventArgs e)
		{
			if (_rightClickedCollapsibleListItem != null)
			{
				// Unchecking the group's checkbox deselects the package. The event receives only
				// the group's Tag entry, not every entry of the package.
				_rightClickedCollapsibleListItem.CheckboxCheckState = CheckState.Unchecked;
				RegKeyEx regKeyEx = _rightClickedCollapsibleListItem.Tag as RegKeyEx;

				if (regKeyEx != null)
					this.OnItemToExcetionList(new EventArgs<RegKeyEx>(regKeyEx));
			}
			
		}

		private void AlwaysIgnoreListviewItemMenu_Click(object sender, EventArgs e)
		{
			// Acts on the selected rows of the most recently expanded group only. Each such row is
			// unticked and reported one by one.
			if (_colListViewContainer != null && _colListViewContainer.SelectedListItems != null)
			{
				foreach (ListViewItem listViewItem in _colListViewContainer.SelectedListItems)
				{
					if (listViewItem.Tag is RegKeyEx)
					{
						listViewItem.Checked = false;
						this.OnItemToExcetionList(new EventArgs<RegKeyEx>(listViewItem.Tag as RegKeyEx));
					}
				}
			}
		}

		private void CollapsibleListItem_ItemHover(object sender, CollapsibleListItemEventArgs e)
		{
			// Shows the group ignore entry and hides the listview-item one.
			EnableContextMenu(true);
		}
		#endregion

		/// <summary>
		/// Gibt den Ergebnisbereich der aktuellen Seite bzw. die gesamte RegKeyExList zurück.
		/// </summary>
		/// <returns></returns>
		private List<RegKeyEx> GetRange()
		{
			// With no list, the paging bar is collapsed and null tells FillList there is nothing
			// to build.
			if (_regKeyExList == null)
			{
				splitContainer1.Panel1Collapsed = true;
				return _regKeyExList;
			}

			int count;
			List<RegKeyEx> diffRegKeyExList = CountOfDiffPackages(_regKeyExList);
			// With up to MAXLISTENTRIES packages, all entries are returned and FillList merges
			// them by package. With more, only one representative entry per package is returned
			// for the page.
			if (diffRegKeyExList.Count <= MAXLISTENTRIES)
			{
				splitContainer1.Panel1Collapsed = true;
				return _regKeyExList;
			}
			// For example, with 250 packages on page index 2, 250 < 300 gives count 250 - 200 =
			// 50, so GetRange(200, 50) is used. On index 1 the count is 100.
			if (diffRegKeyExList.Count < (_pageIndex + 1) * MAXLISTENTRIES)
			{
				count = diffRegKeyExList.Count - _pageIndex * MAXLISTENTRIES;
			}
			else
			{
				count = MAXLISTENTRIES;
			}

			splitContainer1.Panel1Collapsed = false;

			return diffRegKeyExList.GetRange(_pageIndex * MAXLISTENTRIES, count);
		}

		/// <summary>
		/// Füllt die Liste.
		/// </summary>
		private void FillList()
		{
			lock (_generalLockObject)
			{

				List<RegKeyEx> regKeyExRange = GetRange();

				if (regKeyExRange == null)
					return;

				// The early returns below reset the cursor themselves.
				Cursor = Cursors.WaitCursor;

				lblTotalEntries.Text = string.Format(strings.ErrorListEntriesTotal, _regKeyExList.Count);
				lblPage.Text = string.Format(strings.ErrorListEntriesCurrent, _pageIndex + 1, CountOfPages);

				// Navigation stays disabled while the list is built. EnableNaviButtons turns it
				// back on at the end, but not when the page is empty.
				tvbNaviButtons.ForwardEnabled = false;
				tvbNaviButtons.BackEnabled = false;

				clvErrorList.WaitingText = strings.WaitingText;

				clvErrorList.Items.Clear();

				tvbNaviButtons.ResetText();

				// Wenn eine liste im Anzeigebereich vorhanden ist, wird sie aufgebaut.
				if (regKeyExRange.Count == 0)
				{
					clvErrorList.WaitingText = strings.NoErrorsAvailable;
					clvErrorList.ShowWaitingText = true;
					Cursor = Cursors.Default;
					return;
				}

				clvErrorList.BeginUpdate();

				// Fortschritts-Balken sichtbar machen
				clvErrorList.LoadingProgress.Visible = true;
				clvErrorList.LoadingProgress.Maximum = regKeyExRange.Count;

				WindowsAPI.ReduceAppMemory();

				int cnt = 0;
				foreach (RegKeyEx regKeyEx in regKeyExRange)
				{
					// The progress bar advances once for each entry of the range, and that
					// includes entries merged into an existing group.
					clvErrorList.LoadingProgress.Value = ++cnt;
					Application.DoEvents();

					// Filter für Categorien
					if (!_categoryModus || _category == null || _category.Icon_ID == regKeyEx.Category.Icon_ID)
					{

						// Die pakete vergleichen, das in der regKeyExList nicht mehrmals die selben packageguids eingesätzt werden.
						if (!clvErrorList.Items.Exists(delegate(CollapsibleListItem colItem)
						{
							return colItem.Tag is RegKeyEx && (colItem.Tag as RegKeyEx).PackageGuid.Equals(regKeyEx.PackageGuid);
						}))
						{
							// Counts the package's entries across the whole list, so a group shows
							// its full size even in paged mode.
							int countOfPackageEntries = _regKeyExList.FindAll(delegate(RegKeyEx regKeyExItem) { return regKeyExItem.PackageGuid.Equals(regKeyEx.PackageGuid); }).Count;

							// hier die state der kompletten listbox setzen
							CollapsibleListItem collapsibleListItem = new CollapsibleListItem();
							int deletableItemsCount = _regKeyExList.FindAll(deletableItems => deletableItems.PackageGuid.Equals(regKeyEx.PackageGuid) && deletableItems.Delete).Count;
							// Every entry of the package that is not ticked for deletion is unticked.
							int nonDeletableItemsCount = countOfPackageEntries - deletableItemsCount;

							// All entries ticked gives Checked, none ticked gives Unchecked, and a
							// mix gives Indeterminate. For example, 2 of 5 ticked gives
							// Indeterminate.
							collapsibleListItem.CheckboxCheckState = nonDeletableItemsCount == 0 ? CheckState.Checked : deletableItemsCount == 0 ? CheckState.Unchecked : CheckState.Indeterminate;

							string collapsibleListItemPath = string.Format(@"{0}\{1}", regKeyEx.MainKey.Name, regKeyEx.SubKey);
							string collapsibleListItemErrorType;

							// The error type text is the resource whose name equals the enum
							// value. The count chooses the plural or the singular word.
							if (countOfPackageEntries > 1)
								collapsibleListItemErrorType = string.Format("{0} ({1} {2})", strings.ResourceManager.GetString(regKeyEx.RegKeyErrorType.ToString()), countOfPackageEntries, strings.Entries);
							else
								collapsibleListItemErrorType = string.Format("{0} ({1} {2})", strings.ResourceManager.GetString(regKeyEx.RegKeyErrorType.ToString()), countOfPackageEntries, strings.Entry);

							// The group text has two lines: "MainKey\SubKey" and then the error
							// type with its entry count.
							collapsibleListItem.Text = string.Format("{0}\n{1}", collapsibleListItemPath, collapsibleListItemErrorType);
							collapsibleListItem.ToolTipText = collapsibleListItemErrorType;
							collapsibleListItem.ShowToolTip = true;
							collapsibleListItem.CheckboxToolTip = strings.RemoveCheckboxToolTip;

							collapsibleListItem.ItemClicked += this.CollapsibleListItem_ItemClicked;
							collapsibleListItem.CheckStateChanged += this.CollapsibleListItem_CheckStateChanged;
							collapsibleListItem.ItemRightClicked += this.CollapsibleListItem_ItemRightClicked;
							collapsibleListItem.ItemHover += this.CollapsibleListItem_ItemHover;

							// The package is identified through this first entry by the click and
							// check handlers.
							collapsibleListItem.Tag = regKeyEx;

							clvErrorList.Items.Add(collapsibleListItem);

							Application.DoEvents();
						}
					}
				}

				// The list is hidden when every entry was filtered out by category.
				clvErrorList.Visible = clvErrorList.Items.Count > 0;

				// Fortschritts-Balken unsichtbar machen
				clvErrorList.LoadingProgress.Visible = false;

				clvErrorList.EndUpdate();
				EnableNaviButtons();

				WindowsAPI.ReduceAppMemory();

				Cursor = Cursors.Default;

			}
		}

		/// <summary>
		/// Aktiviert die Navigationsbuttons
		/// </summary>
		private void EnableNaviButtons()
		{
			// Tooltips use one-based page numbers. For example, on index 1 (page 2), forward names
			// page 3 and back names page 1.
			if (_pageIndex < CountOfPages - 1)
			{
				tvbNaviButtons.ForwardEnabled = true;
				tvbNaviButtons.ForwardToolTip = string.Format(strings.ForwardToPage, _pageIndex + 2);
			}
			else
				tvbNaviButtons.ForwardEnabled = false;

			if (_pageIndex > 0)
			{
				tvbNaviButtons.BackEnabled = true;
				tvbNaviButtons.BackToolTip = string.Format(strings.BackToPage, _pageIndex);
			}
			else
				tvbNaviButtons.BackEnabled = false;
		}

		private void SetMenuToNaviButtons()
		{
			ToolStripButton toolStripButton = null;

			mnuNaviButtons.Items.Clear();

			// Each button's Tag is a boxed byte, and mnuNaviButtons_ItemClicked unboxes it with a
			// byte cast, so the two types must match.
			for (byte i = 0; i < CountOfPages; i++)
			{
				toolStripButton = new ToolStripButton(string.Format(strings.Page, i + 1));
				toolStripButton.Tag = i;
				mnuNaviButtons.Items.Add(toolStripButton);
			}
		}

		private void mnuNaviButtons_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Jumps to the chosen page and rebuilds it.
			_pageIndex = (byte)e.ClickedItem.Tag;

			FillList();
		}

		private void tvbNaviButtons_ItemClicked(object sender, TravelButtonItemClickedEventArgs e)
		{
			// Back goes down only from pages after the first. The forward button is enabled by
			// EnableNaviButtons only when a later page exists.
			if (e.ClickedItem == TravelButtonItem.Back)
			{
				if (_pageIndex > 0)
				{
					_pageIndex--;
					FillList();
				}
			}
			else if (e.ClickedItem == TravelButtonItem.Forward)
			{
				if (_pageIndex < CountOfPages)
				{
					_pageIndex++;
					FillList();
				}
			}
		}

		/// <summary>
		/// Returns the first entry of each distinct PackageGuid in list order. For example, entries
		/// with guids A, B, A, C give [A(first), B, C]. Each lookup scans the result so far.
		/// </summary>
		private List<RegKeyEx> CountOfDiffPackages(RegKeyExList regKeyExList)
		{
			List<RegKeyEx> differentPackages = new List<RegKeyEx>();

			regKeyExList.ForEach(delegate(RegKeyEx regKeyEx)
			{
				if (!differentPackages.Exists(delegate(RegKeyEx regKeyExInt) { return regKeyEx.PackageGuid.Equals(regKeyExInt.PackageGuid); }))
					differentPackages.Add(regKeyEx);
			});

			return differentPackages;
		}

		/// <summary>
		/// Changes only the groups on the shown page. Delete flags change through
		/// CheckStateChanged, so entries on other pages keep their flags.
		/// </summary>
		private void CheckItems(bool isChecked)
		{
			if (clvErrorList == null)
				return;

			foreach (CollapsibleListItem cli in clvErrorList.Items)
			{
				cli.CheckboxCheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
			}
		}

		private void EnableContextMenu(bool activateCollapsibleContextMenu)
		{
			// Exactly one of the two ignore entries is visible at a time.
			AlwaysIgnoreCollapsibleItemMenu.Visible = activateCollapsibleContextMenu;
			AlwaysIgnoreListviewItemMenu.Visible = !activateCollapsibleContextMenu;
		}

		/// <summary>
		/// Finds the group in the current detail container whose header equals groupName, or adds
		/// one using that name as key and header. On any exception it logs and returns null, so the
		/// row is left without a group.
		/// </summary>
		private ListViewGroup GetListViewGroup(string groupName)
		{
			bool isGroupAdded = false;
			ListViewGroup correspondingListViewGroup = null;
			try
			{
				foreach (ListViewGroup listViewGroup in _colListViewContainer.Groups)
				{
					if (listViewGroup.Header != null && listViewGroup.Header.Equals(groupName))
					{
						isGroupAdded = true;
						correspondingListViewGroup = listViewGroup;
						break;
					}
				}

				if (!isGroupAdded)
					correspondingListViewGroup = _colListViewContainer.Groups.Add(groupName, groupName);
			}
			catch (ObjectDisposedException ode)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ode);
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return correspondingListViewGroup;
		}

		#endregion

	}


}
