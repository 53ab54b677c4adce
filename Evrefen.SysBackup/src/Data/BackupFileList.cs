using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.SysBackup.Data
{
    /// <summary>
    /// List of files which are backed-up in the job
    /// </summary>
    public class BackupFileList : List<BackupFile>, IDisposable
    {
        #region Constructor, Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupFileList"/> class. 
        /// </summary>
        public BackupFileList()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupFileList"/> class. 
        /// </summary>
        /// <param name="list">The List which should be copied to the new object.</param>
        private BackupFileList(BackupFileList list)
        {
            foreach (BackupFile backupFile in list)
            {
                // A failing item is skipped silently and the copy continues with the rest.
                try
                {
                    // Each BinarySearch call sorts the new list again, so every copied item pays
                    // for a full sort. A name already copied is skipped, so duplicates in the
                    // source appear once in the copy.
                    if (this.BinarySearch(backupFile) == -1)
                    {
                        // Each item is cloned, so the new list does not share BackupFile objects
                        // with the source.
                        this.Add((BackupFile)backupFile.Clone());
                    }
                }
                catch
                {
                }
            }
        }

        #endregion // Constructor, Destructor

        #region Methods

        /// <summary>
        /// Finalize and free all resources (Destructor).
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only drops the references held by the list. The BackupFile items themselves are
                // not disposed.
                this.Clear();
                // Forces a full garbage collection after clearing. Any exception from Clear or the
                // collection is swallowed.
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add a new file to this list, which could be backed-up.
        /// </summary>
        /// <param name="item">BackupFile item.</param>
        public new void Add(BackupFile item)
        {
            // A null item is ignored, not added.
            if (item == null)
            {
                return;
            }

            // Duplicates are decided by Name, ignoring case, so "A.TXT" and "a.txt" count as the
            // same file. The check scans the whole list, so each Add costs time proportional to
            // Count.
            if (this.Exists(backupFileInt => backupFileInt.Name.Equals(item.Name, StringComparison.InvariantCultureIgnoreCase)) == false)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Add a range of backup files.
        /// </summary>
        /// <param name="collection">A collection of backup files.</param>
        public new void AddRange(IEnumerable<BackupFile> collection)
        {
            // A null collection is ignored, not an error.
            if (collection == null)
            {
                return;
            }

            foreach (BackupFile backupFile in collection)
            {
                // The same duplicate rule as Add applies here. Items already added from this
                // collection count too, so duplicates inside the collection are also dropped. A
                // null element would throw on backupFile.Name.
                if (this.Exists(backupFileInt => backupFileInt.Name.Equals(backupFile.Name, StringComparison.InvariantCultureIgnoreCase)) == false)
                {
                    base.Add(backupFile);
                }
            }
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The object to search for.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public new int IndexOf(BackupFile backupFile)
        {
            // Sorting first changes the positions of entries. An index returned here is only valid
            // until the list is sorted or changed again.
            this.SortByName();
            return this.IndexOf(backupFile, 0, this.Count - 1, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The object to search for.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public new int IndexOf(BackupFile backupFile, int startIndex)
        {
            this.SortByName();
            return this.IndexOf(backupFile, startIndex, this.Count - 1, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The object to search for.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int IndexOf(BackupFile backupFile, int startIndex, int endIndex)
        {
            this.SortByName();
            return this.IndexOf(backupFile, startIndex, endIndex, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The object to search for.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <param name="caseSensitiv">true to compare using case-sensitive comparison (use StringComparison.InvariantCulture); false to compare using case-insensitive comparison (use System.StringComparison.InvariantCultureIgnoreCase)</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int IndexOf(BackupFile backupFile, int startIndex, int endIndex, bool caseSensitiv)
        {
            this.SortByName();
            // A null backupFile throws on .Name here.
            return this.IndexOf(backupFile.Name, startIndex, endIndex, caseSensitiv);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified filename including the path
        /// </summary>
        /// <param name="fileName">The complete name of the file.</param>
        /// <param name="caseSensitiv">true to compare using case-sensitive comparison (use StringComparison.InvariantCulture); false to compare using case-insensitive comparison (use System.StringComparison.InvariantCultureIgnoreCase)</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int IndexOf(string fileName, bool caseSensitiv)
        {
            this.SortByName();
            return this.IndexOf(fileName, 0, this.Count - 1, caseSensitiv);
        }

        /// <summary>
        /// IndexOf - start search after processed files to make the search faster
        /// </summary>
        /// <param name="fileName">The complete name of the file.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <param name="caseSensitiv">true to compare using case-sensitive comparison (use StringComparison.InvariantCulture); false to compare using case-insensitive comparison (use System.StringComparison.InvariantCultureIgnoreCase)</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        private int IndexOf(string fileName, int startIndex, int endIndex, bool caseSensitiv)
        {
            int result = -1;

            // Checked before the range test, so a null name throws even when the range is empty.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            if (startIndex > endIndex)
            {
                // Not found in this backupList
                return -1;
            }

            // endIndex is inclusive. Callers pass Count - 1 for a full scan.
            for (int i = startIndex; i <= endIndex; i++)
            {
                // This is a substring match, not an equality test. "a.txt" matches "C:\data.txt"
                // too, and the first match in list order is returned.
                if (this[i].Name.IndexOf(fileName, caseSensitiv ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    result = i;
                    break;
                }

                // Pumps UI messages on every entry that does not match, so a scan over a large
                // list does not freeze the form.
                Application.DoEvents();
            }

            return result;
        }

        /// <summary>
        /// Find a file which was backed-up in the last backup job.
        /// </summary>
        /// <param name="lastBackupProfile">The last backup profile.</param>
        /// <param name="fileToBackup">The file to backup.</param>
        /// <returns>Return a file which was backed-up in the last backup job, if found - else null.</returns>
        public BackupFile FindByFileName(Profile lastBackupProfile, string fileToBackup)
        {
            // A missing profile or an empty file name gives null instead of an exception.
            if (lastBackupProfile == null || string.IsNullOrEmpty(fileToBackup))
            {
                return null;
            }

            // The search key is the parent directory that the last profile used for this file,
            // joined with the bare file name. The matching entry must also lie under that
            // profile's ProfilePath.
            string lastBackupTargetParentDirectory = lastBackupProfile.GetTemporaryPathFromBackupFile(fileToBackup);
            string fileNameToSearch = lastBackupTargetParentDirectory + Path.GetFileName(fileToBackup);

            // Both tests ignore case. The second is a substring test, so the first entry in list
            // order that contains the key is returned. Returns null when nothing matches.
            return this.Find(backupFile => backupFile.Name.StartsWith(lastBackupProfile.ProfilePath, StringComparison.InvariantCultureIgnoreCase) && backupFile.Name.IndexOf(fileNameToSearch, StringComparison.InvariantCultureIgnoreCase) > -1);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The full name of the file to search.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int BinarySearch(BackupFile backupFile)
        {
            this.SortByName();
            // Searches case-insensitively over the whole list. A null backupFile throws on .Name
            // before any search.
            return this.BinarySearch(backupFile.Name, 0, this.Count - 1, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The full name of the file to search.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int BinarySearch(BackupFile backupFile, int startIndex, int endIndex)
        {
            this.SortByName();
            return this.BinarySearch(backupFile.Name, startIndex, endIndex, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="backupFile">The full name of the file to search.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <param name="caseSensitiv">true to compare using case-sensitive comparison (use StringComparison.InvariantCulture); false to compare using case-insensitive comparison (use System.StringComparison.InvariantCultureIgnoreCase)</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int BinarySearch(BackupFile backupFile, int startIndex, int endIndex, bool caseSensitiv)
        {
            this.SortByName();
            return this.BinarySearch(backupFile.Name, startIndex, endIndex, caseSensitiv);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="fileName">The file name including the whole path.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int BinarySearch(string fileName)
        {
            // Checked before sorting, so a null name throws without reordering the list.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            this.SortByName();
            return this.BinarySearch(fileName, 0, this.Count - 1, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified full filename 
        /// </summary>
        /// <param name="fileName">The file name including the whole path.</param>
        /// <param name="caseSensitiv">true to compare using case-sensitive comparison (use StringComparison.InvariantCulture); false to compare using case-insensitive comparison (use System.StringComparison.InvariantCultureIgnoreCase)</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int BinarySearch(string fileName, bool caseSensitiv)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            this.SortByName();
            return this.BinarySearch(fileName, 0, this.Count - 1, caseSensitiv);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified filename 
        /// </summary>
        /// <param name="fileName">The complete name of the file.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        public int BinarySearch(string fileName, int startIndex, int endIndex)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            this.SortByName();
            return this.BinarySearch(fileName, startIndex, endIndex, false);
        }

        /// <summary>
        /// Searches the entire BackupFileList for the specified filename 
        /// </summary>
        /// <param name="fileName">The complete name of the file.</param>
        /// <param name="startIndex">The zero-based index at which the search starts.</param>
        /// <param name="endIndex">The zero-based index at which the search ends.</param>
        /// <param name="caseSensitiv">true to compare using case-sensitive comparison (use StringComparison.InvariantCulture); false to compare using case-insensitive comparison (use System.StringComparison.InvariantCultureIgnoreCase)</param>
        /// <returns>Return the index of the item in the list or -1 if the item is not present</returns>
        private int BinarySearch(string fileName, int startIndex, int endIndex, bool caseSensitiv)
        {
            int result = -1;
            int slice = 0;

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            // An empty range ends the recursion. This also covers an empty list, where callers
            // pass 0 and Count - 1 = -1.
            if (startIndex > endIndex)
            {
                // Not found in this backupList
                return -1;
            }

            // Lets the Windows Forms message loop run during long searches, so the UI keeps
            // responding. Event handlers may run here and touch this list.
            Application.DoEvents();

            // Midpoint of the current range, written as half the distance plus startIndex. For
            // startIndex 4 and endIndex 9 it gives 5 / 2 + 4 = 6.
            slice = (endIndex - startIndex) / 2 + startIndex;
            // A positive result means the entry at slice sorts after fileName, so the search goes
            // left. A negative result goes right. Zero leaves slice as the found index. The search
            // only finds the name if the list is in the order this comparison expects.
            result = string.Compare(this[slice].Name, fileName, caseSensitiv);

            if (result > 0)
            {
                // The pre-decrement narrows the range to end just before slice. The recursive
                // result, either an index or -1, replaces slice.
                slice = this.BinarySearch(fileName, startIndex, --slice, caseSensitiv);
            }
            else if (result < 0)
            {
                // The pre-increment starts the right half just after slice. When the range becomes
                // empty, the next call returns -1 through the startIndex > endIndex check.
                slice = this.BinarySearch(fileName, ++slice, endIndex, caseSensitiv);
            }

            return slice;
        }

        /// <summary>
        /// Clone this object (weak).
        /// </summary>
        /// <returns>Return the copied object.</returns>
        public object Clone()
        {
            return this.Clone(false);
        }

        /// <summary>
        /// Clone this object (weak or strong).
        /// </summary>
        /// <returns>Return the copied object.</returns>
        public BackupFileList Clone(bool strongCopy)
        {
            if (strongCopy)
            {
                // Deep copy through the private constructor, which clones every item and drops
                // names that repeat.
                return new BackupFileList(this);
            }
            else
            {
                // Shallow copy. The new list object holds the same BackupFile references, so
                // changing an item is visible through both lists.
                BackupFileList copy = new BackupFileList();
                ((List<BackupFile>)copy).AddRange(this);
                return copy;
            }
        }

        /// <summary>
        /// Remove a file of the list.
        /// </summary>
        /// <param name="backupFile">BackupFile, which should be removed</param>
        public void Remove(BackupFile backupFile)
        {
            this.Remove(backupFile, false);
        }

        /// <summary>
        /// Remove a file of the list.
        /// </summary>
        /// <param name="backupFile">BackupFile, which should be removed</param>
        /// <param name="removeSubElements">true, remove subElements too. Else false.</param>
        public void Remove(BackupFile backupFile, bool removeSubElements)
        {
            // A null file is ignored.
            if (backupFile == null)
            {
                return;
            }

            this.Remove(backupFile.Name, removeSubElements);
        }

        /// <summary>
        /// Remove a backupFile from the list.
        /// </summary>
        /// <param name="fileName">The file name including the whole path.</param>
        public void Remove(string fileName)
        {
            // Null or empty names are ignored, with no exception.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            this.Remove(fileName, false);
        }

        /// <summary>
        /// Remove a backupFile from the list.
        /// </summary>
        /// <param name="fileName">The file name including the whole path.</param>
        /// <param name="removeSubElements">true, remove subElements too. Else false.</param>
        public void Remove(string fileName, bool removeSubElements)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // Matches the whole Name exactly, ignoring case. The removeSubElements flag does not
            // change what is removed here. Only the first match is removed, and Add keeps names
            // unique.
            BackupFile fileToRemove = this.Find(backupFileInt => backupFileInt.Name.Equals(fileName, StringComparison.InvariantCultureIgnoreCase));

            if (fileToRemove != null)
            {
                base.Remove(fileToRemove);
            }
        }

        /// <summary>
        /// Sorts this BackupFileList by the name of the BackupFile, so that a binarysearch can be done there.
        /// </summary>
        public void SortByName()
        {
            // Uses string.CompareTo, which is culture-sensitive and case-sensitive. BinarySearch
            // depends on the list being in this order.
            this.Sort((backupFile1, backupFile2) => backupFile1.Name.CompareTo(backupFile2.Name));
        }

        #endregion // Methods
    }
}
