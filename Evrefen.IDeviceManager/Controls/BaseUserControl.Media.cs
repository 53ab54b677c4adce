using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;
using Microsoft.Win32;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The transfers of the views whose rows are the device's media and recordings (not list
    /// items): their device files, readable target names, downloads, dragging, the limits on a
    /// selection, and the temp and backup files of their databases.
    /// </summary>
    public partial class BaseUserControl
    {
        #region Source files and names

        /// <summary>
        /// "01 - Title - Artist - Album.ext" from the track's tags; the parts that are empty, or
        /// already in the name, are left out. Characters a file name cannot hold become '_'.
        /// </summary>
        public static string CreateFileName(IMediaData track)
        {
            if (track == null)
                return null;

            string filename = null;
            if (track.TrackNumber > 0 && track.TrackNumber < 10)
                filename = string.Format("0{0}", track.TrackNumber);
            else if (track.TrackNumber >= 10)
                filename = track.TrackNumber.ToString();

            if (filename.IsNullOrTrimmedEmpty() && !track.Title.IsNullOrTrimmedEmpty())
                filename = track.Title;
            else if (!filename.IsNullOrTrimmedEmpty() && !track.Title.IsNullOrTrimmedEmpty())
                filename = string.Format("{0} - {1}", filename, track.Title);

            if (filename.IsNullOrTrimmedEmpty() && !track.Artist.IsNullOrTrimmedEmpty())
                filename = track.Artist;
            else if (!filename.IsNullOrTrimmedEmpty() && !track.Artist.IsNullOrTrimmedEmpty() && filename.IndexOf(track.Artist, StringComparison.InvariantCultureIgnoreCase) < 0)
                filename = string.Format("{0} - {1}", filename, track.Artist);

            if (filename.IsNullOrTrimmedEmpty() && !track.Album.IsNullOrTrimmedEmpty())
                filename = track.Album;
            else if (!filename.IsNullOrTrimmedEmpty() && !track.Album.IsNullOrTrimmedEmpty() && filename.IndexOf(track.Album, StringComparison.InvariantCultureIgnoreCase) < 0)
                filename = string.Format("{0} - {1}", filename, track.Album);

            if (track.File != null)
                filename += track.File.Extension;

            return Path.GetInvalidFileNameChars().Aggregate(filename ?? string.Empty, (current, invalidChar) => current.Replace(invalidChar, '_'));
        }

        protected internal string GetSourceFile(IMediaData mediaData)
        {
            return mediaData == null || mediaData.File == null ? null : mediaData.File.FullFilePath;
        }

        protected internal string GetSourceFile(IMediaData mediaData, out string userFriendlyTargetFileName)
        {
            userFriendlyTargetFileName = mediaData == null ? null : CreateFileName(mediaData);
            return GetSourceFile(mediaData);
        }

        /// <summary>
        /// The device path of a row (a track, a recording or a device path) and the name its copy
        /// gets here.
        /// </summary>
        private string GetSourceOfRow(object row, out string targetFileName)
        {
            targetFileName = null;
            if (row is IMediaData)
                return GetSourceFile((IMediaData)row, out targetFileName);

            var recording = row as IRecording;
            if (recording != null)
            {
                if (recording.FilePathInfo == null)
                    return null;
                targetFileName = recording.FilePathInfo.Name;
                return recording.FilePathInfo.FullFilePath;
            }

            var path = row as string;
            if (path != null)
                targetFileName = path.Substring(path.LastIndexOf('/') + 1);
            return path;
        }

        /// <summary>
        /// The readable name of a file type from the registry (HKCR\.ext → ProgID → its name);
        /// null when the extension is unknown.
        /// </summary>
        protected string GetFileTypeName(string fileExtension)
        {
            if (fileExtension.IsNullOrTrimmedEmpty())
                return fileExtension;
            if (!fileExtension.StartsWith("."))
                fileExtension = string.Format(".{0}", fileExtension);
            try
            {
                using (RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(fileExtension))
                {
                    object progId = extensionKey == null ? null : extensionKey.GetValue(null);
                    if (progId == null)
                        return null;
                    using (RegistryKey progIdKey = Registry.ClassesRoot.OpenSubKey(progId.ToString()))
                    {
                        object name = progIdKey == null ? null : progIdKey.GetValue(null);
                        return name == null ? null : name.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
                return null;
            }
        }

        #endregion

        #region Downloads of rows

        /// <summary>
        /// Downloads the rows of type T (tracks, recordings, device paths) into the folder (or, with
        /// destinationIsFile, to the file); recursive takes a device folder's subfolders along.
        /// </summary>
        protected void DownloadFilesAsync<T>(IEnumerable rows, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null, bool destinationIsFile = false, bool recursive = false)
        {
            if (rows == null || destinationPath.IsNullOrTrimmedEmpty())
                return;
            DownloadRowsAsync(rows.OfType<T>().Cast<object>().ToList(), destinationPath, overwrite, finishedCallback, destinationIsFile, recursive);
        }

        protected void DownloadFilesAsync<T>(IEnumerable rows, Environment.SpecialFolder specialFolder, bool overwrite, Action<TransferResult> finishedCallback = null, bool recursive = false)
        {
            DownloadFilesAsync<T>(rows, Environment.GetFolderPath(specialFolder), overwrite, finishedCallback, false, recursive);
        }

        protected void DownloadFilesAsync(IEnumerable rows, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null)
        {
            DownloadFilesAsync<object>(rows, destinationPath, overwrite, finishedCallback);
        }

        /// <summary>
        /// Downloads the device files into the folder, each under its name in the mapping (or its
        /// own name).
        /// </summary>
        protected void DownloadFilesAsync(ICollection<string> sourceFiles, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null, IDictionary<string, string> sourceToTargetFileMapping = null)
        {
            if (sourceFiles == null || destinationPath.IsNullOrTrimmedEmpty())
                return;
            if (sourceFiles.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var pairs = new List<Tuple<string, string>>();
            foreach (string source in sourceFiles.Where(s => !s.IsNullOrTrimmedEmpty()))
            {
                string name;
                if (sourceToTargetFileMapping == null || !sourceToTargetFileMapping.TryGetValue(source, out name) || name.IsNullOrTrimmedEmpty())
                    name = source.Substring(source.LastIndexOf('/') + 1);
                pairs.Add(Tuple.Create(source, Path.Combine(destinationPath, name)));
            }
            TransferAsync(pairs, false, overwrite, finishedCallback);
        }

        protected void DownloadFileAsync(IMediaData mediaData, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback, bool destinationIsFile)
        {
            DownloadRowsAsync(new object[] { mediaData }, destinationPath, overwrite, finishedCallback, destinationIsFile, false);
        }

        protected void DownloadFileAsync(IRecording recording, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback, bool destinationIsFile)
        {
            DownloadRowsAsync(new object[] { recording }, destinationPath, overwrite, finishedCallback, destinationIsFile, false);
        }

        private void DownloadRowsAsync(IList<object> rows, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback, bool destinationIsFile, bool recursive)
        {
            if (rows.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var pairs = new List<Tuple<string, string>>();
            foreach (object row in rows)
            {
                string name;
                string source = GetSourceOfRow(row, out name);
                if (source.IsNullOrTrimmedEmpty())
                    continue;
                string target = destinationIsFile ? destinationPath : Path.Combine(destinationPath, name.IsNullOrTrimmedEmpty() ? source.Substring(source.LastIndexOf('/') + 1) : name);
                if (recursive && Frame.Device.FileSystem.IsDirectory(source))
                    CollectDeviceFiles(source, target, true, pairs);
                else
                    pairs.Add(Tuple.Create(source, target));
            }
            TransferAsync(pairs, false, overwrite, finishedCallback);
        }

        #endregion

        #region Drag and limits

        /// <summary>
        /// Drags the selected rows of type T out of the view as files: the drop list names them
        /// under the temp folder and each is downloaded when the drop target asks for it; every
        /// file counts against classType's download limit. allowMove offers a move besides the copy.
        /// </summary>
        protected void ItemDrag<T>(ListView listView, Type classType, bool allowMove)
        {
            var objectListView = listView as Evrefen.Controls.ObjectListView.ObjectListView;
            IEnumerable rows = objectListView != null ? (IEnumerable)objectListView.SelectedObjects : listView.SelectedItems.Cast<ListViewItem>().Select(item => item.Tag);
            string temporaryPath = Path.Combine(Frame.UserSettings.CustomTempPath, "$IDM_TEMP");
            try
            {
                OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                try
                {
                    if (Directory.Exists(temporaryPath))
                        Directory.Delete(temporaryPath, true);
                    Directory.CreateDirectory(temporaryPath);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }

                var dropList = new StringCollection();
                IDictionary<string, string> sourceFiles = new Dictionary<string, string>();
                foreach (T row in rows.OfType<T>())
                {
                    string name;
                    string source = GetSourceOfRow(row, out name);
                    if (source.IsNullOrTrimmedEmpty() || name.IsNullOrTrimmedEmpty() || sourceFiles.ContainsKey(name))
                        continue;
                    dropList.Add(Path.Combine(temporaryPath, name));
                    sourceFiles.Add(name, source);
                }
                if (dropList.Count == 0)
                    return;

                var dataObject = new FileDragDropHelper(temporaryFile =>
                {
                    string source;
                    if (temporaryFile.IsNullOrTrimmedEmpty() || !sourceFiles.TryGetValue(Path.GetFileName(temporaryFile), out source))
                        return;
                    if (Frame.Device.FileSystem.Download(source, temporaryFile) && GetLimitProvider(LimitationType.Download) != null)
                        GetLimitProvider(LimitationType.Download).Subtract(classType);
                });
                dataObject.SetFileDropList(dropList);
                DoDragDrop(dataObject, allowMove ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.Copy);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                try
                {
                    if (Directory.Exists(temporaryPath))
                        Directory.Delete(temporaryPath, true);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Leaves only as many rows selected as classType may still transfer (the first ones); the
        /// others are unselected.
        /// </summary>
        protected void UnselectionListViewIfLimited(LimitationType provider, Type classType, ListView listView)
        {
            Limit limit = GetLimit(provider, classType);
            if (limit == null || listView == null)
                return;
            foreach (int index in listView.SelectedIndices.Cast<int>().OrderBy(i => i).Skip((int)limit.AvailableCount).ToList())
                listView.SelectedIndices.Remove(index);
        }

        #endregion

        #region Temp files and backup

        /// <summary>
        /// Deletes a local copy (of a device database); a copy that is in use stays.
        /// </summary>
        protected void DeleteTempFile(string file)
        {
            try
            {
                if (!file.IsNullOrTrimmedEmpty() && File.Exists(file))
                    File.Delete(file);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
        }

        /// <summary>
        /// A device that is not jailbroken gives its databases only through a backup. When it has
        /// none (or, with maxBackupAgeInDays above 0, only an older one) and none is being made,
        /// the user is asked to make one; finished runs on the UI thread once it is done, failed
        /// gets the error (else it is shown).
        /// </summary>
        protected void CreateBackupIfNeeded(Action finished, Action<string> failed = null, int maxBackupAgeInDays = 0)
        {
            if (Frame == null || Frame.Device == null || !Frame.Device.IsConnected || Frame.Device.IsJailbreak || Frame.Device.IsBackupWorking)
                return;
            if (Frame.Device.HasBackup && (maxBackupAgeInDays <= 0 || Frame.Device.Backup.LastBackupDate >= DateTime.Now.AddDays(-maxBackupAgeInDays)))
                return;
            if (MessageBox.Show(this, Strings.BackupNeededQuestion, Strings.BackupNeeded, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            OnLoading(new EventArgs<string>(Strings.CreatingBackup));
            Frame.Device.CreateBackup(
                () => BeginInvoke(new Action(() =>
                {
                    OnLoaded(EventArgs.Empty);
                    if (finished != null)
                        finished();
                })),
                error => BeginInvoke(new Action(() =>
                {
                    OnLoaded(EventArgs.Empty);
                    if (failed != null)
                        failed(error);
                    else
                        MessageBox.Show(this, error, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                })));
        }

        #endregion
    }
}
