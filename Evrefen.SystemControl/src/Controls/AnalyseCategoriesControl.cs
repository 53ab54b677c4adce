/*
 * Shows scan categories as checkable rows in a list view, where each row keeps its Category in
 * Tag, a PictureBox embedded in column 1 and, once reported, an error-count subitem. A caller
 * fills the list with Initialize. During a scan it calls CurrentScanCategory to mark the active
 * row with an arrow that the timer blinks, and AddErrorCount to show a finish image and the error
 * text and stop the blinking. Reset clears the images and error subitems before another run.
 * SelectedCategories returns the categories of checked rows, and selecting a row raises
 * SelectedIndexChanged unless the right mouse button is held.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Registry;
using Evrefen.Registry.Data;

namespace Evrefen.SystemControl.Controls
{
  public class AnalyseCategoriesControl : UserControl
    {
        #region [Constants]

        /// <summary>
        /// Column of each row's PictureBox; every embedded-control lookup pairs this column with
        /// the row's index in Items.
        /// </summary>
        private const int EMBEDDED_CONTROL_COLUMN = 1;

        #endregion

        #region [Events]

        [DefaultValue(null), Category("Behavior"),
        Description("Tritt ein, wenn ein neues Element der Kategorieliste selektiert wird.")]
        public event EventHandler<CategoryEventArgs> SelectedIndexChanged;

        /// <summary>
        /// Subscribers are invoked only when at least one is attached, so raising with none does
        /// not throw.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(CategoryEventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// Builds a fresh list on each read, in row order, and returns an empty list when nothing
        /// is checked; the cast relies on every row's Tag being a Category, as Initialize and
        /// RefreshListText set it.
        /// </summary>
        public System.Collections.Generic.List<Category> SelectedCategories
        {
            get
            {
                System.Collections.Generic.List<Category> categories = new System.Collections.Generic.List<Category>();

                foreach (ListViewItem item in lvwCategories.Items)
                {
                    if (item.Checked == true)
                        categories.Add((Category)item.Tag);
                }

                return categories;
            }
        }

        #endregion

        #region [Definitions]

        /// <summary>
        /// True from a right-button press until its release on the list, so a selection change
        /// caused by a right click raises no SelectedIndexChanged.
        /// </summary>
        private bool _showContextMenu;

        private IContainer components;
        private Evrefen.Controls.ListViewWithEmbeddedControls lvwCategories;
        private ColumnHeader colCategoryName;
        private ImageList imlSmallIcons;
        private ColumnHeader colCategoryErrors;
        private ContextMenuStrip cmsListMenu;
        private ToolStripMenuItem mnuSelectAll;
        private ToolStripMenuItem mnuUnselectAll;
        private ColumnHeader colProcessImage;
        private Timer currentCategoryTimer;

        #endregion

        public AnalyseCategoriesControl()
        {
            InitializeComponent();

            // ThemeManager's SchemeChanged is static and Dispose removes this handler; the direct
            // call right after applies the current colours at once.
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged +=
                new EventHandler(ThemeManager_SchemeChanged);
            mnuSelectAll.Text = Resources.strings.SelectAll;
            mnuUnselectAll.Text = Resources.strings.UnselectAll;

            ThemeManager_SchemeChanged(null, null);
        }

        /// <summary>
        /// A null list leaves the current rows as they are. Otherwise rows are rebuilt, all
        /// checked, with the empty subitem filling column 1 so a later error subitem lands at index
        /// 2; each PictureBox is registered under the same index i as its row.
        /// </summary>
        public void Initialize(System.Collections.Generic.List<Category> categoryList)
        {
            ListViewItem listItem = null;
            PictureBox categoryImage = null;

            if (categoryList == null)
                return;

            lvwCategories.Items.Clear();

            int i = 0;
            foreach (Category shortCategory in categoryList)
            {
                listItem = new ListViewItem();

                listItem.Text = shortCategory.Name;
                listItem.Checked = true;
                listItem.ImageIndex = shortCategory.Icon_ID;
                listItem.Tag = shortCategory;
                listItem.SubItems.Add("");

                lvwCategories.Items.Add(listItem);

                categoryImage = new PictureBox();
                lvwCategories.AddEmbeddedControl(categoryImage, EMBEDDED_CONTROL_COLUMN, i);
                i++;
            }
        }

        /// <summary>
        /// Rows are matched by ImageIndex against Icon_ID, so the first row whose icon equals a
        /// category's Icon_ID is updated. When that row already has an error subitem, its text is
        /// rebuilt from the count kept in the subitem's Tag.
        /// </summary>
        public void RefreshListText(System.Collections.Generic.List<Category> categoryList)
        {
            int errors = 0;

            if (categoryList == null)
                return;

            foreach (Category tmpCategory in categoryList)
            {
                foreach (ListViewItem item in lvwCategories.Items)
                {
                    if (item.ImageIndex == tmpCategory.Icon_ID)
                    {
                        item.Text = tmpCategory.Name;
                        item.Tag = tmpCategory;
                        // Only two subitems means no count has arrived yet for this row, so only
                        // name and Tag are refreshed.
                        if (item.SubItems.Count == 2)
                            break;

                        errors = (int)item.SubItems[2].Tag;
                        // A count of 1234 formats as "1,234"; zero takes the other branch because
                        // "#,###.#" renders 0 as an empty string.
                        if (errors > 0)
                            item.SubItems[2].Text = string.Format(Resources.strings.AnalysisErrorsFound, errors.ToString("#,###.#"));
                        else
                            item.SubItems[2].Text = string.Format(Resources.strings.AnalysisErrorsFound, errors);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the row whose category name compares equal, using culture-sensitive CompareTo, to
        /// the reported one. itemCount advances only past rows that do not match, so it holds the
        /// matched row's index for the embedded-control lookup. Each call appends a subitem, so a
        /// second report for the same row without Reset adds another one after index 2.
        /// </summary>
        public void AddErrorCount(CategoryErrorEventArgs e)
        {
            Category category = null;
            ListViewItem.ListViewSubItem subItem = null;
            int itemCount = 0;

            foreach (ListViewItem item in lvwCategories.Items)
            {
                category = item.Tag as Category;
                if (category != null && e.Category.Name.CompareTo(category.Name) == 0)
                {
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Tag = e.ErrorCount;

                    Control cntrl = lvwCategories.GetControlFromEmbeddedControlList(EMBEDDED_CONTROL_COLUMN, itemCount);
                    if (cntrl is PictureBox)
                        ((PictureBox)cntrl).Image = Properties.Resources.WizardFinish_16;

                    // Stopping the timer keeps the finish image in place; a running tick would
                    // otherwise clear or replace it.
                    currentCategoryTimer.Enabled = false;

                    if (e.ErrorCount > 0)
                        subItem.Text = string.Format(Resources.strings.AnalysisErrorsFound, e.ErrorCount.ToString("#,###.#"));
                    else
                        subItem.Text = string.Format(Resources.strings.AnalysisErrorsFound, e.ErrorCount);

                    item.SubItems.Add(subItem);
                    break;
                }
                itemCount++;
            }
        }

        /// <summary>
        /// Row names and checkboxes stay; clearing the timer's Tag makes any later tick return
        /// before touching a row.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < lvwCategories.Items.Count; i++)
            {
                Control cntrl = lvwCategories.GetControlFromEmbeddedControlList(EMBEDDED_CONTROL_COLUMN, i);
                if (cntrl is PictureBox)
                    ((PictureBox)cntrl).Image = null;

                if (lvwCategories.Items[i].SubItems.Count > 2)
                    lvwCategories.Items[i].SubItems.RemoveAt(2);
            }
            currentCategoryTimer.Tag = null;
            currentCategoryTimer.Enabled = false;
        }

        /// <summary>
        /// The list back colour is set to WhiteSmoke in both states, replacing the theme colour
        /// until the scheme next changes.
        /// </summary>
        public void Enable(bool enableState)
        {
            foreach (ListViewItem item in lvwCategories.Items)
            {
                item.Checked = enableState;
            }
            lvwCategories.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Enabled = enableState;
        }

        /// <summary>
        /// Null or empty text is ignored. The timer starts on the first report, and the matched
        /// row's index goes into its Tag for the tick handler; when no name matches, the timer
        /// keeps blinking the previously stored row.
        /// </summary>
        public void CurrentScanCategory(Common.StringReturnEventArgs e)
        {
            if (e == null || string.IsNullOrEmpty(e.Text) == true)
                return;

            if (currentCategoryTimer.Enabled == false)
                currentCategoryTimer.Start();

            for (int i = 0; i < lvwCategories.Items.Count; i++)
            {
                Category category = lvwCategories.Items[i].Tag as Category;
                if (category != null && e.Text.CompareTo(category.Name) == 0)
                {
                    Control cntrl = lvwCategories.GetControlFromEmbeddedControlList(EMBEDDED_CONTROL_COLUMN, i);
                    if (cntrl is PictureBox)
                        ((PictureBox)cntrl).Image = Properties.Resources.Arrow16;

                    currentCategoryTimer.Tag = i;
                    break;
                }
            }
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            this.BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
            lvwCategories.BackColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.ClientBackColor;
        }

        private void lvwCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            Category category = null;

            if (_showContextMenu == true)
                return;

            if (lvwCategories.SelectedItems == null || lvwCategories.SelectedItems.Count < 1)
                return;

            category = lvwCategories.SelectedItems[0].Tag as Category;
            OnSelectedIndexChanged(new CategoryEventArgs(category));
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvwCategories.Items)
            {
                item.Checked = true;
            }
        }

        private void mnuUnselectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvwCategories.Items)
            {
                item.Checked = false;
            }
        }

        private void lvwCategories_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                _showContextMenu = true;
        }

        private void lvwCategories_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                _showContextMenu = false;
        }

        /// <summary>
        /// Alternates the arrow on the row stored in the timer's Tag: showing it sets the next
        /// interval to 1000 ms, hiding it sets 500 ms, so the arrow is visible twice as long as it
        /// is hidden.
        /// </summary>
        private void currentCategoryTimer_Tick(object sender, EventArgs e)
        {
            if (currentCategoryTimer.Tag == null)
                return;

            Control cntrl = lvwCategories.GetControlFromEmbeddedControlList(EMBEDDED_CONTROL_COLUMN, (int)currentCategoryTimer.Tag);
            if (cntrl is PictureBox)
            {
                PictureBox pictureBox = (PictureBox)cntrl;
                if (pictureBox.Image == null)
                {
                    currentCategoryTimer.Interval = 1000;
                    pictureBox.Image = Properties.Resources.Arrow16;
                }
                else
                {
                    currentCategoryTimer.Interval = 500;
                    pictureBox.Image = null;
                }
            }
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged -=
                    new EventHandler(ThemeManager_SchemeChanged);

            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AnalyseCategoriesControl));
            cmsListMenu = new ContextMenuStrip(components);
            mnuSelectAll = new ToolStripMenuItem();
            mnuUnselectAll = new ToolStripMenuItem();
            imlSmallIcons = new ImageList(components);
            lvwCategories = new Evrefen.Controls.ListViewWithEmbeddedControls();
            colCategoryName = new ColumnHeader();
            colProcessImage = new ColumnHeader();
            colCategoryErrors = new ColumnHeader();
            currentCategoryTimer = new Timer(components);
            cmsListMenu.SuspendLayout();
            this.SuspendLayout();

            cmsListMenu.Items.AddRange(new ToolStripItem[] { mnuSelectAll, mnuUnselectAll });
            cmsListMenu.Name = "cmsListMenu";
            cmsListMenu.Size = new System.Drawing.Size(177, 48);

            mnuSelectAll.Name = "mnuSelectAll";
            mnuSelectAll.ShortcutKeys = Keys.Control | Keys.A;
            mnuSelectAll.Size = new System.Drawing.Size(176, 22);
            mnuSelectAll.Text = "Select all";
            mnuSelectAll.Click += new EventHandler(mnuSelectAll_Click);

            mnuUnselectAll.Name = "mnuUnselectAll";
            mnuUnselectAll.ShortcutKeys = Keys.Control | Keys.U;
            mnuUnselectAll.Size = new System.Drawing.Size(176, 22);
            mnuUnselectAll.Text = "Unselect all";
            mnuUnselectAll.Click += new EventHandler(mnuUnselectAll_Click);

            imlSmallIcons.ImageStream = (ImageListStreamer)resources.GetObject("imlSmallIcons.ImageStream");
            imlSmallIcons.TransparentColor = System.Drawing.Color.Transparent;
            imlSmallIcons.Images.SetKeyName(0, "info_16.ico");
            imlSmallIcons.Images.SetKeyName(1, "");
            imlSmallIcons.Images.SetKeyName(2, "");
            imlSmallIcons.Images.SetKeyName(3, "");
            imlSmallIcons.Images.SetKeyName(4, "");
            imlSmallIcons.Images.SetKeyName(5, "");
            imlSmallIcons.Images.SetKeyName(6, "");
            imlSmallIcons.Images.SetKeyName(7, "");
            imlSmallIcons.Images.SetKeyName(8, "");
            imlSmallIcons.Images.SetKeyName(9, "");
            imlSmallIcons.Images.SetKeyName(10, "");
            imlSmallIcons.Images.SetKeyName(11, "");

            lvwCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvwCategories.BackColor = System.Drawing.Color.WhiteSmoke;
            lvwCategories.BorderStyle = BorderStyle.None;
            lvwCategories.CheckBoxes = true;
            lvwCategories.Columns.AddRange(new ColumnHeader[] { colCategoryName, colProcessImage, colCategoryErrors });
            lvwCategories.ContextMenuStrip = cmsListMenu;
            lvwCategories.HeaderStyle = ColumnHeaderStyle.None;
            lvwCategories.Location = new System.Drawing.Point(7, 3);
            lvwCategories.Name = "lvwCategories";
            lvwCategories.Scrollable = false;
            lvwCategories.ShowGroups = false;
            lvwCategories.Size = new System.Drawing.Size(291, 191);
            lvwCategories.SmallImageList = imlSmallIcons;
            lvwCategories.TabIndex = 12;
            lvwCategories.UseCompatibleStateImageBehavior = false;
            lvwCategories.SelectedIndexChanged += new EventHandler(lvwCategories_SelectedIndexChanged);
            lvwCategories.MouseUp += new MouseEventHandler(lvwCategories_MouseUp);
            lvwCategories.MouseDown += new MouseEventHandler(lvwCategories_MouseDown);

            colCategoryName.Text = "Category";
            colCategoryName.Width = 180;

            colProcessImage.Text = "";
            colProcessImage.TextAlign = HorizontalAlignment.Center;
            colProcessImage.Width = 16;

            colCategoryErrors.Text = "Errors";
            colCategoryErrors.TextAlign = HorizontalAlignment.Right;
            colCategoryErrors.Width = 75;

            currentCategoryTimer.Interval = 1000;
            currentCategoryTimer.Tick += new EventHandler(currentCategoryTimer_Tick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(lvwCategories);
            this.Name = "AnalyseCategoriesControl";
            this.Size = new System.Drawing.Size(307, 194);
            cmsListMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
