using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Resources;
using Microsoft.Win32;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The device's files in the views: list, delete, rename, move, and the transfers between the
    /// device and this computer, run off the UI thread and reported through the control's events.
    /// </summary>
    public partial class BaseUserControl
    {
        /// <summary>
        /// Display names of the two tree roots. GetIPhonePath maps a tree path to a device path by
        /// these prefixes.
        /// </summary>
        public const string DEVICE_ROOTPATH_NAME = "[root]";
        public const string DEVICE_DOWNLOAD_ROOTPATH_NAME = "[Storage]";

        protected string DeviceDownloadRootPathName
        {
            get { return DEVICE_DOWNLOAD_ROOTPATH_NAME; }
        }

        protected Color SearchBoxDefaultForeColor
        {
            get { return Color.Gray; }
        }

        #region Paths and lists

        /// <summary>
        /// Fills the list with the files of the device folders; each item's Tag is the file's device
        /// path.
        /// </summary>
        public virtual void LoadFiles(ListView listView, bool recursive, params string[] devicePaths)
        {
            if (listView == null || devicePaths == null)
                return;
            // BeginUpdate is paired with EndUpdate in the finally, so the list repaints even when
            // a listing throws. An exception stops the remaining paths, but the items already
            // added stay.
            listView.BeginUpdate();
            try
            {
                listView.Items.Clear();
                listView.SmallImageList = _smallImages;
                listView.LargeImageList = _largeImages;
                foreach (string devicePath in devicePaths.Where(p => p != null))
                    FillListView(listView, devicePath, recursive);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        private void FillListView(ListView listView, string devicePath, bool recursive)
        {
            FileSystem fileSystem = Frame.Device.FileSystem;
            // A null listing is treated as an empty folder.
            foreach (string file in fileSystem.GetFiles(devicePath) ?? new string[0])
            {
                string itemPath = FileSystem.Combine(devicePath, file);
                // Tag holds the full device path. GetSourceFile and every transfer read the item's
                // path from it.
                var item = new ListViewItem(file) { ImageIndex = GetImageIndexForFile(file), Tag = itemPath };
                item.SubItems.Add(Frame.GetFormatedFileSize(fileSystem.GetFileSize(itemPath), true));
                item.SubItems.Add(Frame.GetFileType(file));
                listView.Items.Add(item);
            }
            if (recursive)
            {
                foreach (string directory in fileSystem.GetDirectories(devicePath) ?? new string[0])
                    FillListView(listView, FileSystem.Combine(devicePath, directory), true);
            }
        }

        /// <summary>
        /// FullPath throws InvalidOperationException for a node that is not in a TreeView. That
        /// case, like a null node, yields the device root.
        /// </summary>
        public string GetIPhonePath(TreeNode node)
        {
            try
            {
                if (node != null)
                    return GetIPhonePath(node.FullPath);
            }
            catch (InvalidOperationException ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            return "/";
        }

        /// <summary>
        /// A tree path ("[Storage]\Folder") as the device path; the display roots stand for the
        /// device root and its download folder.
        /// </summary>
        protected string GetIPhonePath(string treePath)
        {
            // Example: "[root]\DCIM\" becomes "/\DCIM\", then "//DCIM/", then "/DCIM/", and
            // finally "/DCIM". Plain "[root]" ends as "/".
            if (treePath.IsNullOrTrimmedEmpty())
                return null;
            if (treePath.StartsWith(DEVICE_ROOTPATH_NAME))
                treePath = "/" + treePath.Substring(DEVICE_ROOTPATH_NAME.Length);
            else if (treePath.StartsWith(DEVICE_DOWNLOAD_ROOTPATH_NAME))
                treePath = DeviceDirectories.GetDownloadPath(Frame.Device) + "/" + treePath.Substring(DEVICE_DOWNLOAD_ROOTPATH_NAME.Length);
            treePath = treePath.Replace("\\", "/");
            // One Replace pass turns "///" into "//", so the loop runs until no double slash is
            // left.
            while (treePath.Contains("//"))
                treePath = treePath.Replace("//", "/");
            // A lone "/" is the device root and must not be trimmed away.
            if (treePath.Length > 1)
                treePath = treePath.TrimEnd('/');
            return treePath.IsNullOrTrimmedEmpty() ? "/" : treePath;
        }

        /// <summary>
        /// Null unless the Tag is a string, as FillListView sets it.
        /// </summary>
        protected internal string GetSourceFile(ListViewItem item)
        {
            return item == null ? null : item.Tag as string;
        }

        protected internal string GetSourceFileName(ListViewItem item)
        {
            string source = GetSourceFile(item);
            // Without a path Tag, the item's text stands in as the name.
            return source == null ? (item == null ? null : item.Text) : Path.GetFileName(source);
        }

        #endregion

        #region Device file operations

        /// <summary>
        /// Deletes the selected files after asking (once for several); true when one was deleted.
        /// </summary>
        protected bool DeleteFile(ListView filesListView)
        {
            if (filesListView == null || filesListView.SelectedItems.Count == 0)
                return false;
            bool deleted = false;
            // With one file, or when the user answers No to the single question, each file is
            // asked for. Yes deletes all without further questions.
            bool askEach = filesListView.SelectedItems.Count == 1
                || MessageBox.Show(this, Strings.SureToDeleteAllSelected, Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (ListViewItem item in filesListView.SelectedItems)
                {
                    string path = GetSourceFile(item);
                    if (path == null)
                        continue;
                    // Button2 makes No the default answer.
                    if (askEach && MessageBox.Show(this, Strings.SureToDelete.FormatPlaceHolders(item.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        continue;
                    try
                    {
                        Frame.Device.FileSystem.DeleteFile(path);
                        // True once any file is deleted. A failing file is logged and the loop
                        // goes on with the rest.
                        deleted = true;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursDeleteError);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            return deleted;
        }

        protected void DeleteFolder(TreeNode selectedNode, bool recursive)
        {
            if (selectedNode == null)
                return;
            // A node without a parent is one of the display roots and is never deleted.
            if (selectedNode.Parent == null)
            {
                MessageBox.Show(this, Strings.CannotDeleteSystemFolder, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(this, Strings.DeleteFolderQuestion.FormatPlaceHolders(selectedNode.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            try
            {
                Frame.Device.FileSystem.DeleteDirectory(GetIPhonePath(selectedNode), recursive);
                // The parent is selected before the removal, so the tree's selection moves there.
                if (selectedNode.TreeView != null)
                    selectedNode.TreeView.SelectedNode = selectedNode.Parent;
                selectedNode.Remove();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        protected void RenameFolder(TreeNode selectedNode)
        {
            // Root nodes cannot be renamed. An unchanged name does nothing.
            if (selectedNode == null || selectedNode.Parent == null)
                return;
            string name = AskName(Strings.RenameFolder, selectedNode.Text);
            if (name == null || name == selectedNode.Text)
                return;
            string oldPath = GetIPhonePath(selectedNode);
            if (Rename(oldPath, FileSystem.Combine(GetIPhonePath(selectedNode.Parent), name)))
            {
                selectedNode.Text = name;
                // Name holds the node's device path, as CreateNewFolder sets it.
                selectedNode.Name = FileSystem.Combine(GetIPhonePath(selectedNode.Parent), name);
            }
        }

        protected void RenameFile(ListViewItem item)
        {
            string oldPath = GetSourceFile(item);
            if (oldPath == null)
                return;
            string name = AskName(Strings.RenameFolder, Path.GetFileName(oldPath));
            if (name == null || name == Path.GetFileName(oldPath))
                return;
            // Parent folder plus the new name: "/DCIM/a.jpg" renamed to b.jpg gives "/DCIM/b.jpg".
            // Math.Max turns a missing '/' (-1) into an empty parent.
            string newPath = FileSystem.Combine(oldPath.Substring(0, Math.Max(oldPath.LastIndexOf('/'), 0)), name);
            if (Rename(oldPath, newPath))
            {
                item.Text = name;
                item.Tag = newPath;
            }
        }

        protected void CreateNewFolder(TreeNode selectedNode)
        {
            if (selectedNode == null)
                return;
            string name = AskName(Strings.NewFolder, Strings.NewFolderName);
            if (name == null)
                return;
            try
            {
                string newPath = FileSystem.Combine(GetIPhonePath(selectedNode), name);
                // The node is added only when the device reports success. It takes the parent's
                // context menu.
                if (Frame.Device.FileSystem.CreateDirectory(newPath))
                {
                    selectedNode.Nodes.Add(new TreeNode(name) { Name = newPath, ContextMenuStrip = selectedNode.ContextMenuStrip });
                    selectedNode.Expand();
                }
                else
                {
                    MessageBox.Show(this, Strings.CouldNotCreateDirectory, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        protected bool MoveDirectory(TreeNode sourceNode, TreeNode destinationNode)
        {
            if (sourceNode == null || destinationNode == null)
                return false;
            if (MessageBox.Show(this, Strings.SureToMoveDirectory.FormatPlaceHolders(sourceNode.Text, destinationNode.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            return Move(GetIPhonePath(sourceNode), GetIPhonePath(destinationNode));
        }

        protected bool MoveFile(string deviceFilePath, TreeNode destinationNode)
        {
            if (deviceFilePath == null || destinationNode == null)
                return false;
            return Move(deviceFilePath, GetIPhonePath(destinationNode));
        }

        private bool Move(string sourcePath, string destinationFolder)
        {
            OnMoving(new EventArgs<string>(Strings.MovingCurrentFile.FormatPlaceHolders(Path.GetFileName(sourcePath))));
            try
            {
                // The last path segment is kept: "/DCIM/a.jpg" moved into "/Photos" becomes
                // "/Photos/a.jpg". A move is a rename on the device.
                return Rename(sourcePath, FileSystem.Combine(destinationFolder, sourcePath.Substring(sourcePath.LastIndexOf('/') + 1)));
            }
            finally
            {
                // Loaded is raised in the finally, so the Moving status always ends, even when
                // building the path throws.
                OnLoaded(EventArgs.Empty);
            }
        }

        private bool Rename(string sourcePath, string destinationPath)
        {
            try
            {
                return Frame.Device.FileSystem.Rename(sourcePath, destinationPath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
                // Failures are logged and reported as false. Callers change the tree or list only
                // on true.
                return false;
            }
        }

        /// <summary>
        /// A name typed by the user; null when cancelled, empty or holding characters a file name
        /// cannot have.
        /// </summary>
        private string AskName(string title, string name)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(320, 70), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            using (var textBox = new TextBox { Text = name, Location = new Point(10, 10), Width = 300 })
            using (var ok = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Location = new Point(154, 38) })
            using (var cancel = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(235, 38) })
            {
                form.Controls.AddRange(new Control[] { textBox, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // Cancel, or a blank entry, gives null.
                if (form.ShowDialog(this) != DialogResult.OK || textBox.Text.IsNullOrTrimmedEmpty())
                    return null;
                // The untrimmed text is checked. '/' is rejected as well, since it would split a
                // device path.
                if (textBox.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || textBox.Text.Contains("/"))
                {
                    MessageBox.Show(this, Strings.ERROR_InvalidFileCharactors, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                // Surrounding blanks are dropped: " a " returns "a".
                return textBox.Text.Trim();
            }
        }

        #endregion

        #region E-mail

        /// <summary>
        /// True when Outlook (Office 11 to 16) is installed; the e-mail targets depend on it.
        /// </summary>
        protected bool CheckOutlookInstalled()
        {
            try
            {
                // Stops at the first version found. Each version is looked for under both the
                // native and the Wow6432Node key.
                foreach (string version in new[] { "11.0", "12.0", "14.0", "15.0", "16.0" })
                {
                    foreach (string root in new[] { "Software\\Microsoft\\Office\\", "Software\\Wow6432Node\\Microsoft\\Office\\" })
                    {
                        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(root + version + "\\Outlook\\InstallRoot"))
                        {
                            if (key != null)
                                return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A registry error counts as "not installed".
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            return false;
        }

        /// <summary>
        /// Downloads the selected files to the temp folder for a new mail in Outlook.
        /// </summary>
        protected void SendListItemsPerEmail<T>(ListView listView)
        {
            if (listView == null || listView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!CheckOutlookInstalled())
            {
                MessageBox.Show(this, Strings.CannotCreateOutlookInstance, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Overwrite is true, so copies left in the temp folder by an earlier mail are
            // replaced.
            DownloadFilesAsync(listView.SelectedItems, Frame.UserSettings.CustomTempPath, true, DownloadForSendAttatchedEmailFinished);
        }

        #endregion

        #region Transfers

        /// <summary>
        /// One message per kind of error, each followed by its files.
        /// </summary>
        protected string GenerateErrorMessage(IEnumerable<TransferException> transferExceptions)
        {
            if (transferExceptions == null)
                return null;
            var sb = new StringBuilder();
            // Null entries are dropped, and all blank messages share one group. Example: two files
            // failing with "Access denied" give that line followed by "- file1" and "- file2".
            foreach (var group in transferExceptions.Where(ex => ex != null).GroupBy(ex => ex.Message.IsNullOrTrimmedEmpty() ? "Error without details" : ex.Message))
            {
                // A blank line separates the groups.
                if (sb.Length > 0)
                    sb.AppendLine();
                sb.AppendLine(group.Key);
                foreach (TransferException exception in group)
                    sb.AppendLine("- " + exception.File);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the downloaded files with their programs.
        /// </summary>
        protected virtual void DownloadForPreviewFinished(TransferResult result)
        {
            // DownloadFinished runs first and raises Downloaded. Only the files that arrived are
            // opened. A file that fails to open is logged and the next is tried.
            DownloadFinished(result);
            foreach (string file in result.Loaded)
            {
                try
                {
                    Processing.ProgramStart(file);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
            }
        }

        protected void DownloadFilesAsync(ListView.SelectedListViewItemCollection selectedItems, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null)
        {
            // Items without a path Tag are skipped. Sources with the same file name share one
            // destination, so the later one overwrites the earlier.
            var pairs = selectedItems.Cast<ListViewItem>().Select(GetSourceFile).Where(source => source != null)
                .Select(source => Tuple.Create(source, Path.Combine(destinationPath, Path.GetFileName(source)))).ToList();
            TransferAsync(pairs, false, overwrite, finishedCallback);
        }

        protected void DownloadFilesAsync(ListView listView, Environment.SpecialFolder specialFolder, Action<TransferResult> finishedCallback = null)
        {
            DownloadFilesAsync(listView.SelectedItems, Environment.GetFolderPath(specialFolder), true, finishedCallback);
        }

        protected void DownloadFileAsync(ListViewItem item, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback, bool destinationIsFile)
        {
            string source = GetSourceFile(item);
            if (source == null)
                return;
            // With destinationIsFile, destinationPath is the full target file path rather than a
            // folder.
            string destination = destinationIsFile ? destinationPath : Path.Combine(destinationPath, Path.GetFileName(source));
            TransferAsync(new[] { Tuple.Create(source, destination) }, false, overwrite, finishedCallback);
        }

        protected void DownloadFileAsync(TransferContainer container)
        {
            var pairs = container.Source.Select(source => Tuple.Create(source.FilePath,
                container.DestinationIsFile ? container.DestinationPath : Path.Combine(container.DestinationPath, Path.GetFileName(source.FilePath)))).ToList();
            TransferAsync(pairs, false, container.Overwrite, container.FinishedDelegate);
        }

        /// <summary>
        /// The files of the device folder (and, when recursive, of its subfolders) into a folder of
        /// the same name under destinationPath.
        /// </summary>
        protected void DownloadDirectoryAsync(string deviceDirPath, string destinationPath, bool recursive, Action<TransferResult> finishedCallback = null)
        {
            // Example: "/DCIM/100APPLE/" into "C:\Out" gives "C:\Out\100APPLE". The device root
            // "/" trims to "", so the files land in destinationPath itself.
            string target = Path.Combine(destinationPath, deviceDirPath.TrimEnd('/').Substring(deviceDirPath.TrimEnd('/').LastIndexOf('/') + 1));
            var pairs = new List<Tuple<string, string>>();
            // The device listing runs on the calling thread before the background copy starts.
            CollectDeviceFiles(deviceDirPath, target, recursive, pairs);
            TransferAsync(pairs, false, true, finishedCallback);
        }

        private void CollectDeviceFiles(string devicePath, string localPath, bool recursive, List<Tuple<string, string>> pairs)
        {
            FileSystem fileSystem = Frame.Device.FileSystem;
            foreach (string file in fileSystem.GetFiles(devicePath) ?? new string[0])
                pairs.Add(Tuple.Create(FileSystem.Combine(devicePath, file), Path.Combine(localPath, file)));
            if (!recursive)
                return;
            foreach (string directory in fileSystem.GetDirectories(devicePath) ?? new string[0])
                CollectDeviceFiles(FileSystem.Combine(devicePath, directory), Path.Combine(localPath, directory), true, pairs);
        }

        protected void UploadFilesAsync(IEnumerable<string> sourceFiles, string destinationOnPhone, bool raiseStatusEvent, Action<TransferResult> finishedCallback = null)
        {
            // Flat copy: each file goes directly into destinationOnPhone. Existing files are
            // always overwritten.
            var pairs = sourceFiles.Select(file => Tuple.Create(file, FileSystem.Combine(destinationOnPhone, Path.GetFileName(file)))).ToList();
            TransferAsync(pairs, true, true, finishedCallback);
        }

        /// <summary>
        /// The local folder (its files when uploadFiles, its subfolders when recursive) into a
        /// folder of the same name under the device path.
        /// </summary>
        protected void UploadDirectoryAsync(string deviceDestinationRootPath, string sourceDirectory, bool uploadFiles, bool recursive, Action<TransferResult> finishedCallback)
        {
            var source = new DirectoryInfo(sourceDirectory);
            string target = FileSystem.Combine(deviceDestinationRootPath, source.Name);
            // The target folder is created before the copy. Its result is not checked; a failure
            // shows up as failed files.
            Frame.Device.FileSystem.CreateDirectory(target);
            var pairs = new List<Tuple<string, string>>();
            if (uploadFiles)
            {
                foreach (FileInfo file in source.GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    // Example: source "C:\Pics" and file "C:\Pics\a\b.jpg" give "a/b.jpg" under
                    // target. Without uploadFiles the list stays empty, yet Uploaded and the
                    // callback still fire.
                    string relative = file.FullName.Substring(source.FullName.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                    pairs.Add(Tuple.Create(file.FullName, FileSystem.Combine(target, relative)));
                }
            }
            TransferAsync(pairs, true, true, finishedCallback);
        }

        /// <summary>
        /// Copies the selected files to the temp folder now (for dragging them out of the view);
        /// the local paths of the copies.
        /// </summary>
        public string[] DownloadFiles(ListView fileListView)
        {
            var files = new List<string>();
            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                string source = GetSourceFile(item);
                if (source == null)
                    continue;
                string destination = Path.Combine(Frame.UserSettings.CustomTempPath, Path.GetFileName(source));
                try
                {
                    // Runs on the calling thread. Files that fail are left out of the returned
                    // paths.
                    if (Frame.Device.FileSystem.Download(source, destination))
                        files.Add(destination);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Copies each (source, destination) pair in the background (upload: local → device,
        /// download: device → local), raising Uploading/Downloading, the progress and at the end
        /// Uploaded/Downloaded; the callback gets the result on the UI thread. A file that fails is
        /// listed in NotLoaded and the others go on.
        /// </summary>
        private void TransferAsync(IList<Tuple<string, string>> pairs, bool upload, bool overwrite, Action<TransferResult> finishedCallback)
        {
            // The result is filled by the background task and read only in the continuation, after
            // the loop has ended.
            var result = new TransferResult();
            FileSystem fileSystem = Frame.Device.FileSystem;
            // Progress, Uploading and Downloading are raised on the background thread, so their
            // handlers must marshal to the UI themselves.
            Action<string, ProgressEventArgs> progress = (file, e) => OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(file, e));
            // Every file's exception is caught, so the task ends normally. The continuation posts
            // to the UI thread with BeginInvoke, which needs the control's handle to exist.
            Task.Run(() =>
            {
                foreach (Tuple<string, string> pair in pairs)
                {
                    string name = Path.GetFileName(pair.Item1);
                    try
                    {
                        if (upload)
                        {
                            OnUploading(new EventArgs<string>(name));
                            // When not overwriting, an existing target makes the file fail with
                            // FileExists, and the loop goes on.
                            if (!overwrite && fileSystem.Exists(pair.Item2))
                                throw new IOException(Strings.FileExists);
                            // The upload carries the local last-write time.
                            if (!fileSystem.Upload(pair.Item1, pair.Item2, File.GetLastWriteTime(pair.Item1), progress))
                                throw new IOException(Strings.CouldNotUploadFile);
                        }
                        else
                        {
                            OnDownloading(new EventArgs<string>(name));
                            if (!overwrite && File.Exists(pair.Item2))
                                throw new IOException(Strings.DestinationFileExists);
                            // Creates missing local folders, which directory downloads need for
                            // their subfolders.
                            Directory.CreateDirectory(Path.GetDirectoryName(pair.Item2));
                            if (!fileSystem.Download(pair.Item1, pair.Item2, progress, null))
                                throw new IOException(Strings.IPhoneOccursDownladError);
                        }
                        // Loaded holds destination paths; NotLoaded holds both paths and the
                        // exception.
                        result.Loaded.Add(pair.Item2);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, ex);
                        result.NotLoaded.Add(new TransferException(pair.Item1, pair.Item2, ex));
                    }
                }
            }).ContinueWith(task => BeginInvoke(new Action(() =>
            {
                // A download's callback (DownloadFinished) raises Downloaded itself.
                if (upload)
                    OnUploaded(new EventArgs<string>(null));
                else if (finishedCallback == null)
                    OnDownloaded(EventArgs.Empty);
                // The callback runs on the UI thread, after Uploaded.
                if (finishedCallback != null)
                    finishedCallback(result);
            })));
        }

        #endregion
    }
}
