/*
 * Shows Internet Explorer registry tweaks as tabbed lists of check boxes, plus editors for the
 * search provider, browser title and toolbar background picture, and a check box above the tabs
 * for the options lock; changed tweaks are written back through their own objects. Data flows from
 * IEConfig.GetTweakOptions and IESearchProvider.GetTweakOptions into list items, text boxes and
 * control Tag properties. Each user edit calls IEConfig.Change or sets KeyValue, then toggles that
 * object in the shared Changes list. Most loading is deferred: handlers set _reload and start
 * LoadTimer, and its tick fills only the selected tab through FillListViewContent. Apply writes
 * the search provider and every pending change, then runs the reset path, which unchecks all
 * lists, empties Changes and schedules a forced reload. The Apply and Reset buttons follow whether
 * Changes holds any entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Resources;
using Evrefen.Tweak;

namespace Evrefen.SystemControl.Controls
{
    #region Class IExplorerControl

    /// <summary>
    /// The IExplorerControl is used to set IE settings.
    /// </summary>
    public partial class IExplorerControl : BaseControl
    {
        #region Fields (2)

        /// <summary>
        /// Pending edits, created on first use by Changes. ChangeChangesList adds an object on its
        /// first edit and removes it on the next, so undoing a check leaves this list as it was.
        /// </summary>
        private List<IEConfig> _changes;
        /// <summary>
        /// Update flag for the next LoadTimer tick. Reset, Apply and Update set it true, which
        /// forces the selected tab to be rebuilt. A tab switch sets it false, which fills only a
        /// tab that is still empty.
        /// </summary>
        private bool _reload;

        // Used to avoid a wrong cast in ListView_ItemCheck() while FillListViewContent() runs
        private bool _fillListViewContent;

        #endregion Fields

        // The user string for the connecting browser
        private object _ieUserAgent;

        #region Constructors (2)

        /// <summary>
        /// Default Constructor
        /// </summary>
        private IExplorerControl()
            : base(null)
        {
            // This path passes a null frame to the base and only builds the controls. It
            // subscribes to no culture or theme events and sets no localized texts.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IExplorerControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();

            // A culture change calls SetDefaultTexts with a real sender, so the selected tab is
            // also rebuilt after the texts change.
            Frame.CultureChanged += SetDefaultTexts;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            // A null sender applies the texts without filling any list; the first fill waits for
            // Load and the timer tick.
            SetDefaultTexts(null, null);
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Gets the changes.
        /// </summary>
        private List<IEConfig> Changes
        {
            get
            {
                // Lazy creation means Changes never returns null, so callers need no null checks.
                if (_changes == null)
                {
                    _changes = new List<IEConfig>();
                }

                return _changes;
            }
        }

        /// <summary>
        /// True when the stored user agent string reports IE 5 or IE 6, or cannot be read at all.
        /// For example, a value containing "MSIE 6.0" yields true and one containing "MSIE 7.0"
        /// yields false.
        /// </summary>
        private bool IsSmallerIE7
        {
            get
            {
                // The registry value is read once and cached. A null result is not cached, so a
                // missing value is looked up again on every access.
                if (_ieUserAgent == null)
                {
                    _ieUserAgent = Frame.RegistryFunction.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser,
                        @"Software\Microsoft\Windows\CurrentVersion\Internet Settings", @"User Agent");
                }

                // A missing value counts as an old browser. That keeps the Search and Background
                // Picture tabs in Load and keeps Profiles entries in FillListView.
                if ((_ieUserAgent == null) || (_ieUserAgent != null &&
                    (_ieUserAgent.ToString().Contains("MSIE 6") || _ieUserAgent.ToString().Contains("MSIE 5"))))
                {
                    return true;
                }
                return false;
            }
        }

        #endregion Properties

        #region Methods (29)


        private void SetDefaultTexts(object sender, EventArgs e)
        {
            // Every caption is replaced with its entry from the strings resources, overwriting the
            // designer placeholders such as label1 and checkBox1.
            cptIExplorerHeader.Text = Resources.strings.IExplorerSettings;

            SelectAll.Text = Resources.strings.SelectAll;
            UnselectAll.Text = Resources.strings.UnselectAll;
            mnuUpdate.Text = Resources.strings.Refresh;

            GeneralTab.Text = Resources.strings.GeneralTab;
            SecurityTab.Text = Resources.strings.SecurityTab;
            PrivacyTab.Text = Resources.strings.PrivacyTab;
            ContentTab.Text = Resources.strings.ContentTab;
            ConnectionTab.Text = Resources.strings.ConnectionTab;
            ProgramsTab.Text = Resources.strings.ProgramsTab;
            AdvancedTab.Text = Resources.strings.AdvancedTab;
            MenuAndOtherOptionsTab.Text = Resources.strings.MenuAndOtherSettingsTab;
            BrowserTitleTab.Text = Resources.strings.BrowserTitleTab;
            BackgroundPictureTab.Text = Resources.strings.BackgroundPictureTab;
            SearchTab.Text = Resources.strings.SearchTab;

            // All list views share one Name column header text.
            colGeneralName.Text = Resources.strings.Name;
            colAdvancedName.Text = Resources.strings.Name;
            colContentName.Text = Resources.strings.Name;
            colConnectionName.Text = Resources.strings.Name;
            colProgramsName.Text = Resources.strings.Name;
            colAdvancedName.Text = Resources.strings.Name;
            colPrivayName.Text = Resources.strings.Name;
            colSecurityName.Text = Resources.strings.Name;
            colMenuAndOtherOptions.Text = Resources.strings.Name;

            ckbNoBrowserOptions.Text = Resources.strings.NoBrowserOptions;
            ApplySettings.Text = Resources.strings.ApplySettings;
            ResetChanges.Text = Resources.strings.ResetChanges;
            DefaultSettings.Text = Resources.strings.DefaultSettings;
            lblGeneralDescription.Text = Resources.strings.GeneralDescription;
            ckbGeneralSelectAll.Text = Resources.strings.SelectAll;
            lblSecurityDescription.Text = Resources.strings.SecurityDescription;
            ckbSecuritySelectAll.Text = Resources.strings.SelectAll;
            lblContentDescription.Text = Resources.strings.ContentDescription;
            ckbContentSelectAll.Text = Resources.strings.SelectAll;
            lblPrivacyDescription.Text = Resources.strings.PrivacyDescription;
            ckbPrivacySelectAll.Text = Resources.strings.SelectAll;
            lblConnectionDescription.Text = Resources.strings.ConnectionDescription;
            ckbConnectionSelectAll.Text = Resources.strings.SelectAll;
            lblProgramsDescription.Text = Resources.strings.ProgramsDescription;
            ckbProgramsSelectAll.Text = Resources.strings.SelectAll;
            lblAdvanedDescription.Text = Resources.strings.AdvancedDescription;
            ckbAdvancedSelectAll.Text = Resources.strings.SelectAll;
            lblSearchDescription.Text = Resources.strings.SearchDescription;
            lblMenuAndOtherDescription.Text = Resources.strings.MenuAndOtherDescription;
            ckbMenuAndOtherSelectAll.Text = Resources.strings.SelectAll;
            lblBrowserTitleDescription.Text = Resources.strings.BrowserTitleDescription;
            lblBackgroundPictureDescription.Text = Resources.strings.BackgroundPictureDescription;
            lblBackgroundPreview.Text = Resources.strings.Preview;
            ChoosePicture.Text = Resources.strings.ChoosePicture;
            RemovePicture.Text = Resources.strings.RemovePicture;
            lblSearchProvider.Text = Resources.strings.SearchProvider;
            lblSearchURL.Text = Resources.strings.SearchURL;

            // FillListViewContent(true) rebuilds only the selected tab's content and the options
            // check box; lists already filled on other tabs are not rebuilt here.
            if (sender != null)
            {
                // Only reload the content when called by the culture change, not from the constructor
                FillListViewContent(true);
            }
        }

        private void IExplorerControl_Load(object sender, EventArgs e)
        {
            // All eight lists share one sorter object, so its sort column and order carry over
            // from one list to the next.
            lvwGeneral.ListViewItemSorter = ListViewSorter;
            lvwSecurity.ListViewItemSorter = ListViewSorter;
            lvwPrivacy.ListViewItemSorter = ListViewSorter;
            lvwContent.ListViewItemSorter = ListViewSorter;
            lvwConnection.ListViewItemSorter = ListViewSorter;
            lvwPrograms.ListViewItemSorter = ListViewSorter;
            lvwAdvanced.ListViewItemSorter = ListViewSorter;
            lvwMenuAndOther.ListViewItemSorter = ListViewSorter;

            // Tabs are removed rather than hidden, and ApplySettings_Click checks
            // TabPages.Contains(SearchTab) to decide whether to write a search provider.
            if (!IsSmallerIE7)
            {
                // If its not IE5 or IE6, forbid the tabs SearchSettings and BackgroundPicture
                tabControl1.TabPages.Remove(SearchTab);
                tabControl1.TabPages.Remove(BackgroundPictureTab);
            }

            // Filling is deferred to the first tick; the designer leaves Interval at the WinForms
            // default of 100 ms. _reload is still false here, which is enough to fill the selected
            // list because it is empty.
            LoadTimer.Start();
            // Applies the current theme colors once; later changes arrive through the
            // SchemeChanged subscription made in the constructor.
            ThemeManager_SchemeChanged(sender, e);
        }

        /// <summary>
        /// Handles the SchemeChanged event of the themeManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // The panel copies the control's own back color so both areas match the theme's client
            // color.
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            pnlIExplorerContent.BackColor = BackColor;
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Action without condition
            LoadTimer.Stop();

            // The timer was stopped above, so each Start yields exactly one fill. Several requests
            // made before the tick merge into a single fill that uses the last _reload value set.
            FillListViewContent(_reload);
        }

        private void ApplySettings_Click(object sender, EventArgs e)
        {
            // The search provider is not kept in Changes. It is written only when the Search tab
            // exists, which is for IE 5 or 6 or an unreadable user agent.
            if (tabControl1.TabPages.Contains(SearchTab))
            {
                IESearchProvider searchProvider = cboSearch.SelectedItem as IESearchProvider;

                if (searchProvider != null)
                {
                    searchProvider.SetTweakOptions(Frame);
                }
            }

            // Each pending tweak writes itself through the frame. Changes is not cleared here; the
            // reset call below clears it.
            foreach (IEConfig item in Changes)
            {
                item.SetTweakOptions(Frame);
            }

            // After writing, this runs the reset path: all lists are unchecked, Changes is
            // emptied, both buttons are disabled, and the selected tab is reloaded with _reload
            // true so it shows the stored values.
            ResetChanges_Click(sender, e);
        }

        private void RemovePicture_Click(object sender, EventArgs e)
        {
            // The preview is cleared even when no tweak object is attached to the picture box.
            picToolbarBackground.Image = null;
            // Tag holds the IEConfig that GetBackgroundPicture found. It stays null when no
            // background entry with a value was loaded.
            IEConfig ieConfig = picToolbarBackground.Tag as IEConfig;

            if (ieConfig != null)
            {
                Trace.WriteLine(null,
                    System.Diagnostics.TraceLevel.Verbose,
                    $@"IE background picture removed: {ieConfig.KeyValue}");

                // A null KeyValue marks the picture for removal, and ChangeChangesList then
                // toggles the object in the pending list.
                ieConfig.KeyValue = null;
                ChangeChangesList(ieConfig);
            }
        }

        private void ChoosePicture_Click(object sender, EventArgs e)
        {
            // FilterIndex is 1-based, so the first filter pair of the resource string is
            // preselected.
            openFileDialog1.Filter = strings.OpenFileDialogBMPFilter;
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            openFileDialog1.FilterIndex = 1;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The bitmap is built straight from the chosen file. An unreadable image throws
                // here, before KeyValue is set or any change is recorded.
                picToolbarBackground.Image = new Bitmap(openFileDialog1.FileName);

                IEConfig ieConfig = picToolbarBackground.Tag as IEConfig;

                if (ieConfig != null)
                {
                    // The stored value is the file path, not the image data.
                    ieConfig.KeyValue = openFileDialog1.FileName;

                    Trace.WriteLine(null,
                        System.Diagnostics.TraceLevel.Verbose,
                        $@"new IE background picture: {openFileDialog1.FileName}");

                    ChangeChangesList(ieConfig);
                }
            }
        }

        /// <summary>
        /// With DataSource bound and no ValueMember set, SelectedValue is the IESearchProvider
        /// object itself, and the cast below relies on that. Writing txtSearchURL.Text raises
        /// txtSearchURL_TextChanged; at index 0 that writes the same URL back into the provider.
        /// </summary>
        private void cboSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set the control to readonly for all none special search provider (empty entry or default providers)
            // The special search provider is the first entry
            txtSearchURL.ReadOnly = (cboSearch.SelectedIndex > 0);

            // Write the URL to the control (readonly or not readonly)
            txtSearchURL.Text = ((IESearchProvider)cboSearch.SelectedValue).URL.ToString();

        }

        /// <summary>
        /// Edits are stored only for the special provider at index 0, in both URL and URLSpecial.
        /// For the read-only providers the text change comes from cboSearch_SelectedIndexChanged
        /// and is ignored here.
        /// </summary>
        private void txtSearchURL_TextChanged(object sender, EventArgs e)
        {
            if (cboSearch.SelectedIndex == 0) // Special search provider index is zero
            {
                IESearchProvider searchProvider = (IESearchProvider)cboSearch.SelectedItem;
                searchProvider.URL = txtSearchURL.Text;
                searchProvider.URLSpecial = txtSearchURL.Text;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab switch fills the newly shown tab only if its list or control is still empty,
            // so unapplied checks on tabs already filled are kept. The Search tab is the
            // exception: its provider list is rebound every time.
            _reload = false;
            LoadTimer.Start();
        }

        private void SelectAll_Click(object sender, EventArgs e)
        {
            // Context menu command, Ctrl+A in the designer; it acts only on the list of the
            // selected tab.
            SelectFromContextMenu(true);
        }

        private void UnselectAll_Click(object sender, EventArgs e)
        {
            // Context menu command, Ctrl+U in the designer; it unchecks every item of the selected
            // tab's list.
            SelectFromContextMenu(false);
        }

        /// <summary>
        /// Handles the Click event of the mnuUpdate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuUpdate_Click(object sender, EventArgs e)
        {
            // Update (F5) discards pending edits without writing them, disables Apply and Reset,
            // and schedules a forced rebuild of the selected tab.
            Changes.Clear();
            ResetControls();
            _reload = true;
            LoadTimer.Start();
        }

        private void SelectAllCheckBox_Click(object sender, EventArgs e)
        {
            // Finds the first ListView on the selected tab and sets every item to the check box's
            // new state. Each resulting ItemCheck records the edit and recomputes this check box.
            foreach (Control item in this.tabControl1.SelectedTab.Controls)
            {
                // CheckBox item are always check all checkboxes
                if (item is ListView && sender is CheckBox)
                {
                    SelectListItems(item as ListView, (sender as CheckBox).Checked);
                    break;
                }
            }
        }

        private void ListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // This ItemCheck handler is shared by all eight lists. It pairs the firing list with
            // the first CheckBox on the selected tab, so it assumes the event comes from the list
            // on that tab.
            foreach (Control item in this.tabControl1.SelectedTab.Controls)
            {
                // Check the right tab
                if (item is CheckBox && sender is ListView)
                {
                    ListView_ItemCheck(sender as ListView, item as CheckBox, e);
                    break;
                }
            }
        }

        private void ResetChanges_Click(object sender, EventArgs e)
        {
            // Both the Reset Changes and Default Settings buttons are wired to this handler.
            // Unchecking below raises ItemCheck for each checked item, which calls Change(false)
            // and toggles the item in Changes. Changes is emptied afterwards whatever those
            // toggles did.
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "ResetChanges clicked");

            foreach (ListViewItem item in lvwGeneral.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwSecurity.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwPrivacy.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwContent.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwConnection.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwPrograms.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwMenuAndOther.CheckedItems)
            {
                item.Checked = false;
            }

            foreach (ListViewItem item in lvwAdvanced.CheckedItems)
            {
                item.Checked = false;
            }

            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Clear changes list ->");
            // Emptying Changes after the unchecking is what lets ResetControls disable Apply and
            // Reset.
            Changes.Clear();
            ResetControls();
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Clear changes list <-");
            // The forced reload rebuilds the selected tab from freshly read values, replacing the
            // IEConfig objects that the unchecking changed.
            _reload = true;
            LoadTimer.Start();
        }

        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The as cast gives null for a sender that is not a list, and SortListView ignores
            // null.
            SortListView(sender as ListView, e);
        }

        /// <summary>
        /// Moves keyboard focus to the list under the mouse without a click.
        /// </summary>
        private void ListView_MouseHover(object sender, EventArgs e)
        {
            ((ListView)sender).Focus();
        }

        private void txtBrowserTitle_MouseLeave(object sender, EventArgs e)
        {
            // The title is committed when the mouse leaves the text box, not on each keystroke.
            // Its Tag holds the IEConfig set by GetBrowserTitle.
            Control control = sender as Control;

            if (control == null)
            {
                return;
            }

            IEConfig newIEConfig = control.Tag as IEConfig;

            // Get mirrored registry settings which is used for default values
            IEConfig[] mirroredIEConfigs = IEConfig.GetTweakOptions(Frame, IETweakType.BrowserTitle);

            // The stored value is read again and compared with the text, so the pending state
            // follows the final text instead of toggling. Changes ends with one entry when the
            // text differs from the stored value, and with none when it matches.
            if ((newIEConfig != null) && mirroredIEConfigs != null && mirroredIEConfigs.Length > 0)
            {
                // For example, stored "Old" and typed "New" records one entry, and typing "Old"
                // back removes it. With no stored key, a non-empty title is a change and an empty
                // box drops any entry.
                if (mirroredIEConfigs[0].KeyValue == null)
                {
                    // If the mirrored registry setting is empty, the key is missing
                    // and no click isn't required
                    if (!control.Text.Equals(string.Empty))
                    {
                        // The key is missing and a new value is set
                        newIEConfig.KeyValue = control.Text;

                        // Remove followed by Add keeps at most one entry for this object, however
                        // many edits there are.
                        if (Changes.Contains(newIEConfig))
                        {
                            Changes.Remove(newIEConfig);
                        }

                        Changes.Add(newIEConfig);
                    }
                    else if (Changes.Contains(newIEConfig))
                    {
                        // The key is missing and the text is empty, remove the
                        // change
                        Changes.Remove(newIEConfig);
                    }
                }
                else if (!control.Text.Equals(mirroredIEConfigs[0].KeyValue.ToString()))
                {
                    newIEConfig.KeyValue = control.Text;

                    if (Changes.Contains(newIEConfig))
                    {
                        Changes.Remove(newIEConfig);
                    }

                    Changes.Add(newIEConfig);
                }
                else if (Changes.Contains(newIEConfig))
                {
                    Changes.Remove(newIEConfig);
                }

                // Runs for every comparison outcome, so Apply and Reset match the list afterwards.
                ResetControls();
            }
        }

        private void ckbNoBrowserOptions_Click(object sender, EventArgs e)
        {
            // For a CheckBox, Click fires after the box has toggled, so Checked already holds the
            // new state that is passed to Change.
            IEConfig noBrowserOption = ckbNoBrowserOptions.Tag as IEConfig;

            if (noBrowserOption == null)
            {
                return;
            }

            Trace.WriteLine(null,
                System.Diagnostics.TraceLevel.Verbose,
                $@"None browser options old: {noBrowserOption.KeyValue}");

            Trace.WriteLine(null,
                System.Diagnostics.TraceLevel.Verbose,
                $@"None browser options new: {ckbNoBrowserOptions.Checked}");

            noBrowserOption.Change(ckbNoBrowserOptions.Checked);
            // This toggles membership, so clicking twice returns Changes to its earlier contents.
            ChangeChangesList(noBrowserOption);
        }

        private void SortListView(ListView listView, ColumnClickEventArgs e)
        {
            // A null list or null arguments end the method without sorting.
            if ((listView == null) || (e == null))
            {
                return;
            }

            // Determine if clicked column is already the column that is being sorted.
            if (ListViewSorter.SortColumn == e.Column)
            {
                // Clicking the column already sorted flips the shared sorter between ascending and
                // descending.
                ListViewSorter.Order = ListViewSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                ListViewSorter.SortColumn = e.Column;
                // A new column gets the opposite of listView.Sorting. The designer leaves Sorting
                // at None, so a newly clicked column starts ascending.
                ListViewSorter.Order = listView.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            listView.Sort();
        }

        /// <summary>
        /// Handles the ItemCheck event of the listView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ItemCheckEventArgs"/> instance containing the event data.</param>
        private void ListView_ItemCheck(ListView listView, CheckBox checkBoxSelectAll, ItemCheckEventArgs e)
        {
            // Both are required; without a matching check box on the tab nothing happens.
            if ((listView == null) || (checkBoxSelectAll == null))
            {
                return;
            }

            // Use this to avoid a wrong cast
            // See IExplorerControl.FillListViewContent()
            if (!_fillListViewContent && e != null)
            {
                // Outside a fill, each item toggle is recorded through ChangeChangesList, which
                // calls Change on the item's IEConfig and toggles it in Changes.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                    $@"List entry changed: {listView.Items[e.Index]} = {e.NewValue}");

                ChangeChangesList(listView.Items[e.Index], e.NewValue);
            }

            // ItemCheck is raised before the item's state changes, so CheckedItems still shows the
            // old state and is corrected by one. For example, with five items and four checked,
            // checking the fifth gives 4 + 1 = 5, equal to the item count, so Select All becomes
            // Checked. Unchecking one of five checked items gives 4, so it becomes Indeterminate.
            int checkedCount = listView.CheckedItems.Count;

            if (e != null)
            {
                checkedCount += e.NewValue == CheckState.Checked ? 1 : -1;
            }

            if (checkedCount == 0)
            {
                checkBoxSelectAll.CheckState = CheckState.Unchecked;
            }
            else if (checkedCount < listView.Items.Count)
            {
                checkBoxSelectAll.CheckState = CheckState.Indeterminate;
            }
            else
            {
                checkBoxSelectAll.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Fills the content of the ListView. If the updateList parameter is true
        /// the content of all ListView itmes wil be new created.
        /// </summary>
        /// <param name="updateList">if set to <c>true</c> [update list].</param>
        private void FillListViewContent(bool updateList)
        {
            // Use this to avoid a "InvalidCastException" in ListView_ItemCheck()
            _fillListViewContent = true;

            // The flag set above makes items loaded as checked update only the Select All box;
            // they are not recorded as user changes.
            if (tabControl1.SelectedTab == GeneralTab)
            {
                FillListView(lvwGeneral, ckbGeneralSelectAll, IETweakType.General, updateList);
            }
            else if (tabControl1.SelectedTab == SecurityTab)
            {
                FillListView(lvwSecurity, ckbSecuritySelectAll, IETweakType.Security, updateList);
            }
            else if (tabControl1.SelectedTab == PrivacyTab)
            {
                FillListView(lvwPrivacy, ckbPrivacySelectAll, IETweakType.Privacy, updateList);
            }
            else if (tabControl1.SelectedTab == ContentTab)
            {
                FillListView(lvwContent, ckbContentSelectAll, IETweakType.Content, updateList);
            }
            else if (tabControl1.SelectedTab == ConnectionTab)
            {
                FillListView(lvwConnection, ckbConnectionSelectAll, IETweakType.Connection, updateList);
            }
            else if (tabControl1.SelectedTab == ProgramsTab)
            {
                FillListView(lvwPrograms, ckbProgramsSelectAll, IETweakType.Programs, updateList);
            }
            else if (tabControl1.SelectedTab == AdvancedTab)
            {
                FillListView(lvwAdvanced, ckbAdvancedSelectAll, IETweakType.Advanced, updateList);
            }
            else if (tabControl1.SelectedTab == MenuAndOtherOptionsTab)
            {
                FillListView(lvwMenuAndOther, ckbMenuAndOtherSelectAll, IETweakType.MenueAndOther, updateList);
            }
            else if (tabControl1.SelectedTab == SearchTab)
            {
                // The Search tab ignores updateList and rebinds its provider list on every fill.
                GetSearchSettings();
            }
            else if (tabControl1.SelectedTab == BrowserTitleTab)
            {
                GetBrowserTitle(updateList);
            }
            else if (tabControl1.SelectedTab == BackgroundPictureTab)
            {
                GetBackgroundPicture(updateList);
            }

            // The noBrowserOption options are displayed above the tabs (always)
            GetNoBrowserOptions(updateList);

            // Use this to avoid a wrong cast
            // See IExplorerControl.ListView_ItemCheck()
            _fillListViewContent = false;
        }

        /// <summary>
        /// Rebuilds one tab's list from IEConfig.GetTweakOptions. Without updateList a non-empty
        /// list is left as it is; otherwise the list is cleared and refilled.
        /// </summary>
        private void FillListView(ListView listView, CheckBox checkAllCheckBox, IETweakType ieTweakType, bool updateList)
        {
            try
            {
                if (listView == null || checkAllCheckBox == null)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, "ListView or CheckBox is null");
                    return;
                }

                // Leaves unapplied user checks in place when a tab is revisited.
                if (!updateList && listView.Items.Count > 0)
                {
                    return;
                }


                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, $@"FillListView {listView} ->");

                Cursor = Cursors.WaitCursor;
                // Select All is reset before items arrive; any ItemCheck raised while adding them
                // then sets it again from the running count.
                checkAllCheckBox.Checked = false;

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "BeginUpdate - clear list");

                listView.SuspendLayout();
                listView.Items.Clear();

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Read IEConfig");
                // A null result leaves the list empty; the finally block still resumes layout and
                // restores the cursor.
                IEConfig[] ieConfigs = IEConfig.GetTweakOptions(Frame, ieTweakType);

                if (ieConfigs == null || !updateList && listView.Items.Count > 0)
                {
                    return;
                }

                // Entries are skipped when named Profiles on newer browsers, when named
                // Persistent, when stored under HKEY_LOCAL_MACHINE for a non-admin user, or when
                // their value is null.
                foreach (IEConfig ieConfig in ieConfigs)
                {
                    // IE 7 don't have profiles
                    if (!IsSmallerIE7 && ieConfig.KeyName != null && ieConfig.KeyName.Equals("Profiles"))
                    {
                        continue;
                    }

                    // The persistent key is signed to IE 5 and 6
                    // There exsits no information about it on the internet
                    if (ieConfig.KeyName.Equals("Persistent"))
                    {
                        continue;
                    }

                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $@"current {ieConfig.Name}");

                    if (!Frame.Windows.UserIsAdmin && ieConfig.MainKey == Microsoft.Win32.Registry.LocalMachine)
                    {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "none system rights");
                    }
                    else
                    {
                        if (ieConfig.KeyValue == null)
                        {
                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "ieConfig.KeyValue is null");
                        }
                        else
                        {
                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                                $@"create {ieConfig.Text} ListViewItem");

                            ListViewItem listViewItem = new ListViewItem();
                            listViewItem.Text = ieConfig.Text;
                            listViewItem.Tag = ieConfig;
                            // An item starts checked when its stored value differs from the
                            // tweak's default, so a check means the non-default setting is in
                            // effect.
                            listViewItem.Checked = ieConfig.KeyValue != ieConfig.Default;
                            listView.Items.Add(listViewItem);

                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                                $@"{ieConfig.KeyName}={ieConfig.KeyValue}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced; the list keeps whatever items were added before the
                // failure.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, @"EndUpdate");

                if (listView != null)
                {
                    listView.ResumeLayout();
                }

                Cursor = Cursors.Default;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, $@"FillListView {listView} <-");
            }
        }

        private void GetBackgroundPicture(bool update)
        {
            try
            {
                // Without update, a picture box that already has a tag is left untouched,
                // including an unapplied choice or removal.
                if (!update && picToolbarBackground.Tag != null)
                {
                    return;
                }

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, @"GetBackgroundPicture ->");

                Cursor = Cursors.WaitCursor;

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Read IEConfig");
                IEConfig[] ieConfigs = IEConfig.GetTweakOptions(Frame, IETweakType.Background);

                if (ieConfigs == null)
                {
                    return;
                }

                foreach (IEConfig ieConfig in ieConfigs)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $@"current {ieConfig.Name}");

                    if (!Frame.Windows.UserIsAdmin && ieConfig.MainKey == Microsoft.Win32.Registry.LocalMachine)
                    {
                        Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "none system rights");
                    }
                    else
                    {
                        if (ieConfig.KeyValue == null)
                        {
                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "ieConfig.KeyValue is null");
                        }
                        else
                        {
                            // The preview is shown only when the stored value names an existing
                            // file.
                            if (System.IO.File.Exists(ieConfig.KeyValue.ToString()))
                            {
                                picToolbarBackground.Image = new Bitmap(ieConfig.KeyValue.ToString());
                            }

                            // Tag is assigned even when the file is missing, so Choose and Remove
                            // still have an object to edit.
                            picToolbarBackground.Tag = ieConfig;

                            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                                $@"{ieConfig.KeyName}={ieConfig.KeyValue}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, @"GetBackgroundPicture <-");
            }
        }

        private void GetSearchSettings()
        {
            // A new data source is bound on each call. Setting DataSource normally selects the
            // first entry, which runs cboSearch_SelectedIndexChanged and fills the URL box.
            cboSearch.DataSource = IESearchProvider.GetTweakOptions(Frame);
            cboSearch.DisplayMember = "Name";
        }

        private void GetBrowserTitle(bool update)
        {
            try
            {
                // Without update, an already tagged title box keeps its text, including an edit
                // not yet committed.
                if (!update && txtBrowserTitle.Tag != null)
                {
                    return;
                }

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, @"GetBrowserTitle ->");

                Cursor = Cursors.WaitCursor;

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Read IEConfig");
                IEConfig[] ieConfigs = IEConfig.GetTweakOptions(Frame, IETweakType.BrowserTitle);

                if (ieConfigs == null)
                {
                    return;
                }

                foreach (IEConfig ieConfig in ieConfigs)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $@"current {ieConfig.Name}");

                    if (ieConfig.KeyValue != null)
                    {
                        // A null stored value shows an empty box; with several entries the last
                        // one read wins, both for the text and the Tag.
                        txtBrowserTitle.Text = ieConfig.KeyValue.ToString();
                    }
                    else
                    {
                        txtBrowserTitle.Text = null;
                    }

                    txtBrowserTitle.Tag = ieConfig;

                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                        $@"{ieConfig.KeyName}={ieConfig.KeyValue}");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, @"GetBrowserTitle <-");
            }
        }

        /// <summary>
        /// Gets the none-Key-Value for the noBrowserOption check-box.
        /// </summary>
        /// <param name="update">if set to <c>true</c>, named will be freshly created; otherwise not.</param>
        private void GetNoBrowserOptions(bool update)
        {
            try
            {
                // Runs on every fill whatever tab is selected. Without update, an already loaded
                // box keeps its state, including an unapplied click.
                if (!update && ckbNoBrowserOptions.Tag != null)
                {
                    return;
                }

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, @"GetNoBrowserOptions ->");

                Cursor = Cursors.WaitCursor;

                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Read IEConfig");
                IEConfig[] ieConfigs = IEConfig.GetTweakOptions(Frame, IETweakType.NoBrowserOptions);

                if (ieConfigs == null)
                {
                    return;
                }

                foreach (IEConfig ieConfig in ieConfigs)
                {
                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, $@"current {ieConfig.Name}");

                    // Checked means the stored value differs from the default, the same rule used
                    // for list items. Setting Checked in code does not raise Click, so no change
                    // is recorded.
                    ckbNoBrowserOptions.Checked = ieConfig.KeyValue != ieConfig.Default;
                    ckbNoBrowserOptions.Tag = ieConfig;

                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                        $@"{ieConfig.KeyName}={ieConfig.KeyValue}");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, @"GetNoBrowserOptions <-");
            }
        }

        private void SelectFromContextMenu(bool checkedState)
        {
            // Maps the selected tab to its list. The Search, Browser Title and Background Picture
            // tabs have no list, so the commands do nothing there.
            if (this.tabControl1.SelectedTab == GeneralTab)
            {
                SelectListItems(lvwGeneral, checkedState);
            }
            else if (this.tabControl1.SelectedTab == SecurityTab)
            {
                SelectListItems(lvwSecurity, checkedState);
            }
            else if (this.tabControl1.SelectedTab == PrivacyTab)
            {
                SelectListItems(lvwPrivacy, checkedState);
            }
            else if (this.tabControl1.SelectedTab == ContentTab)
            {
                SelectListItems(lvwContent, checkedState);
            }
            else if (this.tabControl1.SelectedTab == ConnectionTab)
            {
                SelectListItems(lvwConnection, checkedState);
            }
            else if (this.tabControl1.SelectedTab == ProgramsTab)
            {
                SelectListItems(lvwPrograms, checkedState);
            }
            else if (this.tabControl1.SelectedTab == AdvancedTab)
            {
                SelectListItems(lvwAdvanced, checkedState);
            }
            else if (this.tabControl1.SelectedTab == MenuAndOtherOptionsTab)
            {
                SelectListItems(lvwMenuAndOther, checkedState);
            }
        }

        private void SelectListItems(ListView listview, bool checkedState)
        {
            if ((listview == null) || (listview.Items == null))
            {
                return;
            }

            // Every item is set to the given state, and the list's ItemCheck handler records each
            // resulting toggle in Changes.
            foreach (ListViewItem item in listview.Items)
            {
                if (item != null)
                {
                    item.Checked = checkedState;
                }
            }
        }

        private void ResetControls()
        {
            // Both buttons follow the pending list: enabled when it has one or more changes,
            // disabled when it is empty.
            ApplySettings.Enabled = Changes.Count > 0;
            ResetChanges.Enabled = Changes.Count > 0;
        }

        /// <summary>
        /// Changes the changes list, by checking the value of the ListViewItem
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="checkState">if set to <c>true</c> [checked].</param>
        private void ChangeChangesList(ListViewItem item, CheckState checkState)
        {
            // Only items tagged with an IEConfig count; anything else is ignored.
            if (item == null || item.Tag == null || !(item.Tag is IEConfig))
            {
                return;
            }

            IEConfig newIEConfig = item.Tag as IEConfig;

            // Change receives the new state from the event, because ItemCheck fires before the
            // item itself switches.
            newIEConfig.Change(checkState == CheckState.Checked);
            ChangeChangesList(newIEConfig);
        }

        /// <summary>
        /// Changes the changes list. The method uses the checked value of the parameter
        /// </summary>
        /// <param name="ieConfig">The ie configuration.</param>
        private void ChangeChangesList(IEConfig ieConfig)
        {
            if (ieConfig == null)
            {
                return;
            }

            // Membership toggles: the first edit of an object adds it and the next removes it. For
            // example, checking an item adds one entry and enables Apply; unchecking it again
            // leaves Changes empty and disables both buttons.
            if (Changes.Contains(ieConfig))
            {
                Changes.Remove(ieConfig);
            }
            else
            {
                Changes.Add(ieConfig);
            }

            ResetControls();
        }

        #region User-Defined

        /// <summary>
        /// Frees the User-Defined resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the timer and the context menu that InitializeComponent created with
            // it, so disposing the container releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion Methods
    }

    #endregion Class IExplorerControl
}
