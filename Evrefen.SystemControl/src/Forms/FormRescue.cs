/*
 * Shows the files in the frame's backup folder as a list grouped into xml, reg and other files,
 * and turns the user's choice into Open or Restore events or a delete request to the frame.
 * Show(owner, frame) has to come first with a non-null frame, because loading reads
 * _frame.BackupPath and the buttons act through _frame. It stores the frame, sets the localized
 * texts, fills and sorts the list, then hands the form to the frame's slider. While a frame is
 * set, Hide, Close and Cancel slide the form out instead of hiding or closing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common.ColumnSorter;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl.Forms
{
    public partial class FormRescue : Form
    {
        #region Constructor

        public FormRescue()
        {
            InitializeComponent();

            // The form starts fully transparent, so nothing is visible before Show passes it to
            // the frame's form slider.
            Opacity = 0;

            // One sorter instance is kept for the whole lifetime of the form so that column clicks
            // can read and flip its current column and order; it starts descending on the name
            // column, so "b.xml" is listed above "a.xml".
            _columnSorter = new ListViewColumnSorter();
            _columnSorter.Order = SortOrder.Descending;
            _columnSorter.SortColumn = 0;
            lvwBackupFiles.ListViewItemSorter = _columnSorter;

            // Runs before any frame exists, which is why the sender is null here.
            SetDefaultTexts(null, EventArgs.Empty);
        }

        #endregion

        #region Methoden


        /// <summary>
        /// Also serves as the frame's CultureChanged handler. Group indexes 0, 1 and 2 follow the
        /// designer order xml, reg, other.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e)
        {
            tabMain.Text = strings.BackupFiles;
            btnRestore.Text = strings.Restore;
            btnOpen.Text = strings.Open;
            colFileName.Text = strings.Name;
            colSize.Text = strings.Size;
            colType.Text = strings.Type;
            colLastChanges.Text = strings.LastChanges;
            btnDelete.Text = strings.RescueDelete;

            lvwBackupFiles.Groups[0].Header = strings.ListGroupXml;
            lvwBackupFiles.Groups[1].Header = strings.ListGroupReg;
            lvwBackupFiles.Groups[2].Header = strings.ListGroupOther;
        }


        /// <summary>
        /// A null frame returns without showing anything.
        /// </summary>
        public void Show(IWin32Window owner, IFrame frame)
        {
            if (frame == null)
            {
                return;
            }

            _frame = frame;

            _frame.CultureChanged += SetDefaultTexts;
            SetDefaultTexts(this, EventArgs.Empty);

            LoadBackupFiles();
            
            Show(owner);
            _frame.FormSlider.StartFormSlider(this, true);
        }


        /// <summary>
        /// Declared with new rather than override, so only calls made through a FormRescue
        /// reference reach the slider.
        /// </summary>
        public new void Hide()
        {
            if (_frame != null)
            {
                _frame.FormSlider.StartFormSlider(this, false);
                return;
            }

            base.Hide();
        }


        public new void Close()
        {
            if (_frame != null)
            {
                _frame.FormSlider.StartFormSlider(this, false);
                return;
            }

            base.Close();
        }


        /// <summary>
        /// The order of the three passes matters: the catch-all "*.*" pass skips names that are
        /// already listed, so backup.xml lands in the xml group on the first pass and is not added
        /// again to the other group.
        /// </summary>
        private void LoadBackupFiles()
        {
            lvwBackupFiles.Items.Clear();

            LoadBackupFilesInternal("*.xml", lvwBackupFiles.Groups[0]);
            LoadBackupFilesInternal("*.reg", lvwBackupFiles.Groups[1]);
            LoadBackupFilesInternal("*.*", lvwBackupFiles.Groups[2]);

            lvwBackupFiles.Sort();
        }


        private void LoadBackupFilesInternal(string fileExtensionFilter, ListViewGroup group)
        {
            ListViewItem item = null;

            DirectoryInfo directory = new DirectoryInfo(_frame.BackupPath);
            if (directory == null)
            {
                return;
            }

            foreach (FileInfo fileInfo in directory.GetFiles(fileExtensionFilter))
            {
                // Wenn der Text noch nicht in der Liste existiert
                // wird das Item der Liste hinzugefügt.
                if (lvwBackupFiles.FindItemWithText(fileInfo.Name) == null)
                {
                    item = new ListViewItem(fileInfo.Name);
                    item.Group = group;

                    item.SubItems.Add(_frame.GetFormatedFileSize(fileInfo));

                    item.SubItems.Add(_frame.GetFileType(fileInfo));

                    // The creation time is what appears under "Last changes". The FileInfo in Tag
                    // is what the open, restore and delete handlers read back.
                    item.SubItems.Add(fileInfo.CreationTime.ToString());
                    item.Tag = fileInfo;

                    lvwBackupFiles.Items.Add(item);
                }
            }
        }


        private void lvwBackupFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwBackupFiles.SelectedItems.Count == 0)
            {
                btnOpen.Enabled = false;
                btnRestore.Enabled = false;
                btnDelete.Enabled = false;
                return;
            }

            // Open is only offered for xml files, while restore and delete accept any selected
            // file.
            if (FileOpenSupport(lvwBackupFiles.SelectedItems[0].Tag as FileInfo))
            {
                btnOpen.Enabled = true;
            }

            btnRestore.Enabled = true;
            btnDelete.Enabled = true;
        }


        private void CloseInternal()
        {
            if (_frame != null)
            {
                _frame.FormSlider.StartFormSlider(this, false);
                return;
            }

            base.Close();
        }


        /// <summary>
        /// Also wired to the list's DoubleClick and used as the form's AcceptButton, hence the
        /// guard against an empty selection.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (lvwBackupFiles.SelectedItems == null || lvwBackupFiles.SelectedItems.Count == 0)
            {
                return;
            }

            if (FileOpenSupport(lvwBackupFiles.SelectedItems[0].Tag as FileInfo))
            {
                OnOpen(new IOEventArgs(lvwBackupFiles.SelectedItems[0].Tag as FileInfo));
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (lvwBackupFiles.SelectedItems == null || lvwBackupFiles.SelectedItems.Count == 0)
            {
                return;
            }

            OnRestore(new IOEventArgs(lvwBackupFiles.SelectedItems[0].Tag as FileInfo));
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            CloseInternal();
        }


        /// <summary>
        /// Leaving through the left, right or bottom 5-pixel margin hides the form; with Width 496,
        /// X = 492 exceeds 491 and hides it. The top edge is not checked.
        /// </summary>
        private void FormRescue_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.X < 5 || e.X > Width - 5 || e.Y > Height - 5)
            {
                Hide();
            }
        }


        private void lvwBackupFiles_MouseHover(object sender, EventArgs e)
        {
            lvwBackupFiles.Focus();
        }


        /// <summary>
        /// Clicking the same column again flips the order; a new column always starts descending,
        /// e.g. size then size gives descending then ascending.
        /// </summary>
        private void lvwBackupFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (_columnSorter.SortColumn == e.Column)
            {
                _columnSorter.Order = _columnSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                _columnSorter.Order = SortOrder.Descending;
            }

            _columnSorter.SortColumn = e.Column;
            lvwBackupFiles.Sort();
        }

        /// <summary>
        /// Collects the full path of every selected item, then reloads the list so that names of
        /// removed files drop out.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            List<string> fileNames = new List<string>();
            foreach (ListViewItem item in lvwBackupFiles.SelectedItems)
            {
                // File bereit zu löschen
                if (item.Tag is FileInfo)
                {
                    fileNames.Add((item.Tag as FileInfo).FullName);
                }
            }

            _frame.DeleteFiles(fileNames.ToArray());
            LoadBackupFiles();
        }

        /// <summary>
        /// Prüft ob das ausgewählte File geöffnet werden darf.
        /// </summary>
        /// <param name="fileInfo">
        /// Das zu prüfende file.
        /// </param>
        /// <returns>
        /// True, wenn das file geöffnet werden kann.
        /// </returns>
        private bool FileOpenSupport(FileInfo fileInfo)
        {
            // The comparison ignores case, so ".XML" also counts as openable.
            if (fileInfo != null && fileInfo.Extension != null && fileInfo.Extension.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Ereignisse

        public event EventHandler<IOEventArgs> Open;


        public event EventHandler<IOEventArgs> Restore;


        /// <summary>
        /// Wird ausgelöst, wenn ein File geöffnet werden soll.
        /// </summary>
        /// <param name="e">
        /// Beinhaltet as File.
        /// </param>
        protected virtual void OnOpen(IOEventArgs e)
        {
            if (Open != null)
            {
                Open(this, e);
            }
        }


        /// <summary>
        /// Wird ausgelöst, wenn ein File wieder hergestellt werden soll.
        /// </summary>
        /// <param name="e">
        /// Beinhaltet das File.
        /// </param>
        protected virtual void OnRestore(IOEventArgs e)
        {
            if (Restore != null)
            {
                Restore(this, e);
            }
        }

        #endregion

        #region Membervariablen

        /// <summary>
        /// Set only by Show and not cleared by the shown code; while it is non-null, Hide and Close
        /// go through the slider.
        /// </summary>
        private IFrame _frame;
        private ListViewColumnSorter _columnSorter;
        #endregion
    }
}
