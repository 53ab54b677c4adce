/*
 * Shows the device's camera folders' photos and movies in a list view and copies selected items to
 * the PC or PC files to the device. LoadFiles stores the requested folders in PictureDirectories,
 * clears the list and walks each existing folder recursively. UploadPictures later reuses that
 * stored list for its destination and reloads it afterwards. Both transfers check a limit before
 * each file and subtract from the limit provider only when the transfer returns true.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The photos and movies of the camera folders (DCIM), grouped by folder, with download and
    /// upload into the shown folder.
    /// </summary>
    [Limitation]
    public class PictureControl : BaseUserControl
    {
        /// <summary>
        /// Compared with the lower-cased extension, so ".JPG" matches too; files with any other
        /// extension are not listed.
        /// </summary>
        private static readonly string[] PictureExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".heic", ".mov", ".mp4", ".tif", ".bmp" };
        private ListView PicturesListView;
        private ContextMenuStrip PicturesContextMenuStrip;

        public PictureControl(Frame frame)
            : base(frame, ListType.Picture)
        {
            PicturesListView = new ListView { Name = "PicturesListView", Dock = DockStyle.Fill, View = View.LargeIcon, LargeImageList = _largeImages, SmallImageList = _smallImages, AllowDrop = true };
            PicturesContextMenuStrip = new ContextMenuStrip();
            PicturesContextMenuStrip.Items.Add(Strings.Download, null, DownloadToolStripMenuItem_Click);
            PicturesContextMenuStrip.Items.Add(Strings.Upload, null, UploadToolStripMenuItem_Click);
            PicturesListView.ContextMenuStrip = PicturesContextMenuStrip;
            Controls.Add(PicturesListView);
            Name = "PictureControl";
        }

        /// <summary>
        /// Read on every access, so it always follows the device the frame holds at that moment.
        /// </summary>
        private FileSystem FileSystem
        {
            get { return Frame.Device.FileSystem; }
        }

        public string[] PictureDirectories { get; private set; }

        public override void SetFileView(View view)
        {
            PicturesListView.View = view;
        }

        /// <summary>
        /// Lists the pictures of the folders and of their sub folders.
        /// </summary>
        public void LoadFiles(params string[] deviceDirectories)
        {
            // Stored before loading, even if loading later fails, because UploadPictures picks its
            // destination from this list and reloads it.
            PictureDirectories = deviceDirectories;
            OnLoading(new EventArgs<string>(Strings.LoadingPictures));
            // Paired with EndUpdate in the finally block, so the list repaints and OnLoaded fires
            // even when an error is only traced.
            PicturesListView.BeginUpdate();
            try
            {
                PicturesListView.Items.Clear();
                PicturesListView.Groups.Clear();
                // Folders missing on the device are skipped silently; an empty argument list just
                // leaves the view empty.
                foreach (var directory in deviceDirectories.Where(d => FileSystem.ExistsDirectory(d)))
                    AddPictures(directory);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                PicturesListView.EndUpdate();
                OnLoaded(EventArgs.Empty);
            }
        }

        private void AddPictures(string directory)
        {
            // Sub folders are added before the folder's own files, depth first, each combined with
            // its parent path.
            foreach (var subDirectory in FileSystem.GetDirectories(directory))
                AddPictures(FileSystem.Combine(directory, subDirectory));
            foreach (var file in FileSystem.GetFiles(directory).Where(f => PictureExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())))
            {
                // Text is the bare file name, shown and reused as the local name on download,
                // while Tag keeps the full device path.
                var item = new ListViewItem(file, GetImageIndexForFile(file)) { Tag = FileSystem.Combine(directory, file) };
                item.Group = GetListViewGroup(PicturesListView, directory);
                PicturesListView.Items.Add(item);
            }
        }

        public void DownloadPictures(string destinationPath)
        {
            foreach (ListViewItem item in PicturesListView.SelectedItems)
            {
                // Checked before each file; once the limit is reached the rest of the selection is
                // skipped, but OnDownloaded still fires.
                if (IsLimitReached(LimitationType.Download, GetType(), true))
                    break;
                OnDownloading(new EventArgs<string>(item.Text));
                // Items with the same name from different folders map to the same local path.
                if (FileSystem.Download((string)item.Tag, Path.Combine(destinationPath, item.Text)))
                    GetLimitProvider(LimitationType.Download)?.Subtract(GetType());
            }
            OnDownloaded(EventArgs.Empty);
        }

        /// <summary>
        /// Copies the pictures into the first camera folder.
        /// </summary>
        public void UploadPictures(params string[] sourceFiles)
        {
            // Example: with PictureDirectories {A, B} and A missing, files go into B. If LoadFiles
            // was never called or no folder exists, nothing is uploaded and no events fire.
            string destination = PictureDirectories?.FirstOrDefault(d => FileSystem.ExistsDirectory(d));
            if (destination == null)
                return;
            // Local paths that no longer exist are dropped without notice.
            foreach (var sourceFile in sourceFiles.Where(File.Exists))
            {
                if (IsLimitReached(LimitationType.Upload, GetType(), true))
                    break;
                OnUploading(new EventArgs<string>(Path.GetFileName(sourceFile)));
                // The local last write time is passed along with the file.
                if (FileSystem.Upload(sourceFile, FileSystem.Combine(destination, Path.GetFileName(sourceFile)), File.GetLastWriteTime(sourceFile)))
                    GetLimitProvider(LimitationType.Upload)?.Subtract(GetType());
            }
            OnUploaded(new EventArgs<string>(destination));
            // Reloads the same folders so the uploaded files appear.
            LoadFiles(PictureDirectories);
        }

        private void DownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = Strings.SelectDestinationFolder })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    DownloadPictures(dialog.SelectedPath);
            }
        }

        private void UploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = Strings.PictureFileOpenFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    UploadPictures(dialog.FileNames);
            }
        }
    }
}
