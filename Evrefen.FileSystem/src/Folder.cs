/*
 * Empties folders. It first collects, recursively if asked, the paths of files the current user
 * may delete inside folders the user may read and delete, then passes them to FileFunctions.Delete
 * in a single call. For a recursive clear it then deletes each top folder with its subfolders and
 * creates it again empty. The string and DirectoryInfo overloads follow the same path, and the
 * List overloads only convert to arrays. Application.DoEvents during the search lets window
 * messages be handled while the scan runs on the UI thread.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Evrefen.Common;
using System.Security.AccessControl;
#endregion

namespace Evrefen.FileSystem
{
    [Serializable()]
    public class Folder
    {

        #region Clear

        /// <summary>
        /// The owner window is only passed on to FileFunctions.Delete. A null folders array does
        /// nothing, and null or empty entries inside it are skipped.
        /// </summary>
        public void Clear(IWin32Window owner, bool recrusive, params string[] folders)
        {
            if (folders != null)
            {
                List<string> fileList = new List<string>();
                // fileList is passed by ref because FindFiles may replace a null list; every
                // recursion level appends to this same list.
                FindFiles(recrusive, folders, ref fileList);
                // The result of the file deletion is not checked; the folder step below runs
                // either way.
                DeleteFiles(owner, fileList.ToArray());

                // Without recursion only the files directly inside each folder are removed, and
                // subfolders are left as they are.
                if (recrusive)
                {
                    foreach (string folder in folders)
                    {
                        if (string.IsNullOrEmpty(folder) == false)
                        {
                            try
                            {
                                // If the user lacks Delete on the folder's own ACL, the delete and
                                // recreate are skipped, and the folder is left in place.
                                if (FileSystemAccess.CheckDirectoryAccessForCurrentUser(folder, FileSystemRights.Delete))
                                {
                                    // Deleting and recreating removes subfolders while keeping the
                                    // top folder path present; IOException and
                                    // UnauthorizedAccessException are caught and traced here.
                                    Directory.Delete(folder, recrusive);
                                    // If Delete throws, this line is not reached and the exception
                                    // is only traced.
                                    Directory.CreateDirectory(folder);
                                }
                            }
                            catch (IOException ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                            }
                            catch (UnauthorizedAccessException ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                            }
                        }
                    }
                }
            }
        }

        public void Clear(IWin32Window owner, bool recrusive, List<string> folderList)
        {
            if (folderList != null)
            {
                // ToArray takes a copy, so later changes to folderList do not affect this clear.
                Clear(owner, recrusive, folderList.ToArray());
            }
        }

        /// <summary>
        /// Same steps as the string overload but on DirectoryInfo objects; null entries are skipped
        /// both when searching and when deleting.
        /// </summary>
        public void Clear(IWin32Window owner, bool recrusive, params DirectoryInfo[] directories)
        {
            if (directories != null)
            {
                List<string> fileList = new List<string>();
                FindFiles(recrusive, directories, ref fileList);
                DeleteFiles(owner, fileList.ToArray());

                if (recrusive)
                {
                    foreach (DirectoryInfo directoryInfo in directories)
                    {
                        if (null != directoryInfo)
                        {
                            try
                            {
                                if (FileSystemAccess.CheckDirectoryAccessForCurrentUser(directoryInfo, FileSystemRights.Delete))
                                {
                                    directoryInfo.Delete(recrusive);
                                    directoryInfo.Create();
                                }
                            }
                            catch (IOException ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                            }
                            catch (UnauthorizedAccessException ex)
                            {
                                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
                            }
                        }
                    }
                }
            }
        }

        public void Clear(IWin32Window owner, bool recrusive, List<DirectoryInfo> directoryList)
        {
            if (directoryList != null)
            {
                Clear(owner, recrusive, directoryList.ToArray());
            }
        }
        #endregion



        #region Methods

        /// <summary>
        /// Depth-first walk: each folder's files are added before its subfolders are searched, so a
        /// parent's files come before its children's in the list. A folder that fails the Delete
        /// and Read check is skipped together with its whole subtree.
        /// </summary>
        private void FindFiles(bool recrusive, DirectoryInfo[] directoryArray, ref List<string> fileList)
        {
            if (fileList == null)
            {
                fileList = new List<string>();
            }

            if (directoryArray != null)
            {
                foreach (DirectoryInfo info in directoryArray)
                {
                    if (info != null)
                    {
                        // Both Delete and Read are passed, so the Read-only default in
                        // FileSystemAccess does not apply here.
                        if (FileSystemAccess.CheckDirectoryAccessForCurrentUser(info, FileSystemRights.Delete, FileSystemRights.Read))
                        {
                            // DoEvents processes pending window messages between folders and
                            // files, so the window stays responsive during a long scan.
                            System.Windows.Forms.Application.DoEvents();
                            if (info.Exists)
                            {
                                FileInfo[] files = info.GetFiles();
                                foreach (FileInfo file in files)
                                {
                                    System.Windows.Forms.Application.DoEvents();

                                    // Each file is checked against its own ACL, so a file that
                                    // denies Delete to the user is left out of the delete call.
                                    if (FileSystemAccess.CheckFileAccessForCurrentUser(file, FileSystemRights.Delete))
                                    {
                                        fileList.Add(file.FullName);
                                    }
                                }
                            }

                            if (recrusive)
                            {
                                FindFiles(recrusive, info.GetDirectories(), ref fileList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same walk for path strings. It expects a non-null array, which Clear checks and
        /// Directory.GetDirectories always returns.
        /// </summary>
        private void FindFiles(bool recrusive, string[] folderArray, ref List<string> fileList)
        {
            if (fileList == null)
            {
                fileList = new List<string>();
            }

            foreach (string folder in folderArray)
            {
                System.Windows.Forms.Application.DoEvents();

                if (!string.IsNullOrEmpty(folder))
                {
                    if (FileSystemAccess.CheckDirectoryAccessForCurrentUser(folder, FileSystemRights.Delete, FileSystemRights.Read))
                    {
                        if (Directory.Exists(folder))
                        {
                            string[] files = Directory.GetFiles(folder);

                            foreach (string file in files)
                            {
                                if (FileSystemAccess.CheckFileAccessForCurrentUser(file, FileSystemRights.Delete))
                                {
                                    fileList.Add(file);
                                }
                            }
                        }
                        if (recrusive)
                        {
                            FindFiles(recrusive, Directory.GetDirectories(folder), ref fileList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends all collected paths in one Delete call with the owner window. Returns false for a
        /// null array, otherwise whatever FileFunctions.Delete reports.
        /// </summary>
        private bool DeleteFiles(IWin32Window owner, params string[] fileArray)
        {
            bool result = false;
            if ((fileArray != null))
            {
                FileFunctions fileFunctions = new FileFunctions();
                result = fileFunctions.Delete(fileArray, true, owner);
            }
            return result;
        }

        #endregion
    }
}
