/*
 * Holds the options of a file search: a start path and a recursion flag fixed at construction,
 * plus settable flags for zero-byte files, empty folders and orphaned shortcuts, and a search
 * pattern. It only stores these values and checks none of them.
 */
using System;

namespace Evrefen.FileSystem
{
    [Serializable()]
    public class SearchCriteria
    {
        #region Fields

        private bool _nullByteFiles = false;
        private bool _emptyFolders = false;
        /// <summary>
        /// Null until set; no default pattern is supplied here.
        /// </summary>
        private string _searchPattern;
        private string _startPath;
        private bool _orphanedShortCuts = false;
        /// <summary>
        /// Readonly and set only by the constructor; StartPath likewise has no setter, so the start
        /// location and the recursion choice cannot change after creation.
        /// </summary>
        private readonly bool _searchRecrusiv;

        #endregion

        #region Properties

        public bool NullByteFiles
        {
            get { return _nullByteFiles; }
            set { _nullByteFiles = value; }
        }

        public bool EmptyFoldes
        {
            get { return _emptyFolders; }
            set { _emptyFolders = value; }
        }

        public bool OrphanedShortCuts
        {
            get { return _orphanedShortCuts; }
            set { _orphanedShortCuts = value; }
        }

        public string SearchPattern
        {
            get { return _searchPattern; }
            set { _searchPattern = value; }
        }

        public string StartPath
        {
            get { return _startPath; }
        }

        public bool SearchRecrusiv
        {
            get { return _searchRecrusiv; }
        }

        #endregion

        #region C´tors
        public SearchCriteria(string startPath, bool searchRecrusiv)
        {
            _startPath = startPath;
            _searchRecrusiv = searchRecrusiv;
        }
        #endregion

    }
}
