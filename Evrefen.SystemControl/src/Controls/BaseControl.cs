/*
 * A base user control that holds a frame reference and gives derived controls shared helpers:
 * click-to-sort for list view columns, finding or adding list view groups by header, and picking a
 * folder. The frame passed to the constructor is what the folder picker reads its settings from,
 * and the column sorter and repair-success form are made on first use and reused after that.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.ShellLib;

using Evrefen.SystemControl.Forms;

namespace Evrefen.SystemControl.Controls
{
    public class BaseControl : UserControl 
    {
        #region Instance Fields
        private IContainer components = null;
        private FolderBrowserDialog folderBrowserDialog1;

        private ToolTip toolTip1;
        /// <summary>
        /// Made on first read of ListViewSorter, so one sorter and one sort order are shared by
        /// every list view that routes its column clicks here.
        /// </summary>
        private ListViewColumnSorter _listSorter;
        /// <summary>
        /// Made on first read of RepairSuccess, and disposed when the property is set to a new
        /// value.
        /// </summary>
        FormRepairSuccess _formRepairSuccess;

        private IFrame _frame = null;
        #endregion

        #region Base Implementation
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();

            this.toolTip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolTip1.IsBalloon = true;
            //
            // BaseControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseControl";
            this.Size = new System.Drawing.Size(718, 437);
            this.ResumeLayout(false);
        }
        #endregion

        public IFrame Frame
        {
            get { return _frame; }
        }

        #region Instance Properties
        /// <summary>
        /// Derived controls can override this to supply their own sorter; the base version creates
        /// one lazily and returns the same instance after that.
        /// </summary>
        protected virtual ListViewColumnSorter ListViewSorter
        {
            get 
            {
                if (_listSorter == null)
                {
                    _listSorter = new ListViewColumnSorter();
                }
                return _listSorter;
            }
        }

        public FormRepairSuccess RepairSuccess
        {
            get
            { 
                if (_formRepairSuccess == null)
                {
                    _formRepairSuccess = new FormRepairSuccess();
                }
                return _formRepairSuccess;
            }
            // The old form is disposed before the new value is stored, so callers must not keep
            // using a form they read earlier; assigning null drops the current form, and the next
            // read makes a fresh one.
            set 
            {
                if (_formRepairSuccess != null)
                {
                    _formRepairSuccess.Dispose();
                }
                _formRepairSuccess = value;
            }
        }

        #endregion

        #region Constructors
        private BaseControl()
        {
        }

        public BaseControl(IFrame frame)
        {
            if (frame == null)
            {
                new ArgumentNullException("frame", "Parameter frame can not be null");
            }
            this._frame = frame;
            // Runs after the frame is stored, so the dialog and tooltip fields are ready before
            // any helper such as FolderBrowse is called.
            InitializeComponent();
        }
        #endregion 

        #region Instance Methods
        public virtual void GeneralListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (sender is ListView)
            {
                ListView lw = (ListView)sender;
                // Order is flipped no matter which column was clicked: Ascending becomes
                // Descending, and Descending or None becomes Ascending. For example, if column 0
                // is ascending and column 2 is clicked, column 2 ends up sorted descending.
                switch (this.ListViewSorter.Order)
                {
                    case SortOrder.Ascending:
                        this.ListViewSorter.Order = SortOrder.Descending;
                        break;
                    default:
                        this.ListViewSorter.Order = SortOrder.Ascending;
                        break;
                }
                this.ListViewSorter.SortColumn = e.Column;
                // Sort uses the list's ListViewItemSorter, so this has an effect only if the list
                // has been given a comparer.
                lw.Sort();
            }
        }

        /// <summary>
        /// Return existing ListViewGroup or create new one
        /// </summary>
        public virtual ListViewGroup GetListViewGroup(ListView listView, string groupName)
        {
            Boolean findedGroup = false;
            // Built before the search and discarded if a match is found; if listView is null, it
            // is returned without being added to any list.
            ListViewGroup result = new ListViewGroup(groupName);
            if (listView == null)
            {
                return result;
            }

            foreach (ListViewGroup group in listView.Groups)
            {
                if (group != null)
                {
                    // Headers are matched ignoring case, so "Files" finds an existing group headed
                    // "FILES", and only the first match is used.
                    if (String.Compare(group.Header, groupName, true) == 0)
                    {
                        result = group;
                        findedGroup = true;
                        break;
                    }
                }
            }

            if (!findedGroup)
            {
                listView.Groups.Add(result);
            }
            return result;
        }

        public DialogResult FolderBrowse(out string selectedFolderPath)
        {
            string destinationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return FolderBrowse(destinationPath, out selectedFolderPath);

        }

        public DialogResult FolderBrowse(string destinationPath, out string selectedFolderPath)
        {
            if (String.IsNullOrEmpty(destinationPath))
            {
                destinationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            DialogResult result = DialogResult.Cancel;

            // Preset so that on Cancel, or if the dialog fails, the caller gets back the starting
            // folder instead of an unassigned value.
            selectedFolderPath = destinationPath;


            // Frame must be set here; the user setting picks the shell browse dialog rooted at My
            // Documents, or the standard FolderBrowserDialog.
            if (this.Frame.UserSettings.UseAPIFolderDialog)
            {
                ShellBrowseForFolderDialog shell = new ShellBrowseForFolderDialog();
                shell.SetSelection(IntPtr.Zero, Resources.strings.SelectFolderDestination);
                shell.SetExpanded(IntPtr.Zero, destinationPath);
                shell.SetStatusText(IntPtr.Zero, Resources.strings.SelectFolderDestination);
                shell.RootSpecialFolder = ShellApi.CSIDL.CSIDL_MYDOCUMENTS;
                result = shell.ShowDialog();
                if (result == DialogResult.OK)
                {
                    selectedFolderPath = shell.FullName;
                }
            }
            else
            {
                // Any exception from showing the standard dialog is caught, so the method returns
                // Cancel and the starting folder.
                try
                {
                    this.folderBrowserDialog1.Description = Resources.strings.SelectFolderDestination;
                    this.folderBrowserDialog1.SelectedPath = destinationPath;
                    result = this.folderBrowserDialog1.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        selectedFolderPath = folderBrowserDialog1.SelectedPath;
                    }
                }
                catch
                { }
            }
            return result;
        }
        #endregion
    }
}
