using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;

namespace Evrefen.FileSystem
{
    /// <summary>
    /// Searches the folders of the given criteria for junk: empty files, empty folders and
    /// shortcuts whose target is gone. Runs on the calling thread and keeps the UI responsive with
    /// Application.DoEvents, so IsSearchStopped can be set while it runs.
    /// </summary>
    public class FileSearch
    {
        #region Events

        public event StringReturnEventHandler CurrentScannedPath;
        public event EventHandler<EventArgs<DirectoryInfo>> FindDirectory;
        public event EventHandler<EventArgs<FileInfo>> FindFile;
        public event EventHandler Finish;
        public event EventHandler<EventArgs<int>> ScannedFileCount;
        public event EventHandler<EventArgs<int>> ScannedFolderCount;

        #endregion

        #region Fields

        private int _fileCount;
        private int _folderCount;

        #endregion

        #region Properties

        public bool IsSearchStopped { get; set; }

        #endregion

        #region Public

        public void Start(List<SearchCriteria> criteriaList)
        {
            IsSearchStopped = false;
            _fileCount = 0;
            _folderCount = 0;
            try
            {
                if (criteriaList != null)
                {
                    foreach (SearchCriteria criteria in criteriaList)
                    {
                        if (IsSearchStopped)
                        {
                            break;
                        }
                        if (criteria != null && !string.IsNullOrEmpty(criteria.StartPath))
                        {
                            Search(new DirectoryInfo(criteria.StartPath), criteria);
                        }
                    }
                }
            }
            finally
            {
                Finish?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods

        private void Search(DirectoryInfo directory, SearchCriteria criteria)
        {
            System.Windows.Forms.Application.DoEvents();
            if (IsSearchStopped || !directory.Exists)
            {
                return;
            }
            CurrentScannedPath?.Invoke(this, new StringReturnEventArgs(directory.FullName));
            ScannedFolderCount?.Invoke(this, new EventArgs<int>(++_folderCount));

            FileInfo[] files;
            DirectoryInfo[] subDirectories;
            try
            {
                files = directory.GetFiles(string.IsNullOrEmpty(criteria.SearchPattern) ? "*" : criteria.SearchPattern);
                subDirectories = directory.GetDirectories();
            }
            catch (Exception ex)
            {
                // folders without access are skipped
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, ex, "FileSearch");
                return;
            }

            foreach (FileInfo file in files)
            {
                if (IsSearchStopped)
                {
                    return;
                }
                ScannedFileCount?.Invoke(this, new EventArgs<int>(++_fileCount));
                if ((criteria.NullByteFiles && file.Length == 0)
                    || (criteria.OrphanedShortCuts && IsOrphanedShortCut(file)))
                {
                    FindFile?.Invoke(this, new EventArgs<FileInfo>(file));
                }
            }

            foreach (DirectoryInfo subDirectory in subDirectories)
            {
                if (IsSearchStopped)
                {
                    return;
                }
                if (criteria.EmptyFoldes && IsEmpty(subDirectory))
                {
                    FindDirectory?.Invoke(this, new EventArgs<DirectoryInfo>(subDirectory));
                }
                else if (criteria.SearchRecrusiv)
                {
                    Search(subDirectory, criteria);
                }
            }
        }

        private static bool IsEmpty(DirectoryInfo directory)
        {
            try
            {
                return directory.GetFileSystemInfos().Length == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A shortcut is orphaned when its target no longer exists. The target is read through the
        /// Windows Script Host shell; where that is missing, no shortcut counts as orphaned.
        /// </summary>
        private static bool IsOrphanedShortCut(FileInfo file)
        {
            if (!string.Equals(file.Extension, ".lnk", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            try
            {
                Type shellType = Type.GetTypeFromProgID("WScript.Shell");
                if (shellType == null)
                {
                    return false;
                }
                dynamic shell = Activator.CreateInstance(shellType);
                string target = shell.CreateShortcut(file.FullName).TargetPath;
                return !string.IsNullOrEmpty(target) && !File.Exists(target) && !Directory.Exists(target);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, ex, "IsOrphanedShortCut");
                return false;
            }
        }

        #endregion
    }
}
