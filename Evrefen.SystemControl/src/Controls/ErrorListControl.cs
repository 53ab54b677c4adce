/*
 * Shows registry error entries as a paged, collapsible list with one group per package, and lets
 * the user tick entries for deletion or send them to an exception list. Add stores or filters the
 * entries, resets to the first page, rebuilds the page menu and calls FillList. FillList takes one
 * page from GetRange and builds one group per distinct PackageGuid, with a check state derived
 * from the entries' Delete flags. Expanding a group builds a detail container with one row per
 * entry of that package, and checkbox changes write back into the shared entries' Delete flags,
 * which GetSelectedRegKeyExList reads. Initialize hooks the frame's culture change so that texts
 * and the list are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Registry.Data;
using Evrefen.SystemControl.Resources;
using TraceLevel = System.Diagnostics.TraceLevel;

namespace Evrefen.SystemControl.Controls
{
    /// <summary>
    /// Stellt eine Collapsible Liste zur Auswahl verschiedener Fehler in der Systemregistrierungsdatenbank zur Verfügung.
    /// </summary>
    public partial class ErrorListControl : UserControl
    {
        #region constants
        /// <summary>
        /// Number of package groups shown per page. Paging starts only when there are more distinct
        /// packages than this; up to this many, GetRange returns the whole list and the navigation
        /// panel stays collapsed.
        /// </summary>
        private const int MAXLISTENTRIES = 100;
        #endregion

        /// <summary>
        /// Tritt ein, wenn ein Eintrag auf die Ausnahmeliste gesetzt wird, um diesen Eintrag nicht mehr listen zu muessen.
        /// </summary>
        [Category("Behavior")]
        public event EventHandler<EventArgs<RegKeyEx>> ItemToExcetionList;

        #region fields
        /// <summary>
        /// All entries handed to Add. Groups, counts and Delete flags are all read from this list,
        /// not from the current page.
        /// </summary>
        private RegKeyExList _regKeyExList;
        /// <summary>
        /// Set only by Add in category mode with a non-null category. FillList then uses its
        /// Icon_ID to skip entries of other categories.
        /// </summary>
        private Evrefen.Registry.Data.Category _category;
        /// <summary>
        /// The detail container of the group expanded most recently. SetDefaultTexts,
        /// GetListViewGroup and AlwaysIgnoreListviewItemMenu_Click all act on this one container.
        /// </summary>
        private CollapsibleListViewContainer _colListViewContainer;
        private bool _categoryModus;
        /// <summary>
        /// Zero-based page number. The labels and tooltips show it plus one.
        /// </summary>
        private int _pageIndex;
        private IFrame _frame;
        /// <summary>
        /// The group last right-clicked, or null. AlwaysIgnoreCollapsibleItemMenu_Click reads it.
        /// </summary>
        private CollapsibleListItem _rightClickedCollapsibleListItem = null;
        #endregion
        #region properties
        /// <summary>
        /// Gibt true zurück, wenn die Breite des Kontrols größer 0 und damit sichrbar ist.
        /// </summary>
        [Description("Gibt true zurück, wenn die Breite des Kontrols größer 0 und damit sichrbar ist."), Category("Appearance"), DefaultValue(false)]
        public bool IsVisible
        {
            // True only while the control has a positive width. Height and the Visible property
            // are not checked.
            get { return (Width > 0); }
        }

        /// <summary>
        /// Gibt die aktuell hinterlegte Category zurück.
        /// </summary>
        [Description("Gibt die aktuell hinterlegte Category zurück."), Category("Appearance")]
        public Evrefen.Registry.Data.Category Category
        {
            get { return _category; }
        }

        /// <summary>
        /// Legt den Modus des Kontrols fest oder gibt ihn zurück.
        /// </summary>
        [Description("Legt den Modus des Kontrols fest oder gibt ihn zurück."), Category("Appearance"), DefaultValue(false)]
        public bool CategoryModus
        {
            get { return _categoryModus; }
            set { _categoryModus = value; }
        }

        private byte CountOfPages
        {
            // Ceiling of distinct packages over MAXLISTENTRIES. For example, 250 packages give
            // 2.5, which rounds up to 3 pages, and 0 packages give 0. The value is recomputed over
            // the whole list on every read.
            get { return (byte)Math.Ceiling((double)CountOfDiffPackages(_regKeyExList).Count / MAXLISTENTRIES); }
        }

        public RegKeyExList RegKeyExList
        {
            // Returns the stored list itself, so a caller's changes to it also change what this
            // control shows and counts.
            get { return _regKeyExList; }
        }
        #endregion

        /// <summary>
        /// Raises ItemToExcetionList only when at least one handler is attached; with none, the
        /// call does nothing.
        /// </summary>
        protected virtual void OnItemToExcetionList(EventArgs<RegKeyEx> e)
        {
            if (ItemToExcetionList != null)
            {
                ItemToExcetionList(this, e);
            }
        }        

        #region constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ErrorListControl()
        {
            // The designer controls must exist before the theme colours and default texts below
            // are applied to them.
            InitializeComponent();

            ThemeManager.SchemeChanged += new EventHandler(ThemeManager_SchemeChanged);

            // Called with a null sender, so only the static texts are set and FillList is not run;
            // no entries exist yet at this point.
            SetDefaultTexts(null, EventArgs.Empty);

            // Applies the current theme colours right away instead of waiting for the first scheme
            // change.
            ThemeManager_SchemeChanged(null, null);
        }
        #endregion

        #region publics methods 
        /// <summary>
        /// Initialisiert das Kontrol.
        /// </summary>
        /// <param name="frame">Frame, der alle Oberflächenkontrolle laden soll.</param>
        public void Initialize(IFrame frame)
        {
            // A null frame is only written to the trace here; the method does not return early.
            if (frame == null)
            {
                Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
            }

            _frame = frame;
            // After this, each culture change calls SetDefaultTexts with the frame as sender,
            // which also refills the list so the group texts are rebuilt in the new language.
            _frame.CultureChanged += new EventHandler(SetDefaultTexts);
            SetDefaultTexts(null, EventArgs.Empty);
        }

        /// <summary>
        /// Setzt den Text aller Meldungen in die aktuell hinterlegte Sprache.
        /// </summary>
        /// <param name="sender">IClientFrame wenn eine neue Sprache eingestellt wurde.</param>
        /// <param name="e"></param>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // The default waiting text is the no-errors message; FillList switches it to the
            // loading text while it builds the list.
            clvErrorList.WaitingText = strings.NoErrorsAvailable;

            mnuSelectAll.Text = SystemControl.Resources.strings.SelectAll;
            mnuUnselectAll.Text = SystemControl.Resources.strings.UnselectAll;
            AlwaysIgnoreCollapsibleItemMenu.Text = SystemControl.Resources.strings.AlwaysIgnoreKey;
            AlwaysIgnoreListviewItemMenu.Text = SystemControl.Resources.strings.AlwaysIgnoreKey;

            // A refill happens only for a culture change coming from the frame. The constructor
            // and the expand handler pass other senders, so they only relabel.
            if (sender is IFrame)
            {
                FillList();

                if (_regKeyExList != null)
                {
                    // The total counts entries, not packages, whereas the page count counts
                    // packages. For example, 250 entries in 120 packages on the first page give a
                    // total of 250 and page 1 of 2.
                    lblTotalEntries.Text = String.Format(SystemControl.Resources.strings.ErrorListEntriesTotal, _regKeyExList.Count);
                    lblPage.Text = String.Format(SystemControl.Resources.strings.ErrorListEntriesCurrent, _pageIndex + 1, CountOfPages);
                }   
            }

            // Column headers are written only once a detail container exists and has at least four
            // columns; before any group has been expanded, this block is skipped.
            if (_colListViewContainer != null && _colListViewContainer.Columns.Count >= 4)
            {
                _colListViewContainer.ColumnMainKeyText = SystemControl.Resources.strings.MainKey;
                _colListViewContainer.ColumnSubKeyText = SystemControl.Resources.strings.SubKey;
                _colListViewContainer.ColumnSubKeyWidth = 220;
                _colListViewContainer.ColumnValueNameText = SystemControl.Resources.strings.ValueName;
                _colListViewContainer.ColumnTypeText = SystemControl.Resources.strings.Type;
                _colListViewContainer.ColumnValueText = SystemControl.Resources.strings.Value;
            }
        }

        /// <summary>
        /// Setzt der Text in der Titelzeile der Liste.
        /// </summary>
        /// <param name="text">Text für die Titelzeile.</param>
        public void SetHeaderText(string text)
        {
            capHeader.Text = text;
        }

        /// <summary>
        /// Fuegt den uebergebenen Eintrag in die Liste ein.
        /// </summary>
        /// <param name="regKeyEx">RegKeyEx Objekt.</param>
        public void Add(RegKeyEx regKeyEx)
        {
            // Same as adding this single entry with no category, so the stored list is replaced
            // without filtering.
            Add(regKeyEx, null);
        }

        /// <summary>
        /// Fuegt den uebergebenen Eintrag in die Liste ein.
        /// </summary>
        /// <param name="regKeyEx">RegKeyEx Objekt.</param>
        /// <param name="category">Kategorie Objekt.</param>
        public void Add(RegKeyEx regKeyEx, Evrefen.Registry.Data.Category category)
        {
            // A null entry yields an empty list, which still resets the page and clears the shown
            // groups through FillList.
            RegKeyExList regKeyExList = new RegKeyExList();

            if (regKeyEx != null)
            {
                regKeyExList.Add(regKeyEx);
            }

            Add(regKeyExList, category);
        }

        /// <summary>
        /// Fuegt die uebergebenen Eintraege in die Liste ein.
        /// </summary>
        /// <param name="regKeyExList">RegKeyExList Objekt.</param>
        public void Add(RegKeyExList regKeyExList)
        {
            Add(regKeyExList, null);
        }

        /// <summary>
        /// Fuegt die uebergebenen Eintraege in die Liste ein.
        /// </summary>
        /// <param name="regKeyExList">RegKeyExList Objekt.</param>
        /// <param name="category">Kategorie Objekt.</param>
        public void Add(RegKeyExList regKeyExList, Evrefen.Registry.Data.Category category)
        {
            // Category mode with a category keeps only the entries whose category Icon_ID matches.
            // Otherwise the passed list replaces the stored one, so the caller's list object
            // itself is stored.
            if (_categoryModus && category != null)
            {
                _category = category;

                if (_regKeyExList == null)
                {
                    _regKeyExList = new RegKeyExList();
                }
                // When Equals reports a different list, the previous entries are dropped before
                // the filtered ones are appended; otherwise the filtered entries are appended to
                // what is already stored.
                if (!_regKeyExList.Equals(regKeyExList))
                {
                    _regKeyExList.Clear();
                }
                _regKeyExList.AddRange(regKeyExList.FindAll(delegate(RegKeyEx regKeyEx) { return regKeyEx != null && regKeyEx.Category.Icon_ID == category.Icon_ID; }));
            }
            else
            {
                _regKeyExList = regKeyExList;
            }

            // Any change to the list starts again at the first page, and the page menu is rebuilt
            // before filling because CountOfPages depends on the new list.
            _pageIndex = 0;
            SetMenuToNaviButtons();
            FillList();
        }

        /// <summary>
        /// Loescht alle Eintraege in der Liste.
        /// </summary>
        public void Clear()
        {
            // Removes only the visible groups; _regKeyExList is kept, so a later page change or
            // culture refill shows the entries again.
            clvErrorList.Items.Clear();
        }

        /// <summary>
        /// Gibt die Liste zurueck, deren Ankerkontrollkaestchen angeklickt wurden.
        /// </summary>
        /// <returns>Liste der angekreuzten Eintraege.</returns>
        public RegKeyExList GetSelectedRegKeyExList()
        {
            // A new list holding the entries whose Delete flag is set, in their stored order.
            // Those flags change through the group and row checkboxes in
            // CollapsibleListItem_CheckStateChanged.
            RegKeyExList regKeyExList = new RegKeyExList();
            // Null entries in the stored list are skipped rather than returned.
            regKeyExList.AddRange(_regKeyExList.FindAll
                                  (
                                    delegate(RegKeyEx regKeyEx) { return regKeyEx != null && regKeyEx.Delete; }
                                  ));

            return regKeyExList;
        }
        #endregion

        #region collapsibleListItem events
        private void CollapsibleListItem_ItemClicked(object sender, CollapsibleListItemEventArgs e)
        {
            if (e != null && e.GroupListItem != null && _regKeyExList != null)
            {
                // Collapsing clears the detail rows of the clicked group. Every expansion builds a
                // new container and attaches it to the clicked group, and _colListViewContainer then
                // refers to that latest container.
                if (!e.GroupListItem.IsExpanded && e.GroupListItem.DetailsContainer is CollapsibleListViewContainer && ((CollapsibleListViewContainer)e.GroupListItem.DetailsContainer).ListItems != null)
                {
                    ((CollapsibleListViewContainer)e.GroupListItem.DetailsContainer).ListItems.Clear();
                }
                else
                {
                    // Each expansion starts from an empty container. Event handlers and column
                    // texts are attached before the rows are added.
                    CollapsibleListViewContainer container = new CollapsibleListViewContainer();
                    _colListViewContainer = container;
                    _colListViewContainer.Dock = DockStyle.Fill;
                    _colListViewContainer.ItemMouseHover += new EventHandler<ListViewItemMouseHoverEventArgs>(ColListViewContainer_MouseHover);
                    _colListViewContainer.MouseHover += new EventHandler(ColListViewContainer_MouseHover);
                    // Relabels the new container's columns; this sender does not trigger a refill.
                    SetDefaultTexts(sender, EventArgs.Empty);

                    // A group's Tag is one entry of its package, so all entries with the same
                    // PackageGuid become the group's rows.
                    List<RegKeyEx> regKeys = _regKeyExList.FindAll(delegate(RegKeyEx item) { return item.PackageGuid.Equals((e.GroupListItem.Tag as RegKeyEx).PackageGuid); });
                    foreach (RegKeyEx regKey in regKeys)
                    {
                        // The row columns are the main key name, the sub key, the value name, the
                        // type text and the value text. The checkbox shows the entry's Delete
                        // flag, and the Tag keeps the entry for the checkbox and ignore handlers.
                        ListViewItem listViewItem = new ListViewItem();
                        listViewItem.Text = regKey.MainKey.Name;
                        listViewItem.SubItems.Add(regKey.SubKey);
                        listViewItem.SubItems.Add(regKey.KeyName);
                        listViewItem.Checked = regKey.Delete;
                        listViewItem.Tag = regKey;

                        #region determine image
                        // A null KeyType marks a key rather than a value; that case, in the else
                        // branch further down, gets image 0 and the key group.
                        if (regKey.KeyType != null)
                        {
                            if (regKey.KeyType == typeof(byte[]))
                            {
                                listViewItem.ImageIndex = 2;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.BinaryType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.BinaryTypeGroup);
                                listViewItem.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regKey.KeyValue as byte[]));
                            }
                            else if (regKey.KeyType == typeof(Byte))
                            {
                                listViewItem.ImageIndex = 2;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.BinaryType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.BinaryTypeGroup);
                                listViewItem.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regKey.KeyValue as byte[]));
                            }
                            else if (regKey.KeyType == typeof(Array))
                            {
                                listViewItem.ImageIndex = 2;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.BinaryType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.BinaryTypeGroup);
                                listViewItem.SubItems.Add(RegistryFunctions.ConvertByteArray2Hex(regKey.KeyValue as byte[]));
                            }
                            else if (regKey.KeyType == typeof(string[]))
                            {
                                // A multi-string value is joined through
                                // ConvertStringArray2String. A value of any other kind falls back
                                // to ToString, and a null value to an empty string.
                                listViewItem.ImageIndex = 1;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.MultiLineType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.MultiLineTypeGroup);
                                if (regKey.KeyValue is string[])
                                {
                                    listViewItem.SubItems.Add(RegistryFunctions.ConvertStringArray2String(regKey.KeyValue as string[]));
                                }
                                else
                                {
                                    listViewItem.SubItems.Add(regKey.KeyValue != null ? regKey.KeyValue.ToString() : String.Empty);
                                }
                            }
                            else if (regKey.KeyType == typeof(int) || regKey.KeyType == typeof(uint))
                            {
                                listViewItem.ImageIndex = 2;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.NumberType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.NumberTypeGroup);
                                if (regKey.KeyValue != null)
                                {
                                    // sieht man am sinnvollsten in Registrierungs-Editor - Taskmanager ist auch ein Haufen Dreck im Bezug auf die Darstellung
                                    if(Convert.ToInt64(regKey.KeyValue) < 0) regKey.KeyValue = 4294967295L + Convert.ToInt64(regKey.KeyValue) + 1L;
                                    // Shown as eight upper-case hex digits followed by the decimal
                                    // value; for example, 255 gives "0x000000FF (255)", and
                                    // 4294967295 gives "0xFFFFFFFF (4294967295)".
                                    string temp = Convert.ToUInt32(regKey.KeyValue).ToString("X");
                                    while (temp.Length < 8) temp = '0' + temp;
                                    listViewItem.SubItems.Add(String.Format("0x{0} ({1})", temp, regKey.KeyValue));
                                }
                                else
                                {
                                    listViewItem.SubItems.Add(String.Empty);
                                }
                            }
                            else if (regKey.KeyType == typeof(string))
                            {
                                listViewItem.ImageIndex = 1;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.TextType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.TextTypeGroup);
                                if (regKey.KeyValue != null)
                                {
                                    listViewItem.SubItems.Add(regKey.KeyValue.ToString());
                                }
                                else
                                {
                                    listViewItem.SubItems.Add(String.Empty);
                                }
                            }
                            else
                            {
                                // Any other type gets the unknown group and shows ToString of the
                                // value.
                                listViewItem.ImageIndex = 1;
                                listViewItem.SubItems.Add(SystemControl.Resources.strings.UnknownType);
                                listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.UnknownTypeGroup);
                                if (regKey.KeyValue != null)
                                {
                                    listViewItem.SubItems.Add(regKey.KeyValue.ToString());
                                }
                                else
                                {
                                    listViewItem.SubItems.Add(String.Empty);
                                }
                            }
                        }
                        else
                        {
                            listViewItem.ImageIndex = 0;
                            listViewItem.SubItems.Add(SystemControl.Resources.strings.KeyType);
                            listViewItem.Group = GetListViewGroup(SystemControl.Resources.strings.KeyTypeGroup);
                            if (regKey.KeyValue != null)
                            {
                                listViewItem.SubItems.Add(regKey.KeyValue.ToString());
                            }
                            else
                            {
                                listViewItem.SubItems.Add(String.Empty);
                            }
                        }
                        #endregion

                        // Pending window messages run between rows, so the window keeps repainting
                        // while large packages load. Other handlers of this control can run in
                        // between; a click on another group replaces _colListViewContainer, so it
                        // is set back to this group's container before the row is added.
                        Application.DoEvents();
                        _colListViewContainer = container;
                        _colListViewContainer.ListItems.Add(listViewItem);
                    }

                    // The container is attached to the group only after every row has been added.
                    e.GroupListItem.DetailsContainer = _colListViewContainer;
                }
            }
        }

        /// <summary>
        /// Hovering inside a detail container shows the row-level ignore entry in the shared
        /// context menu and hides the group-level one. CollapsibleListItem_ItemHover does the
        /// reverse.
        /// </summary>
        private void ColListViewContainer_MouseHover(object sender, EventArgs e)
        {
            EnableContextMenu(false);
        }

        private void CollapsibleListItem_CheckStateChanged(object sender, CollapsibleListItemEventArgs e)
        {
            // Updates the Delete flags of every entry in the clicked group's package.
            if (e != null && e.GroupListItem != null && e.GroupListItem.Tag != null)
            {
                #region oncheckstate changed
                List<RegKeyEx> regKeys =
                    _regKeyExList.FindAll(delegate(RegKeyEx item) { return item.PackageGuid.Equals((e.GroupListItem.Tag as RegKeyEx).PackageGuid); });

                foreach (RegKeyEx regKey in regKeys)
                {
                    // Checked sets every entry of the package to true, and Unchecked sets every
                    // one to false. Indeterminate changes only the entry whose Guid matches the
                    // changed row, copying that row's checkbox, and leaves all other entries as
                    // they were.
                    regKey.Delete = e.GroupListItem.CheckboxCheckState == CheckState.Checked ? true : e.GroupListItem.CheckboxCheckState == CheckState.Unchecked ? false : e.ChangedListViewItem != null && (e.ChangedListViewItem.Tag as RegKeyEx).Guid.Equals(regKey.Guid) ? e.ChangedListViewItem.Checked : regKey.Delete;
                }
                #endregion
            }
        }

        private void CollapsibleListItem_ItemRightClicked(object sender, CollapsibleListItemEventArgs e)
        {
            if (e != null && e.GroupListItem != null)
            {
                // Remembered so that the group-level ignore menu entry knows which group the
                // context menu was opened for.
                _rightClickedCollapsibleListItem = e.GroupListItem;
            }
            else
            {
                _rightClickedCollapsibleListItem = null;
            }
        }
        #endregion
        #region controls events
        private void clvErrorList_ListItemsChanged(object sender, EventArgs e)
        {
            // An empty list shows the no-errors message instead of the loading text.
            if (clvErrorList.Items.Count == 0)
            {
                clvErrorList.WaitingText = strings.NoErrorsAvailable;
            }
        }

        private void clvErrorList_MouseHover(object sender, EventArgs e)
        {
            // Gives keyboard focus to the group list whenever the mouse rests over it.
            clvErrorList.Focus();
        }

        private void mnuUnselectAll_Click(object sender, EventArgs e)
        {
            CheckItems(false);
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            CheckItems(true);
        }

        void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // The border panel follows the control's own colour, so both take the theme's client
            // back colour.
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            borderPanel1.BackColor = BackColor;
        }

        private void AlwaysIgnoreCollapsibleItemMenu_Click(object sender, EventArgs e)
        {
            if (_rightClickedCollapsibleListItem != null)
            {
                // Unchecks the group box before reporting the group's Tag entry, which is the
                // first entry of that package that FillList met.
                _rightClickedCollapsibleListItem.CheckboxCheckState = CheckState.Unchecked;
                RegKeyEx regKeyEx = _rightClickedCollapsibleListItem.Tag as RegKeyEx;

                if (regKeyEx != null)
                {
                    OnItemToExcetionList(new EventArgs<RegKeyEx>(regKeyEx));
                }
            }
        }

        private void AlwaysIgnoreListviewItemMenu_Click(object sender, EventArgs e)
        {
            // Acts on the selected rows of the most recently expanded container. Each row whose
            // Tag is an entry is unchecked and raises the event once.
            if (_colListViewContainer != null && _colListViewContainer.SelectedListItems != null)
            {
                foreach (ListViewItem listViewItem in _colListViewContainer.SelectedListItems)
                {
                    if (listViewItem.Tag is RegKeyEx)
                    {
                        listViewItem.Checked = false;
                        OnItemToExcetionList(new EventArgs<RegKeyEx>(listViewItem.Tag as RegKeyEx));
                    }
                }
            }
        }

        private void CollapsibleListItem_ItemHover(object sender, CollapsibleListItemEventArgs e)
        {
            // Hovering over a group shows the group-level ignore entry and hides the row-level
            // one.
            EnableContextMenu(true);
        }
        #endregion
        #region private methods
        private List<RegKeyEx> GetRange()
        {
            // With no list, the navigation panel is collapsed and null is returned, which makes
            // FillList stop.
            if (_regKeyExList == null)
            {
                splitContainer1.Panel1Collapsed = true;
                return _regKeyExList;
            }

            List<RegKeyEx> differentPackages = CountOfDiffPackages(_regKeyExList);
            int count;
            
            // Up to MAXLISTENTRIES packages, the full entry list is returned rather than one entry
            // per package; FillList still creates only one group per PackageGuid.
            if (differentPackages.Count <= MAXLISTENTRIES)
            {
                splitContainer1.Panel1Collapsed = true;
                return _regKeyExList;
            }

            // ist notwendig, damit die angekreuzten Items sichtbar werden (selbst mit 100 Eintraegen im Listview gridden die) und weiterhin die Buttons sichtbar sind.
            if (differentPackages.Count < ((_pageIndex + 1) * MAXLISTENTRIES))
            {
                // For the last, partial page, only the remaining packages are taken. With 250
                // packages on page index 2, 250 < 300, so the count is 250 - 200 = 50 and the
                // range is (200, 50); pages 0 and 1 take 100 each.
                count = differentPackages.Count - (_pageIndex * MAXLISTENTRIES);
            }
            else {
                count = MAXLISTENTRIES;
            }
            splitContainer1.Panel1Collapsed = false;
            // Returns the first entry of each package in this page's window, so each item yields
            // one group.
            return differentPackages.GetRange(_pageIndex * MAXLISTENTRIES, count);
        }

        private void FillList()
        {
            // The page contents are chosen before any control is touched; a null result leaves the
            // current display as it is.
            List<RegKeyEx> list = GetRange();

            if (list == null)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            // kann nicht im SetDefaultText gemacht werden, da SetDefaultText einmal in davor bei Click()
            // ausgefuehrt wird. Im ersten Durchlauf existiert _regKeyExList aber noch nicht.

            lblTotalEntries.Text = String.Format(SystemControl.Resources.strings.ErrorListEntriesTotal, _regKeyExList.Count);
            // Shows the one-based page over the page count; for example, index 1 of 3 pages is
            // shown as page 2 of 3.
            lblPage.Text = String.Format(SystemControl.Resources.strings.ErrorListEntriesCurrent, _pageIndex + 1, CountOfPages);

            // Both travel buttons stay disabled while filling; EnableNaviButtons turns them back
            // on at the end. On the empty path below, they stay disabled.
            tvbNaviButtons.ForwardEnabled = false;
            tvbNaviButtons.BackEnabled = false;

            clvErrorList.WaitingText = strings.WaitingText;

            lock (list)
            {
                clvErrorList.Items.Clear();
                tvbNaviButtons.ResetText();

                // An empty page shows the no-errors message and returns before BeginUpdate, so
                // BeginUpdate and EndUpdate stay paired on every path.
                if (list == null || list.Count == 0)
                {
                    clvErrorList.WaitingText = strings.NoErrorsAvailable;
                    clvErrorList.ShowWaitingText = true;
                    Cursor = Cursors.Default;
                    return;
                }

                clvErrorList.BeginUpdate();

                clvErrorList.LoadingProgress.Visible = true;
                // The progress bar advances once per entry in the page list, including entries
                // that add no group, so it reaches Maximum at the last entry.
                clvErrorList.LoadingProgress.Maximum = list.Count;

                WindowsAPI.ReduceAppMemory();

                int progressValue = 0;
                int regKeyExCount;
                int deletableItemsCount;
                int nonDeletableItemsCount;
                foreach (RegKeyEx regKeyEx in list)
                {
                    clvErrorList.LoadingProgress.Value = ++progressValue;
                    // Pending window messages are handled after each step, so the progress bar
                    // repaints while the list is being built.
                    Application.DoEvents();

                    // wenn Category angegeben und ihr Typ passt nicht, bzw. normale Liste gefuellt werden soll, dann .....
                    if (!_categoryModus || _category == null || _category.Icon_ID == regKeyEx.Category.Icon_ID)
                    {
                        #region create list item
                        // Skips entries whose package already has a group. This is how one group
                        // per PackageGuid results when GetRange returns the whole entry list.
                        if (!clvErrorList.Items.Exists(delegate(CollapsibleListItem colItem)
                                                       {
                                                           if (!(colItem.Tag is RegKeyEx)) return false;
                                                           return (colItem.Tag as RegKeyEx).PackageGuid.Equals(regKeyEx.PackageGuid);
                                                       }))
                        {
                            // wie viele Eintraege yu diesem ErrorType im Schluessel
                            regKeyExCount =
                                _regKeyExList.FindAll(delegate(RegKeyEx regKeyExItem) { return regKeyExItem.PackageGuid.Equals(regKeyEx.PackageGuid); }).
                                    Count;

                            // regKeyExCount above and the checkbox counts below run over the
                            // whole entry list. No unmarked entry gives Checked, no marked entry
                            // gives Unchecked, and a mix gives Indeterminate: with 2 of 3 marked the
                            // group shows Indeterminate.
                            CollapsibleListItem colListItem = new CollapsibleListItem();

                            // Anzahl der angekreuzte Eintraege zaehlen
                            deletableItemsCount = _regKeyExList.FindAll(
                                                                delegate(RegKeyEx deletableItems) {return deletableItems.PackageGuid.Equals(regKeyEx.PackageGuid) && deletableItems.Delete;}
                                                              ).Count;
                            // Anzahl der nicht angekreuzte Eintraege: the package's entries that
                            // are not ticked.
                            nonDeletableItemsCount = regKeyExCount - deletableItemsCount;
                            // Entsprechende anhaekeln bestimmen
                            colListItem.CheckboxCheckState = nonDeletableItemsCount == 0 ? CheckState.Checked :
                                                             deletableItemsCount == 0 ? CheckState.Unchecked :
                                                             CheckState.Indeterminate;

                            // Anzeigetext erzeugen
                            String subKey = String.Format("{0}\\{1}", regKeyEx.MainKey.Name, regKeyEx.SubKey);
                            String errorDesc;

                            // Beschreibung des Fehlers
                            if (regKeyExCount > 1)
                            {
                                // The resource string named after the error type is followed by
                                // the entry count and the plural label; a single entry uses the
                                // singular label in the else branch.
                                errorDesc = String.Format("{0} ({1} {2})",
                                                          strings.ResourceManager.GetString(regKeyEx.RegKeyErrorType.ToString()),
                                                          regKeyExCount, strings.Entries);
                            }
                            else
                            {
                                errorDesc = String.Format("{0} ({1} {2})",
                                                          strings.ResourceManager.GetString(regKeyEx.RegKeyErrorType.ToString()), regKeyExCount,
                                                          strings.Entry);
                            }

                            // The group shows two lines: the main key name and sub key joined by a
                            // backslash, then the error description.
                            colListItem.Text = String.Format("{0}\n{1}", subKey, errorDesc);
                            colListItem.ToolTipText = errorDesc;
                            colListItem.ShowToolTip = true;
                            colListItem.CheckboxToolTip = SystemControl.Resources.strings.RemoveCheckboxToolTip;

                            // Ereignishadler registrieren
                            colListItem.ItemClicked += new EventHandler<CollapsibleListItemEventArgs>(CollapsibleListItem_ItemClicked);
                            colListItem.CheckStateChanged += new EventHandler<CollapsibleListItemEventArgs>(CollapsibleListItem_CheckStateChanged);
                            colListItem.ItemRightClicked += new EventHandler<CollapsibleListItemEventArgs>(CollapsibleListItem_ItemRightClicked);
                            colListItem.ItemHover += new EventHandler<CollapsibleListItemEventArgs>(CollapsibleListItem_ItemHover);

                            // The Tag stores this first entry of the package; ItemClicked,
                            // CheckStateChanged and the ignore menu all use its PackageGuid.
                            colListItem.Tag = regKeyEx;
                            clvErrorList.Items.Add(colListItem);

                            Application.DoEvents();
                        }
                        #endregion
                    }
                }

                
            }

            #region set visible
            // The list is hidden when no group was created, for example when category mode
            // filtered out every entry, and shown again when a later fill creates one.
            clvErrorList.Visible = clvErrorList.Items.Count > 0;
            #endregion

            // The progress bar is hidden and drawing is resumed only after all groups have been
            // added.
            clvErrorList.LoadingProgress.Visible = false;
            clvErrorList.EndUpdate();

            // Re-enables the travel buttons for the page that was just filled.
            EnableNaviButtons();

            WindowsAPI.ReduceAppMemory();

            Cursor = Cursors.Default;
        }

        private void EnableNaviButtons()
        {
            #region forward
            // Forward is enabled unless this is the last page. Its tooltip names the next page
            // one-based, so on index 0 it shows page 2.
            if (_pageIndex < CountOfPages - 1)
            {
                tvbNaviButtons.ForwardEnabled = true;
                tvbNaviButtons.ForwardToolTip = String.Format(strings.ForwardToPage, _pageIndex + 2);
            }
            else
            {
                tvbNaviButtons.ForwardEnabled = false;
            }

            // Back is enabled on every page after the first. Its tooltip names the previous page
            // one-based, which equals _pageIndex; on index 2 it shows page 2.
            if (_pageIndex > 0)
            {
                tvbNaviButtons.BackEnabled = true;
                tvbNaviButtons.BackToolTip = String.Format(strings.BackToPage, _pageIndex);
            }
            else
            {
                tvbNaviButtons.BackEnabled = false;
            }
            #endregion
        }

        /// <summary>
        /// Fügt in das ToolStrip für die direkte Seitenansteuerung die Anzahl der Seiten.
        /// </summary>
        private void SetMenuToNaviButtons()
        {
            ToolStripButton item = null;
            // The menu is rebuilt from scratch with one button per page, labelled from 1. An empty
            // list or one with no packages gives an empty menu.
            mnuNaviButtons.Items.Clear();

            for (byte b = 0; b < CountOfPages; b++)
            {
                item = new ToolStripButton(string.Format(SystemControl.Resources.strings.Page, b + 1));
                // The page index is stored as a byte. mnuNaviButtons_ItemClicked unboxes it as
                // exactly that type, so the two must stay in step.
                item.Tag = b;
                mnuNaviButtons.Items.Add(item);
            }
        }

        private void mnuNaviButtons_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Jumps straight to the chosen page and refills it. The button bar is enabled again by
            // FillList.
            _pageIndex = (byte)e.ClickedItem.Tag;
            FillList();
        }

        private void tvbNaviButtons_ItemClicked(object sender, TravelButtonItemClickedEventArgs e)
        {
            if (e.ClickedItem == TravelButtonItem.Back)
            {
                // Back has no effect on the first page.
                if (_pageIndex > 0)
                {
                    _pageIndex--;
                    FillList();
                }
            }
            else if (e.ClickedItem == TravelButtonItem.Forward)
            {
                // Forward moves one page further and refills the list.
                if (_pageIndex < CountOfPages)
                {
                    _pageIndex++;
                    FillList();
                }
            }
        }

        /// <summary>
        /// Zählt die unterschiedlichen Pakete und stellt diese in einer Liste zusammen.
        /// </summary>
        /// <param name="regKeyExList">Liste des Pakets</param>
        /// <returns>Pakelliste</returns>
        private List<RegKeyEx> CountOfDiffPackages(RegKeyExList regKeyExList)
        {
            // Keeps the first entry of each PackageGuid in its original order; for example,
            // entries of packages A, B, A, C give A, B, C. Each entry is compared against all
            // entries kept so far.
            List<RegKeyEx> differentPackages = new List<RegKeyEx>();
            regKeyExList.ForEach(delegate(RegKeyEx regKeyEx)
                                    {
                                        if (!differentPackages.Exists(delegate(RegKeyEx regKeyExInt) { return regKeyEx.PackageGuid.Equals(regKeyExInt.PackageGuid); }))
                                        {
                                            differentPackages.Add(regKeyEx);
                                        }
                                    });
            return differentPackages;
        }

        private void CheckItems(bool isChecked)
        {
            if (clvErrorList != null)
            {
                // Sets every visible group on the current page to Checked or Unchecked. The
                // entries' Delete flags change only through CollapsibleListItem_CheckStateChanged,
                // which is attached to each group.
                foreach (CollapsibleListItem item in clvErrorList.Items)
                {
                    item.CheckboxCheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Mach die separaten Context-Menü-Einträge für die CollapsibleContainer und ListViewItems sichtbar/unsichtbar.
        /// </summary>
        /// <param name="activateCollapsibleContextMenu">true, wenn das Pfad-Context-Menü aktiviert werden soll.</param>
        private void EnableContextMenu(bool activateCollapsibleContextMenu)
        {
            // Exactly one of the two ignore entries is visible at any time; the designer starts
            // with the group-level one shown.
            AlwaysIgnoreCollapsibleItemMenu.Visible = activateCollapsibleContextMenu;
            AlwaysIgnoreListviewItemMenu.Visible = !activateCollapsibleContextMenu;
        }
        #endregion
        private ListViewGroup GetListViewGroup(string groupName)
        {
            bool found = false;
            ListViewGroup listViewGroup = null;

            try
            {
                // Looks for a group in the current detail container whose header equals the name.
                // A new group is added with the name as both key and header, so repeated rows of
                // the same type share one group.
                foreach (ListViewGroup l in _colListViewContainer.Groups)
                {
                    if (l.Header != null && l.Header.Equals(groupName))
                    {
                        found = true;

                        listViewGroup = l;
                        break;
                    }
                }

                if (!found)
                {
                    listViewGroup = _colListViewContainer.Groups.Add(groupName, groupName);
                }
            }
            catch (ObjectDisposedException ode)
            {
                // Any failure while searching or adding is only written to the trace; the method
                // then returns null or the group found so far.
                Trace.WriteLine(null, TraceLevel.Error, ode);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }

            return listViewGroup;
        }
    }
}
