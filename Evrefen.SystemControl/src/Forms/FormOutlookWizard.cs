/*
 * Base form for Outlook wizard screens, built on a glass form. It lazily creates and caches the
 * shared helpers its subclasses use: the Outlook component loaded through the frame's finder, a
 * list view column sorter and a repair success form. It also has two helpers, one that finds or
 * adds a named list view group and one that asks the user for a folder. The folder helper uses
 * either a shell browse dialog or the Windows Forms folder dialog, chosen by a user setting. The
 * frame must be assigned before OutlookComponent or SelectFolderPath is used, since both read from
 * it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.ShellLib;
using Evrefen.Controls.Forms;
using Evrefen.Office;
using Evrefen.Office.Abstract;

namespace Evrefen.SystemControl.Forms {
    public class FormOutlookWizard : FormGlass {
        protected IFrame _frame = null;

        private ComponentBase _outlookControl = null;
        
        #region list view column sorter
        private ListViewColumnSorter _listViewColumnSorter = null;
        #endregion

        #region form position
        protected Point _mousePosition = new Point();
        #endregion

        #region user interface
        private FolderBrowserDialog folderBrowserDialog1;
        private FormRepairSuccess _repairSuccess = null;
        #endregion

        #region Properties

        #region Outlook
        /// <summary>
        /// The component is loaded on first access and reused afterwards. A null result is not
        /// cached, so the load is tried again on the next access, and a loaded object that is not a
        /// ComponentBase makes the cast throw.
        /// </summary>
        public virtual ComponentBase OutlookComponent {
            get {
                if (_outlookControl == null) {
                    _outlookControl = (ComponentBase) _frame.AutoFinder.LoadObject(OfficeProducts.Outlook);
                }
                return _outlookControl;
            }
        }
        #endregion

        #region column sorter
        public virtual ListViewColumnSorter ColumnSorter {
            get {
                if (_listViewColumnSorter == null) _listViewColumnSorter = new ListViewColumnSorter();
                return _listViewColumnSorter;
            }
        }
        #endregion

        #region Forms
        #region Success Form
        public virtual FormRepairSuccess FormSuccess {
            get {
                if (_repairSuccess == null) {
                    _repairSuccess = new FormRepairSuccess();
                }
                return _repairSuccess;
            }
            // Assigning null disposes the current success form, so the next get builds a fresh
            // one. A non-null value replaces the old form without disposing it.
            protected set {
                if (value == null && _repairSuccess != null) {
                    _repairSuccess.Dispose();
                }

                _repairSuccess = value;
            }
        }
        #endregion
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Headers are compared case-insensitively, so asking for "INBOX" returns an existing
        /// "Inbox" group. A new group is added only when no match exists. With a null list view,
        /// the new group is returned without being attached to anything.
        /// </summary>
        protected virtual ListViewGroup GetListviewGroup(ListView listView, string groupName) {
            bool found = false;
            ListViewGroup aGroup = new ListViewGroup(groupName);
            if (listView == null) return aGroup;
            foreach (ListViewGroup group in listView.Groups) {
                if (group == null) continue;
                if (string.Compare(group.Header, groupName, true) == 0) {
                    aGroup = group;
                    found = true;
                    break;
                }
            }

            if (!found) listView.Groups.Add(aGroup);
            return aGroup;
        }

        
        protected virtual string SelectFolderPath(string path, string dialogText) {
            string fullPath = path;

            // A null or empty path starts the dialog in the user's Personal (My Documents) folder.
            if (string.IsNullOrEmpty(fullPath)) {
                fullPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            if (_frame.UserSettings.UseAPIFolderDialog) {
                ShellBrowseForFolderDialog aFolderDialog = new ShellBrowseForFolderDialog();
                aFolderDialog.SetSelection(IntPtr.Zero, dialogText);
                aFolderDialog.SetExpanded(IntPtr.Zero, fullPath);
                aFolderDialog.SetStatusText(IntPtr.Zero, dialogText);
                // Browsing is limited to the My Documents tree, whatever starting path was given.
                aFolderDialog.RootSpecialFolder = ShellApi.CSIDL.CSIDL_MYDOCUMENTS;
                // Cancelling keeps the starting path, so the caller gets the same value as if that
                // folder had been chosen.
                if (aFolderDialog.ShowDialog(this) != DialogResult.Cancel) {
                    fullPath = aFolderDialog.FullName;
                }
            } else {
                try {
                    folderBrowserDialog1.Description = dialogText;
                    folderBrowserDialog1.SelectedPath = fullPath;
                    if (folderBrowserDialog1.ShowDialog(this) != DialogResult.Cancel) {
                        fullPath = folderBrowserDialog1.SelectedPath;
                    }
                } catch (Exception e) {
                    Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, e, "select folder path in outlook wizard");
                }
            }

            return fullPath;
        }
        #endregion

        #region Construction
        public FormOutlookWizard() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // FormOutlookWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(292, 296);
            this.Name = "FormOutlookWizard";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
