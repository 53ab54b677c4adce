/*
 * Base Windows Forms user control that the explorer's list views build on. It fills ListViews with
 * device files, ringtones and media-database tracks, and it moves files between the PC and a
 * connected device. All device work goes through Frame, whose IDevice makes the calls; the
 * constructor subscribes to that device's file events and routes them to virtual handlers. Long
 * steps raise paired status events through the On... methods, which call handlers on their own
 * thread where needed. Asynchronous transfers carry their arguments in a TransferContainer, run an
 * ...Internal work method through AsyncExecutionFinishedCallback and end in TransferFinished. The
 * shared image lists, the icon manager, the column sorter and the static person cache are the
 * state that filling and sorting rely on.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;
using ID3Lib;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.IconHelper;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Forms;
using Evrefen.IPhoneExplorer.Properties;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Brushes = System.Drawing.Brushes;
using EventArgs = System.EventArgs;
using TraceLevel = System.Diagnostics.TraceLevel;
using Application = System.Windows.Forms.Application;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// Base for the explorer's list controls. Subclasses pass the Frame and the ListTypes they
    /// show. ListTypes decides which file extensions CheckForPossibleFileExtension lets into a
    /// list, and the virtual Load... and IDevice_... members are the points to override.
    /// </summary>
    public class BaseUserControl : UserControl, IBaseUserControl
    {
        #region Constants

        /// <summary>
        /// Display name of the device root in tree paths. GetIPhonePath replaces it with "/".
        /// </summary>
        public const string DEVICE_ROOTPATH_NAME = "[root]";
        /// <summary>
        /// Display name of the download storage node. GetIPhonePath swaps it for the download path
        /// that DeviceDirectories reports for the device, and DeleteFolder refuses to delete a node
        /// whose text equals it.
        /// </summary>
        public const string DEVICE_DOWNLOAD_ROOTPATH_NAME = "[Storage]";
        /// <summary>
        /// Divisor that LoadMediaTracks uses for the page count when the user settings leave
        /// MaxPageSize unset. FillListView uses the literal 100 for the same case.
        /// </summary>
        private const double MAX_PAGE_SIZE_FALLBACK = 100;

        #endregion
        #region Instance Fields

        private Container components;
        /// <summary>
        /// Backing field of DeviceStartupPath. While it is null the getter reports the root path.
        /// </summary>
        private string[] _iPhoneStartupPath;
        /// <summary>
        /// Created on first access by the Sorter property and shared by column clicks and the media
        /// sort key.
        /// </summary>
        private ListViewColumnSorter _sorter;
        private LoadingForm _loadingForm;
        protected ToolTip ListViewItemToolTip;
        /// <summary>
        /// Last pointer position over a list. FilesListView_MouseMove sets it, and the hover
        /// tooltip is anchored to it.
        /// </summary>
        private Point _mousePosition;
        /// <summary>
        /// Address-book cache shared by all instances. GetPersons fills it once, when the
        /// address-book service is reachable, and keeps it for the rest of the process.
        /// </summary>
        private static IPerson[] _persons;
        private FolderNameForm _folderNameForm;
        /// <summary>
        /// Created on first use by IconManager, on top of the two static image lists.
        /// </summary>
        private IconListManager _iconManager;

        /// <summary>
        /// Image lists shared by every instance and fed by IconManager. LoadDatabaseTracks,
        /// LoadMediaTracks and the file FillListView assign them to their ListView, so the
        /// ImageIndex values from GetImageIndexForFile point into the right lists.
        /// </summary>
        protected internal static readonly ImageList _smallImages;
        protected internal static readonly ImageList _largeImages;

        /// <summary>
        /// The shared image lists under the names the older list controls (MusicControl, VideoControl) use.
        /// </summary>
        protected ImageList FilesSmallImageList { get { return _smallImages; } }
        protected ImageList FilesLargeImageList { get { return _largeImages; } }

        /// <summary>
        /// Result of the last media query in LoadMediaTracks. It is kept so that later calls can
        /// re-sort and re-page without querying the device again, until reload is requested or the
        /// cache is empty.
        /// </summary>
        private ICollection<IMediaData> _mediaDatas;

        #endregion
        #region Constructors

        /// <summary>
        /// Creates the shared image lists once per process, before any instance uses them.
        /// </summary>
        static BaseUserControl()
        {
            _smallImages = new ImageList();
            _largeImages = new ImageList();
        }

        /// <summary>
        /// Builds only the designer components. Frame and ListTypes stay null, so methods that use
        /// them need the other constructor, or Frame and ListTypes set first.
        /// </summary>
        public BaseUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the frame and the list types, then subscribes to the device's file-system events.
        /// The handlers are virtual; all of them do nothing here except IDevice_Moving, and
        /// subclasses override them to react. A null frame throws before anything is stored or
        /// subscribed.
        /// </summary>
        public BaseUserControl(Frame frame, params ListType[] listTypes)
            : this()
        {
            if (null == frame)
            {
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");
            }
            Frame = frame;
            // With params, a call that passes no types gives an empty array.
            // CheckForPossibleFileExtension then accepts only null names.
            ListTypes = listTypes;

            frame.IDevice.RenamedFileOrDirectory += IDevice_RenamedFileOrDirectory;
            frame.IDevice.DeletedDirectory += IDevice_DeletedDirectory;
            frame.IDevice.CreatedDirectory += IDevice_CreatedDirectory;
            frame.IDevice.CreatedFile += IDevice_CreatedFile;
            frame.IDevice.Moving += IDevice_Moving;
            frame.IDevice.Moved += IDevice_Moved;
        }

        #endregion
        #region Methods

        #region Public

        /// <summary>
        /// Override point for switching the list view mode. Does nothing here.
        /// </summary>
        public virtual void SetFileView(View view)
        {

        }

        /// <summary>
        /// Clears the list and fills it with the device files under each startup path, descending
        /// into subdirectories through LoadFilesRecursive when recursive is set. The query is also
        /// stored in DeviceStartupPath and SearchFilesRecursive. Errors are logged. Loaded is
        /// raised from the finally block in every case, even when the device is not connected and
        /// no Loading was raised.
        /// </summary>
        public virtual void LoadFiles(ListView listView, bool recursive, params string[] deviceStartupPath)
        {
            if (null == listView)
            {
                return;
            }

            SearchFilesRecursive = recursive;
            // The setter turns a null or empty value into the root path, but the raw argument is
            // what is passed to LoadFilesRecursive below, so an empty argument loads nothing.
            DeviceStartupPath = deviceStartupPath;

            // init and clear list view
            listView.Items.Clear();
            // Batches the item additions so the list redraws once, at EndUpdate in the finally
            // block.
            listView.BeginUpdate();

            try
            {
                listView.Enabled = Frame.IDevice.IsConnected;
                if (Frame.IDevice.IsConnected)
                {
                    Cursor = Cursors.WaitCursor;
                    OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    LoadFilesRecursive(listView, recursive, null, deviceStartupPath);
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // The list may have been disposed while DoEvents ran inside the loading loop;
                // EndUpdate is skipped in that case.
                if (!listView.IsDisposed)
                {
                    listView.EndUpdate();
                }
                Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Lists ringtones from the device media database, sorted by title and grouped as user
        /// ringtones. On jailbroken devices it also lists the files in the second startup path.
        /// Early returns inside the try still pass through the finally, so EndUpdate, the cursor
        /// reset and Loaded always happen.
        /// </summary>
        public virtual void LoadRingtones(ListView listView, bool recursive, params string[] iPhoneStartupPath)
        {
            if (null == listView)
            {
                return;
            }

            SearchFilesRecursive = recursive;
            DeviceStartupPath = iPhoneStartupPath;

            // init and clear list view
            listView.Items.Clear();
            listView.BeginUpdate();

            try
            {
                listView.Enabled = Frame.IDevice.IsConnected;
                // The version check applies only to jailbroken devices. A device other than Apple
                // TV with a major version below 5 stops here with an information message: version
                // 4.x returns, 5.0 continues.
                if (Frame.IDevice.IsJailbreak)
                {
                    // in iOS 5 > ringtone files have the extension *.m4r and stored in database
                    if (Frame.IDevice.SystemVersion.ProductType != ProductType.AppleTVDevice && Frame.IDevice.SystemVersion.ProductVersion.Major < 5)
                    {
                        MessageBox.Show(this, Strings.ERROR_NotSupportedFromDevice, Strings.Info, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        return;
                    }
                }

                if (!Frame.IDevice.IsConnected)
                {
                    Frame.ShowNoConnectionToiPhone();
                    return;
                }

                Cursor = Cursors.WaitCursor;

                OnLoading(new EventArgs<string>(Strings.LoadingFiles));

                // Ringtones are read from the media database, so an unreachable media-data service
                // ends the load after an error message.
                if (!Frame.IDevice.IsMediaDataServiceAccessible)
                {
                    MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                IMediaData[] ringtones = Frame.IDevice.GetAllRingtones();
                // Counts every ringtone the database returned, including those the extension
                // filter skips below.
                VirtualItemCount = (short)(ringtones != null ? ringtones.Length : 0);
                if (ringtones != null && ringtones.Length > 0)
                {
                    try
                    {
                        IOrderedEnumerable<IMediaData> sortedEnumerable = from media in ringtones orderby media.Title select media;
                        foreach (IMediaData ringtone in sortedEnumerable)
                        {
                            ListViewItem item = new ListViewItem(ringtone.Title) { Group = GetListViewGroup(listView, Strings.UserRingtone) };
                            // A ringtone without an attached file object is resolved through the
                            // device. A ringtone gets no list item when no file can be resolved or
                            // when ListTypes rejects the file's extension.
                            IMediaFile file = ringtone.File ?? Frame.IDevice.GetMediaFile(ringtone);
                            if (file != null && CheckForPossibleFileExtension(file.Name))
                            {
                                item.SubItems.Add(file.Name);
                                item.ImageIndex = GetImageIndexForFile(file.Name);
                                string fileName = file.FullFilePath;
                                // The size recorded in the database is used when it is above zero.
                                // Otherwise the device is asked, so a recorded size of 0 leads to
                                // a GetFileSize call for the full path.
                                ulong fileSize = file.Size.HasValue && file.Size.Value > 0 && file.Size.HasValue
                                                     ? Convert.ToUInt64(file.Size.Value) : Frame.IDevice.GetFileSize(fileName);
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("size: {0}", fileSize));
                                item.SubItems.Add(Frame.GetFormatedFileSize(fileSize));
                                string type = Frame.GetFileType(file.Name);
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("type: {0}", type));
                                item.SubItems.Add(type);
                                // The tag holds the media record, not a path, so download and drag
                                // code later resolve the file through GetSourceFile.
                                item.Tag = ringtone;
                                listView.Items.Add(item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }

                // user generated ringtones stored in /var/mobile/Library/Ringtone should be displayed too
                if (iPhoneStartupPath.Length > 1 && Frame.IDevice.IsJailbreak)
                {
                    // Only the second startup path is scanned as plain files here; this method
                    // never reads the first entry. The caller's recursive flag still applies.
                    LoadFilesRecursive(listView, recursive, null, new[] { iPhoneStartupPath[1] });
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills an embedded-control list with database tracks sorted by title: all tracks when
        /// searchCriterias is null, otherwise the matching ones. Each row gets length, artist,
        /// genre, year, rating and size sub-items, an optional group and a star-rating picture
        /// placed over the rating column. The three combo boxes, when given, collect distinct
        /// non-blank titles, albums and artists. The combos are not cleared here, so repeated calls
        /// only add values that are missing.
        /// </summary>
        public virtual void LoadDatabaseTracks(ListViewWithEmbeddedControls listView, MediaSearchCriterias searchCriterias,
                                                string groupBy, ComboBox artistComboBox, ComboBox titleComboBox, ComboBox albumComboBox)
        {
            if (null == listView)
            {
                return;
            }

            // Tags are cleared before the items are removed, so the rows no longer reference the
            // old media records.
            foreach (ListViewItem item in listView.Items)
            {
                item.Tag = null;
            }
            // clear and embedded controls
            listView.ClearEmbeddedControls();

            listView.Items.Clear();
            // Both layout and drawing are suspended while rows and embedded pictures are added.
            // The finally block resumes them in reverse order.
            listView.SuspendLayout();
            listView.BeginUpdate();
            try
            {
                listView.SmallImageList = _smallImages;
                listView.LargeImageList = _largeImages;

                listView.Enabled = Frame.IDevice.IsConnected;
                if (Frame.IDevice.IsConnected)
                {
                    OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    Cursor = Cursors.WaitCursor;
                    // Lets the UI show the wait cursor and the loading status before the database
                    // query, which can be slow.
                    Application.DoEvents();

                    if (!Frame.IDevice.IsMediaDataServiceAccessible)
                    {
                        MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    IMediaData[] medias = searchCriterias == null ? Frame.IDevice.GetAllMediaData() : Frame.IDevice.GetMediaData(searchCriterias);
                    // A null result counts as zero and ends the load. The finally block still
                    // runs.
                    VirtualItemCount = (short)(medias != null ? medias.Length : 0);
                    if (medias == null)
                    {
                        return;
                    }
                    IOrderedEnumerable<IMediaData> sortedEnumerable = from media in medias orderby media.Title select media;
                    foreach (IMediaData media in sortedEnumerable)
                    {
                        ListViewItem item = new ListViewItem(media.Title);

                        if (titleComboBox != null && !media.Title.IsNullOrTrimmedEmpty() && !titleComboBox.Items.Contains(media.Title))
                        {
                            titleComboBox.Items.Add(media.Title);
                        }
                        if (albumComboBox != null && !media.Album.IsNullOrTrimmedEmpty() && !albumComboBox.Items.Contains(media.Album))
                        {
                            albumComboBox.Items.Add(media.Album);
                        }
                        item.Tag = media;
                        item.SubItems.Add(media.TotalTime.ToString("mm:ss"));
                        item.SubItems.Add(media.Artist);
                        if (artistComboBox != null && !media.Artist.IsNullOrTrimmedEmpty() && !artistComboBox.Items.Contains(media.Artist))
                        {
                            artistComboBox.Items.Add(media.Artist);
                        }
                        // The genre cell is empty when GetGenre() returns null; otherwise it shows
                        // the Genre property.
                        item.SubItems.Add(media.GetGenre() != null ? media.Genre : string.Empty);
                        // A year of 0 and a missing year both give an empty cell.
                        item.SubItems.Add(media.Year.GetValueOrDefault() > 0 ? media.Year.ToString() : string.Empty);
                        // Tracks without statistics show rating "0", so the rating cell is never
                        // blank.
                        item.SubItems.Add(media.Statistic != null ? media.Statistic.UserRating.ToString() : "0");

                        if (media.File != null)
                        {
                            item.SubItems.Add(media.File.Size.HasValue ? Frame.GetFormatedFileSize(media.File.Size.Value, true) : string.Empty);
                        }
                        else
                        {
                            item.SubItems.Add(string.Empty);
                        }

                        // Groups are assigned only on Windows XP or later. On older systems items
                        // stay ungrouped.
                        if (Evrefen.Common.Windows.IsXPOrLater)
                        {
                            // A blank or Default grouping groups by media type, and Artist, Album
                            // or Year pick that field. Any other value leaves the item without a
                            // group.
                            if (groupBy.IsNullOrTrimmedEmpty() || string.Equals(groupBy, Strings.Default))
                            {
                                item.Group = GetListViewGroup(listView, media);
                            }
                            else
                            {
                                if (string.Equals(groupBy, Strings.Artist))
                                {
                                    item.Group = GetListViewGroup(listView, media.Artist);
                                }
                                else if (string.Equals(groupBy, Strings.Album))
                                {
                                    item.Group = GetListViewGroup(listView, media.Album);
                                }
                                else if (string.Equals(groupBy, Strings.Year))
                                {
                                    item.Group = GetListViewGroup(listView, media.Year.HasValue ? media.Year.ToString() : string.Empty);
                                }
                            }
                        }

                        // Tracks without a file pass null to the icon manager.
                        item.ImageIndex = GetImageIndexForFile(media.File != null ? media.File.Name : null);

                        // The item has to be in the list before its Index can place the star
                        // picture below.
                        listView.Items.Add(item);

                        // icon for star rating
                        PictureBox starPictureBox = new PictureBox();
                        if (media.Statistic != null)
                        {
                            // Maps the star value to a 16-pixel image. Any value outside One to
                            // Five shows the zero-star image, and so does a missing statistic.
                            switch (media.Statistic.UserStars)
                            {
                                case Star.One:
                                    starPictureBox.Image = Properties.Resources._1Star_16;
                                    break;
                                case Star.Two:
                                    starPictureBox.Image = Properties.Resources._2Stars_16;
                                    break;
                                case Star.Three:
                                    starPictureBox.Image = Properties.Resources._3Stars_16;
                                    break;
                                case Star.Four:
                                    starPictureBox.Image = Properties.Resources._4Stars_16;
                                    break;
                                case Star.Five:
                                    starPictureBox.Image = Properties.Resources._5Stars_16;
                                    break;
                                default:
                                    starPictureBox.Image = Properties.Resources._0Stars_16;
                                    break;
                            }
                        }
                        else
                        {
                            starPictureBox.Image = Properties.Resources._0Stars_16;
                        }
                        // The picture box takes the image's own size before it is attached to
                        // column 5 of the new row, which is the rating column (title 0, length 1,
                        // artist 2, genre 3, year 4).
                        starPictureBox.Height = starPictureBox.Image.Height;
                        starPictureBox.Width = starPictureBox.Image.Width;
                        listView.AddEmbeddedControl(starPictureBox, 5, item.Index);
                    }
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                listView.ResumeLayout();
                Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Paged version of the track list. The device is queried only when the cache is null or
        /// empty, or when reload is true; that pass also sets MaxPages and VirtualItemCount, builds
        /// the pager menu and fills the filter combos. Every call then sorts the cached records by
        /// the Sorter's current column and order, and shows the page at PageIndex through
        /// FillListView. A null list or null criteria returns at once, without cursor changes or
        /// events.
        /// </summary>
        public virtual void LoadMediaTracks(ListViewWithEmbeddedControls listView, MediaSearchCriterias searchCriterias,
                                            string groupName, ComboBox artistComboBox, ComboBox titleComboBox, ComboBox albumComboBox,
                                            TravelButton pager, EventHandler pagerItemClick, bool reload = false)
        {
            if (listView == null || searchCriterias == null)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            listView.BeginUpdate();

            // clear and embedded controls
            listView.ClearEmbeddedControls();

            // init and clear list view
            listView.Items.Clear();

            if (pager != null)
            {
                // Removes the page entries of the previous load.
                pager.DropDownMenu.Items.Clear();
            }

            try
            {

                listView.SmallImageList = _smallImages;
                listView.LargeImageList = _largeImages;

                listView.Enabled = Frame.IDevice.IsConnected;
                if (Frame.IDevice.IsConnected)
                {
                    OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    Application.DoEvents();
                    // Queries the device only when nothing is cached or a reload is requested.
                    // Otherwise the cached records are only re-sorted and re-paged.
                    if (_mediaDatas == null || !_mediaDatas.Any() || reload)
                    {
                        if (!Frame.IDevice.IsMediaDataServiceAccessible)
                        {
                            MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        _mediaDatas = Frame.IDevice.GetMediaData(searchCriterias);
                        // A null query result becomes an empty array, so the Any() checks below
                        // need no null test.
                        _mediaDatas = _mediaDatas ?? new IMediaData[0];
                        double displayCount = _mediaDatas.Count();
                        // The page count is rounded up. For example, 250 records with a page size
                        // of 100 give 2.5, so MaxPages is 3. Without a configured size,
                        // MAX_PAGE_SIZE_FALLBACK (100) is the divisor.
                        MaxPages = (short)Math.Ceiling(displayCount / (Frame.UserSettings.MaxPageSize ?? MAX_PAGE_SIZE_FALLBACK));
                        VirtualItemCount = (short)_mediaDatas.Count();

                        // generate pager items
                        if (pager != null && MaxPages > 1)
                        {
                            // Pager entries exist only when there is more than one page. Each
                            // button's Tag is its zero-based page number as a short, which
                            // CheckCurrentPagerPage compares with PageIndex; the label shows the
                            // number plus one.
                            for (short i = 0; i < MaxPages; i++)
                            {
                                pager.DropDownMenu.Items.Add(new ToolStripButton(Strings.Page.Format(i + 1), null, pagerItemClick) { Tag = i });
                            }
                        }

                        // The combos are filled from all cached records, not only from the visible
                        // page, and only during a query pass.
                        foreach (IMediaData media in _mediaDatas)
                        {
                            if ((titleComboBox != null && !media.Title.IsNullOrTrimmedEmpty() && !titleComboBox.Items.Contains(media.Title)))
                            {
                                titleComboBox.Items.Add(media.Title);
                            }
                            if ((albumComboBox != null && !media.Album.IsNullOrTrimmedEmpty() && !albumComboBox.Items.Contains(media.Album)))
                            {
                                albumComboBox.Items.Add(media.Album);
                            }
                            if ((artistComboBox != null && !media.Artist.IsNullOrTrimmedEmpty() && !artistComboBox.Items.Contains(media.Artist)))
                            {
                                artistComboBox.Items.Add(media.Artist);
                            }
                        }
                    }

                    // With no records the list stays empty. The finally block still ends the
                    // update and raises Loaded.
                    if (!_mediaDatas.Any())
                    {
                        return;
                    }

                    var medias = _mediaDatas;
                    // Any order other than Descending, None included, sorts ascending.
                    // GetMediaDataSortObject supplies the key for the sorter's current column.
                    IEnumerable<IMediaData> sortedMedias = Sorter.Order != SortOrder.Descending ? medias.OrderBy(GetMediaDataSortObject) : medias.OrderByDescending(GetMediaDataSortObject);
                    FillListView(listView, sortedMedias, groupName);
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                Cursor = Cursors.Default;
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the sort key for the column the Sorter currently points at. Each case's
        /// conditional gives one type per column (string title, artist or genre; milliseconds;
        /// year; rating; size), so all keys in one sort share a type and are compared by their
        /// default comparer. Column 0 and any column not listed sort by title.
        /// </summary>
        private object GetMediaDataSortObject(IMediaData media)
        {
            switch (Sorter.SortColumn)
            {
                //Title,Length,Artist,Genre,Year,Rating
                default:
                    return media.Title;
                case 1:
                    // Length sorts by milliseconds, with a missing value treated as 0.
                    return media.TotalTime_Milliseconds.GetValueOrDefault();
                case 2:
                    return media.Artist ?? string.Empty;
                case 3:
                    return media.GetGenre() == null ? string.Empty : media.GetGenre().Name;
                case 4:
                    return media.Year.GetValueOrDefault(0);
                case 5:
                    return media.Statistic == null ? 0 : media.Statistic.UserRating;
                case 6:
                    // A track with no file sorts with size 0.
                    return media.File == null ? 0 : media.File.Size.GetValueOrDefault(0);
            }
        }

        /// <summary>
        /// Adds one page of records that are already sorted: it skips PageIndex pages and takes one
        /// page. For example, PageIndex 2 with a page size of 100 shows records 201 to 300. Rows,
        /// groups and star pictures are built the same way as in LoadDatabaseTracks, and rows
        /// without a usable file are greyed. An exception ends the page early and is logged.
        /// </summary>
        private void FillListView(ListViewWithEmbeddedControls listView, IEnumerable<IMediaData> sortedMedias, string groupName)
        {
            try
            {
                // show only x(Default 100) items per time
                IEnumerable<IMediaData> skippedAndTaken = sortedMedias.Skip((Frame.UserSettings.MaxPageSize ?? 100) * PageIndex).Take(Frame.UserSettings.MaxPageSize ?? 100);
                foreach (IMediaData track in skippedAndTaken)
                {
                    ListViewItem item = new ListViewItem(track.Title) { Tag = track };
                    item.SubItems.Add(track.TotalTime.ToString("mm:ss"));
                    item.SubItems.Add(track.Artist);
                    item.SubItems.Add(track.GetGenre() != null ? track.GetGenre().Name : string.Empty);
                    item.SubItems.Add(track.Year.GetValueOrDefault() > 0 ? track.Year.ToString() : string.Empty);
                    item.SubItems.Add(track.Statistic != null ? track.Statistic.UserRating.ToString() : "0");

                    if (track.File != null)
                    {
                        item.SubItems.Add(track.File.Size.HasValue ? Frame.GetFormatedFileSize(track.File.Size.Value, true) : string.Empty);
                    }
                    else
                    {
                        item.SubItems.Add(string.Empty);
                    }

                    // A row is greyed when the track has no file, a size below 1, or no non-zero
                    // file ID, and in addition the user disabled the track or this control lists
                    // video or music. For example, a row in a music list whose file ID is 0 is
                    // greyed even when its size is known.
                    if ((track.File == null || track.File.Size < 1 || !track.File.ID.HasValue || track.File.ID.Value == 0) &&
                        (track.IsUserDisabled || Array.Exists(ListTypes, listType => listType == ListType.Video || listType == ListType.Music)))
                    {
                        item.ForeColor = Color.DarkGray;
                        // Logs the file, its size and its ID, writing "no file object" when the
                        // file is missing and -1 when the size or ID has no value.
                        Trace.WriteLine(null, TraceLevel.Warning, "Media file is: '{0}' / file size is: '{1}' / file id: '{2}'"
                                                        .FormatPlaceHolders(track.File,track.File==null?"no file object":(track.File.Size ?? -1).ToString(CultureInfo.InvariantCulture),
                                                        track.File==null?"no file object":(track.File.ID ?? -1).ToString(CultureInfo.InvariantCulture)));
                    }

                    if (Evrefen.Common.Windows.IsXPOrLater)
                    {
                        if (groupName.IsNullOrTrimmedEmpty() || string.Equals(groupName, Strings.Default))
                        {
                            item.Group = GetListViewGroup(listView, track);
                        }
                        else
                        {
                            if (string.Equals(groupName, Strings.Artist))
                            {
                                item.Group = GetListViewGroup(listView, track.Artist);
                            }
                            else if (string.Equals(groupName, Strings.Album))
                            {
                                item.Group = GetListViewGroup(listView, track.Album);
                            }
                            else if (string.Equals(groupName, Strings.Year))
                            {
                                item.Group = GetListViewGroup(listView, track.Year.HasValue ? track.Year.ToString() : string.Empty);
                            }
                        }
                    }

                    item.ImageIndex = GetImageIndexForFile(track.File != null ? track.File.Name : null);

                    listView.Items.Add(item);

                    // icon for star rating
                    PictureBox starPictureBox = new PictureBox();
                    if (track.Statistic != null)
                    {
                        switch (track.Statistic.UserStars)
                        {
                            case Star.One:
                                starPictureBox.Image = Properties.Resources._1Star_16;
                                break;
                            case Star.Two:
                                starPictureBox.Image = Properties.Resources._2Stars_16;
                                break;
                            case Star.Three:
                                starPictureBox.Image = Properties.Resources._3Stars_16;
                                break;
                            case Star.Four:
                                starPictureBox.Image = Properties.Resources._4Stars_16;
                                break;
                            case Star.Five:
                                starPictureBox.Image = Properties.Resources._5Stars_16;
                                break;
                            default:
                                starPictureBox.Image = Properties.Resources._0Stars_16;
                                break;
                        }
                    }
                    else
                    {
                        starPictureBox.Image = Properties.Resources._0Stars_16;
                    }
                    starPictureBox.Height = starPictureBox.Image.Height;
                    starPictureBox.Width = starPictureBox.Image.Width;
                    listView.AddEmbeddedControl(starPictureBox, 5, item.Index);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Checks the pager entry for the current PageIndex and disables it, so the page already
        /// shown can't be picked again. Every other short-tagged entry is unchecked and enabled,
        /// and entries whose Tag isn't a short are left as they are.
        /// </summary>
        public void CheckCurrentPagerPage(TravelButton pager)
        {
            if (pager != null)
            {
                foreach (ToolStripButton button in pager.DropDownMenu.Items)
                {
                    if (button != null && button.Tag is short)
                    {
                        // indicate the current page item
                        button.Checked = PageIndex == (short)button.Tag;
                        button.Enabled = !button.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Walks device directories depth first. Each subDir is joined to startupPath, the files of
        /// that path are added to the list, and with recursive set the device's subdirectories of
        /// that path are processed the same way. For example, startupPath "/var/mobile" and subDir
        /// "Media" give "/var/mobile/Media"; with a blank startupPath, subDir is used alone.
        /// </summary>
        private void LoadFilesRecursive(ListView listView, bool recursive, string startupPath, IEnumerable<string> subDirs)
        {
            foreach (string subDir in subDirs)
            {
                // Pumps pending UI messages on each directory. Other UI code can run here,
                // including disposal of the list, which LoadFiles checks for before EndUpdate.
                Application.DoEvents();
                string deviceDirPath = string.Format("{0}{1}{2}", startupPath, startupPath.IsNullOrTrimmedEmpty() ? null : "/", subDir);

                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Loading: {0}", deviceDirPath));
                FillListView(listView, deviceDirPath);

                if (recursive)
                {
                    LoadFilesRecursive(listView, true, deviceDirPath, Frame.IDevice.GetDirectories(deviceDirPath));
                }
            }
        }

        /// <summary>
        /// Adds the files of one device directory whose extensions pass
        /// CheckForPossibleFileExtension. In ringtone lists an item shows the name without
        /// extension and joins the system or user ringtone group depending on the directory; in
        /// other lists it shows the full name and is grouped by file type. Each item's Tag is the
        /// full device path, which download, delete and drag code read back.
        /// </summary>
        private void FillListView(ListView listView, string startupPath)
        {
            if (null == listView)
            {
                return;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView ->");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ListView: {0}", listView.Name));

            // Turns display prefixes and backslashes into a device path; for example
            // "[root]\Media" becomes "/Media".
            string currentItem = GetIPhonePath(startupPath);
            listView.SmallImageList = _smallImages;
            listView.LargeImageList = _largeImages;
            try
            {
                string[] fileList = Frame.IDevice.GetFiles(currentItem);
                // Counts every file name returned for this directory, including names the
                // extension filter rejects below. Each call overwrites the count of the previous
                // directory.
                VirtualItemCount = (short)(fileList != null ? fileList.Length : 0);
                if (fileList == null)
                {
                    return;
                }
                foreach (string file in fileList)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file name: {0}", file));
                    Application.DoEvents();
                    if (CheckForPossibleFileExtension(file))
                    {
                        ListViewItem item;
                        if (Array.Exists(ListTypes, ltype => ltype == ListType.Ringtone))
                        {
                            // ~/Library/Ringtone                                     Web access may be restricted for content in this Directory
                            // /var/mobile/Library/Ringtones/                         Function for iOS version bis 4.x
                            // /Library/Ringtones                                     Function for iOS version from 5.x

                            bool isSystemRingtone = string.Equals(currentItem, "/Library/Ringtones", StringComparison.InvariantCultureIgnoreCase);
                            // Only the exact path "/Library/Ringtones", compared ignoring case,
                            // counts as system ringtones. Every other ringtone directory is listed
                            // under user ringtones.
                            string groupName = isSystemRingtone ? Strings.SystemRingtone : Strings.UserRingtone;
                            item = new ListViewItem(Path.GetFileNameWithoutExtension(file)) { Group = GetListViewGroup(listView, groupName) };
                            item.SubItems.Add(file);
                        }
                        else
                        {
                            item = new ListViewItem(file);
                            item.Group = GetListViewGroup(listView, item);
                        }

                        // view images
                        item.ImageIndex = GetImageIndexForFile(file);

                        // For example, directory "/Media" and file "a.m4r" give "/Media/a.m4r",
                        // which is used for the size query and stored as the tag.
                        string itemPath = string.Format("{0}/{1}", currentItem, file);
                        ulong fileSize = Frame.IDevice.GetFileSize(itemPath);
                        Trace.WriteLine(null, TraceLevel.Verbose, string.Format("size: {0}", fileSize));
                        item.SubItems.Add(Frame.GetFormatedFileSize(fileSize));
                        string type = Frame.GetFileType(file);
                        Trace.WriteLine(null, TraceLevel.Verbose, string.Format("type: {0}", type));
                        item.SubItems.Add(type);
                        item.Tag = itemPath;
                        listView.Items.Add(item);
                    }
                }
            }
            catch (IOException ioe)
            {
                // I/O errors while listing a directory are traced only at verbose level, so an
                // unreadable directory adds nothing and leaves no error entry.
                Trace.WriteLine(null, TraceLevel.Verbose, ioe);
            }
            catch (Exception ex2)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex2);
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView <-");
        }

        /// <summary>
        /// Starts a copy drag of the selected items using files in a fresh temp folder named
        /// "$IPE_TEMP". Only the target paths are handed to the drag; the helper's callback
        /// downloads each file from the device when the drop asks for it. DoDragDrop returns when
        /// the drag ends, and the temp folder is then deleted again. Loading and Loaded bracket the
        /// whole operation.
        /// </summary>
        protected void ItemDrag(ListView filesListView)
        {
            try
            {
                OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                string temporaryPath = Path.Combine(Path.GetTempPath(), "$IPE_TEMP");
                try
                {
                    // Deleting and recreating the folder keeps files from an earlier drag out of
                    // this one. A locked folder only logs a warning.
                    if (Directory.Exists(temporaryPath))
                    {
                        Directory.Delete(temporaryPath, true);
                    }
                    Directory.CreateDirectory(temporaryPath);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
                try
                {
                    StringCollection temporaryPathCollection = new StringCollection();
                    // Maps each device source path to its friendly file name. The drop callback
                    // below looks a source up by the requested file name.
                    IDictionary<string, string> sourceFiles = new Dictionary<string, string>(filesListView.SelectedItems.Count);
                    foreach (ListViewItem item in filesListView.SelectedItems)
                    {
                        try
                        {
                            string userFriendlyTargetFileName;
                            // For media records the friendly name comes from CreateFileName; for
                            // path tags it is the device file name. Items without a source are
                            // skipped.
                            string sourceFile = GetSourceFile(item, out userFriendlyTargetFileName);
                            if (sourceFile.IsNullOrTrimmedEmpty())
                            {
                                continue;
                            }
                            temporaryPathCollection.Add(Path.Combine(temporaryPath, userFriendlyTargetFileName));
                            sourceFiles.Add(sourceFile, userFriendlyTargetFileName);
                        }
                        catch (Exception inner)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, inner);
                        }
                    }
                    var dataObject = new FileDragDropHelper(temporaryFile =>
                        {
                            if (temporaryFile.IsNullOrTrimmedEmpty())
                            {
                                return;
                            }
                            string targetFileName = Path.GetFileName(temporaryFile);
                            if (targetFileName.IsNullOrTrimmedEmpty())
                            {
                                return;
                            }

                            // Picks the first source whose friendly name ends with the requested
                            // file name, then downloads it straight to the path the drop asked
                            // for.
                            KeyValuePair<string, string> sourceFile = sourceFiles.FirstOrDefault(file => file.Value.EndsWith(targetFileName));
                            Frame.IDevice.Download(sourceFile.Key, temporaryFile, null);
                        });
                    dataObject.SetFileDropList(temporaryPathCollection);
                    // Offers copy only. The call returns once the drag ends, so the cleanup below
                    // runs after any downloads the drop triggered.
                    DoDragDrop(dataObject, DragDropEffects.Copy);
                }
                catch (Exception ex2)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex2);
                }
                try
                {
                    if (Directory.Exists(temporaryPath))
                    {
                        Directory.Delete(temporaryPath, true);
                    }
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex);
                }
            }
            finally { OnLoaded(EventArgs.Empty); }
        }

        /// <summary>
        /// Converts a tree node's FullPath into a device path. A null node, or a node whose
        /// FullPath throws InvalidOperationException (for example one not attached to a tree),
        /// yields "/".
        /// </summary>
        public string GetIPhonePath(TreeNode node)
        {
            try
            {
                if (node != null)
                {
                    return GetIPhonePath(node.FullPath);
                }
            }
            catch (InvalidOperationException ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            return "/";
        }

        /// <summary>
        /// Converts a display path into a device path. A leading "[root]" becomes "/", a leading
        /// "[Storage]" becomes the device's download path, backslashes become slashes, and doubled
        /// slashes are collapsed once. For example, "[root]\var\mobile" becomes "/\var\mobile",
        /// then "//var/mobile", then "/var/mobile". Null or blank input returns null, and input
        /// that ends up blank returns "/".
        /// </summary>
        protected string GetIPhonePath(string filePath)
        {
            if (filePath.IsNullOrTrimmedEmpty())
            {
                return null;
            }
            if (filePath.StartsWith(DEVICE_ROOTPATH_NAME))
            {
                // Replace acts on every occurrence of the name, not only on the prefix that
                // StartsWith checked.
                filePath = filePath.Replace(DEVICE_ROOTPATH_NAME, "/");
            }
            else if (filePath.StartsWith(DEVICE_DOWNLOAD_ROOTPATH_NAME))
            {
                filePath = filePath.Replace(DEVICE_DOWNLOAD_ROOTPATH_NAME, DeviceDirectories.GetDownloadPath(Frame.IDevice));
            }
            if (filePath.IndexOf("\\") > -1)
            {
                filePath = filePath.Replace("\\", "/");
            }
            // A single Replace pass: "//" becomes "/", while "///" becomes "//".
            if (filePath.IndexOf("//") > -1)
            {
                filePath = filePath.Replace("//", "/");
            }
            if (!filePath.IsNullOrTrimmedEmpty())
            {
                return filePath;
            }
            return "/";
        }

        /// <summary>
        /// Asks IconManager, which works on the shared image lists, for the icon index of this file
        /// name. Tracks without a file pass null.
        /// </summary>
        protected int GetImageIndexForFile(string filename)
        {
            return IconManager.AddFileIcon(filename);
        }

        /// <summary>
        /// Maps the track's media type to its localized group header, using Strings.Other for any
        /// type not listed, then returns the matching group. A null list or track gives null, so
        /// the item stays ungrouped.
        /// </summary>
        protected ListViewGroup GetListViewGroup(ListView listView, IMediaData track)
        {
            if (listView == null || track == null)
            {
                return null;
            }

            string groupName;
            switch (track.MediaType)
            {
                case MediaType.AudioBook:
                    groupName = Strings.AudioBook;
                    break;
                case MediaType.Movie:
                    groupName = Strings.Movie;
                    break;
                case MediaType.MusicVideo:
                    groupName = Strings.MusicVideo;
                    break;
                case MediaType.PodCast:
                    groupName = Strings.PodCast;
                    break;
                case MediaType.Rental:
                    groupName = Strings.Rental;
                    break;
                case MediaType.Ringtone:
                    groupName = Strings.Ringtone;
                    break;
                case MediaType.Song:
                    groupName = Strings.Song;
                    break;
                case MediaType.TVShow:
                    groupName = Strings.TVShow;
                    break;
                case MediaType.VoiceMemo:
                    groupName = Strings.VoiceMemo;
                    break;
                default:
                    groupName = Strings.Other;
                    break;
            }
            return GetListViewGroup(listView, groupName);
        }

        /// <summary>
        /// Groups a plain file item under the file type Frame reports for its text, so all items of
        /// one type share one header.
        /// </summary>
        protected ListViewGroup GetListViewGroup(ListView listView, ListViewItem item)
        {
            if (listView == null || item == null)
            {
                return null;
            }
            return GetListViewGroup(listView, Frame.GetFileType(item.Text));
        }

        /// <summary>
        /// Returns the group whose header equals groupName exactly (ordinal and case-sensitive), or
        /// creates and adds one, so each header appears once per list. A null name returns null and
        /// leaves the item ungrouped; an empty name gets a group with an empty header.
        /// </summary>
        protected ListViewGroup GetListViewGroup(ListView listView, string groupName)
        {
            if (listView == null || null == groupName)
            {
                return null;
            }

            foreach (ListViewGroup group in listView.Groups)
            {
                if (group.Header.Equals(groupName))
                {
                    return group;
                }
            }
            ListViewGroup item = new ListViewGroup(groupName);
            listView.Groups.Add(item);
            return item;
        }

        /// <summary>
        /// Sorts by the clicked column. Clicking the current column again switches between
        /// ascending and descending, and clicking any other column starts ascending; clicking
        /// column 2 twice sorts it ascending, then descending. GetMediaDataSortObject reads the
        /// same sorter, so paged media lists use this column and order on their next load.
        /// </summary>
        protected void ListView_ColumnClick(ListView listView, ColumnClickEventArgs e)
        {
            // Set the ListViewItemSorter property to a new ListViewItemComparer
            // object. Setting this property immediately sorts the
            // ListView using the ListViewItemComparer object.
            listView.ListViewItemSorter = Sorter;

            // The order is decided before SortColumn changes, because the comparison needs the
            // previous column.
            Sorter.Order = (e.Column == Sorter.SortColumn) ? (Sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending) : SortOrder.Ascending;

            Sorter.SortColumn = e.Column;
            listView.Sort();
        }

        /// <summary>
        /// Deletes the device files behind the selected items' tags and returns true when at least
        /// one delete succeeded. With several items selected, one question covers them all: Yes
        /// deletes without further questions, No falls back to a confirmation per item whose
        /// default button is No. Each failure is logged with a localized error and the remaining
        /// items are still processed.
        /// </summary>
        protected bool DeleteFile(ListView filesListView)
        {
            bool deleted = false;
            if (filesListView == null || filesListView.SelectedItems.Count == 0)
            {
                return false;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "DeleteFile ->");
                bool askDelete = true;
                if (filesListView.SelectedItems.Count > 1)
                {
                    // askDelete ends up true only when the user declines the bulk question. A
                    // single selection always asks per item.
                    askDelete = MessageBox.Show(this, Strings.SureToDeleteAllSelected, Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                }
                foreach (ListViewItem item in filesListView.SelectedItems)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file name: {0}", item.Tag));
                    if (item.Tag != null)
                    {
                        string filename = item.Tag.ToString();
                        if (askDelete && MessageBox.Show(this, string.Format(Strings.SureToDelete, item.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "User has pressed cancel button");
                        }
                        else
                        {
                            try
                            {
                                Frame.IDevice.DeleteFile(filename);
                                Trace.WriteLine(null, TraceLevel.Verbose, "file deleted");
                                deleted = true;
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursDeleteError);
                            }
                        }
                    }
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "DeleteFile <-");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            return deleted;
        }

        /// <summary>
        /// Decides whether a file name fits this control's ListTypes. Null names, and lists that
        /// contain All or Ignore, accept everything. Otherwise the lower-cased extension must
        /// belong to a category the control lists: "song.MP3" passes only with Music, and "a.m4r"
        /// only with Ringtone. Unknown extensions and names without an extension are rejected.
        /// </summary>
        protected bool CheckForPossibleFileExtension(string file)
        {
            if (file == null)
            {
                return true;
            }
            if (Array.Exists(ListTypes, ltype => ltype == ListType.All || ltype == ListType.Ignore))
            {
                return true;
            }

            switch ((Path.GetExtension(file) ?? string.Empty).ToLower())
            {
                case ".png":
                case ".gif":
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                case ".psd":
                case ".pdd":
                case ".eps":
                case ".jpe":
                case ".pcx":
                case ".tif":
                case ".tiff":
                    {
                        if (Array.Exists(ListTypes, ltype => ltype == ListType.Picture))
                        {
                            return true;
                        }
                        break;
                    }
                case ".mov":
                case ".avi":
                case ".mpeg":
                case ".mpg":
                    {
                        if (Array.Exists(ListTypes, ltype => ltype == ListType.Video))
                        {
                            return true;
                        }
                        break;
                    }
                case ".m4r":
                    {
                        if (Array.Exists(ListTypes, ltype => ltype == ListType.Ringtone))
                        {
                            return true;
                        }
                        break;
                    }
                case ".aiff":
                case ".amr":
                case ".aif":
                case ".caf":
                case ".m4a":
                case ".m4p":
                case ".mp3":
                case ".aac":
                    {
                        if (Array.Exists(ListTypes, ltype => ltype == ListType.Music))
                        {
                            return true;
                        }
                        break;
                    }
                case ".emlx":
                case ".eml":
                    {
                        if (Array.Exists(ListTypes, ltype => ltype == ListType.Email))
                        {
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Only names ending in .m4r, .m4a, .mp3 or .aiff, in any case, qualify; for example
        /// "a.MP3" is accepted. Blank names return false.
        /// </summary>
        protected bool CanCreateRingtone(string file)
        {
            if (file.IsNullOrTrimmedEmpty())
            {
                return false;
            }
            switch ((Path.GetExtension(file) ?? string.Empty).ToLower())
            {
                case ".m4r":
                case ".m4a":
                case ".mp3":
                case ".aiff":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps the file's upper-cased extension to a GDI+ image format. A null file, or an
        /// extension not listed such as ".pdf", returns defaultValue.
        /// </summary>
        protected ImageFormat GetImageFormat(FileInfo fileInfo, ImageFormat defaultValue)
        {
            if (fileInfo == null)
            {
                return defaultValue;
            }

            switch (fileInfo.Extension.ToUpper())
            {
                case ".JPG":
                case ".JEPG":
                    return ImageFormat.Jpeg;
                case ".PNG":
                    return ImageFormat.Png;
                case ".BMP":
                    return ImageFormat.Bmp;
                case ".EMF":
                    return ImageFormat.Emf;
                case ".EXIF":
                    return ImageFormat.Exif;
                case ".GIF":
                    return ImageFormat.Gif;
                case ".ICO":
                    return ImageFormat.Icon;
                case ".TIF":
                case ".TIFF":
                    return ImageFormat.Tiff;
                case ".WMF":
                    return ImageFormat.Wmf;
                default:
                    return defaultValue;
            }
        }

        protected void FilesListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Moves the last recorded pointer position 10 pixels right before the tooltip is
            // shown. The offset adds up over repeated hovers until the next MouseMove resets the
            // position.
            _mousePosition.X += 10;
            var media = e.Item.Tag as IMediaData;

            // Only items tagged with media data get a tooltip.
            if (media == null)
            {
                return;
            }

            // The title names the track, or the album when the title is blank.
            ListViewItemToolTip.ToolTipTitle = media.Title.IsNullOrTrimmedEmpty()
                ? string.Format(Strings.InformationTo, media.Album) : string.Format(Strings.InformationTo, media.Title);

            StringBuilder content = new StringBuilder();
            content.AppendFormat("{0}:\t\t{1}", Strings.TrackNumber, media.TrackNumber);
            content.AppendLine();
            content.AppendFormat("{0}:\t\t\t{1}", Strings.Album, media.Album);
            content.AppendLine();
            content.AppendFormat("{0}:\t\t{1}", Strings.AlbumArtist, media.AlbumArtist);
            content.AppendLine();
            content.AppendFormat("{0}:\t\t{1}", Strings.Composer, media.ComposerName);
            content.AppendLine();

            // Shown for 5000 ms at the stored position, relative to the item's own list.
            ListViewItemToolTip.Show(
                content.ToString(),
                e.Item.ListView,
                _mousePosition, 5000);
        }

        /// <summary>
        /// The hover handler reads this position, so both handlers need to be attached to the same
        /// list for the tooltip to follow the pointer.
        /// </summary>
        protected void FilesListView_MouseMove(object sender, MouseEventArgs e)
        {
            _mousePosition = e.Location;
        }

        /// <summary>
        /// Builds a readable file name from track number, title, artist and album joined by " - ",
        /// then adds the file's extension. Artist and album are skipped when the name already
        /// contains them (ignoring case), and characters invalid in file names become '_'. For
        /// example, track 3, title "Intro", artist "Band" and album "Live" give "03 - Intro - Band
        /// - Live" plus the extension.
        /// </summary>
        public static string CreateFileName(IMediaData track)
        {
            if (track == null)
            {
                return null;
            }

            string filename = null;
            // Numbers 1 to 9 get a leading zero, so 3 becomes "03" and 12 stays "12". Zero or
            // negative numbers add nothing.
            if (track.TrackNumber > 0 && track.TrackNumber < 10)
            {
                filename = string.Format("0{0}", track.TrackNumber);
            }
            else if (track.TrackNumber > 0 && track.TrackNumber >= 10)
            {
                filename = track.TrackNumber.ToString();
            }

            if (filename.IsNullOrTrimmedEmpty() && !track.Title.IsNullOrTrimmedEmpty())
            {
                filename = track.Title;
            }
            else if (!filename.IsNullOrTrimmedEmpty() && !track.Title.IsNullOrTrimmedEmpty())
            {
                filename = string.Format("{0} - {1}", filename, track.Title);
            }

            if (filename.IsNullOrTrimmedEmpty() && !track.Artist.IsNullOrTrimmedEmpty())
            {
                filename = track.Artist;
            }
            else if (!filename.IsNullOrTrimmedEmpty() && !track.Artist.IsNullOrTrimmedEmpty() && filename.IndexOf(track.Artist, StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                filename = string.Format("{0} - {1}", filename, track.Artist);
            }

            // The album is the last part. If nothing was found and the track has no file, the
            // concatenation below turns the null name into an empty string, so the method returns
            // "" rather than null.
            if (filename.IsNullOrTrimmedEmpty() && !track.Album.IsNullOrTrimmedEmpty())
            {
                filename = track.Album;
            }
            else if (!filename.IsNullOrTrimmedEmpty() && !track.Album.IsNullOrTrimmedEmpty() && filename.IndexOf(track.Album, StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                filename = string.Format("{0} - {1}", filename, track.Album);
            }

            // The file extension is appended when the track has a file, even when no other part
            // was found.
            filename += track.File != null ? track.File.Extension : null;

            // replace invalid file name charactors
            return Path.GetInvalidFileNameChars().Aggregate(filename, (current, invalidChar) => current.Replace(invalidChar, '_'));
        }

        /// <summary>
        /// Returns the cached address-book persons, loading them with GetPersons(true) on first
        /// use. A null frame throws.
        /// </summary>
        protected static IPerson[] GetPersons(Frame frame)
        {
            if (null == frame)
            {
                throw new ArgumentNullException("frame");
            }
            // Only a successful load is cached. While the service is unreachable, every call shows
            // the error message again and returns an empty array.
            if (_persons == null)
            {
                if (!frame.IDevice.IsAddessbookServiceAccessible)
                {
                    MessageBox.Show(frame.Form, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _persons = frame.IDevice.GetPersons(true);
                }
            }
            return _persons ?? new IPerson[0];
        }

        /// <summary>
        /// True when the person selected by name in the combo has a contact address equal to the
        /// mail's sender, ignoring case.
        /// </summary>
        protected bool IsKnownContact(IMailMessage message, ComboBox comboBox)
        {
            if (message == null || comboBox == null)
            {
                return false;
            }
            IPerson person = GetPersonFromComboBox(comboBox);
            return IsKnownContact(person, message.FromAddress);
        }

        /// <summary>
        /// Same test as above, for a person given directly.
        /// </summary>
        protected bool IsKnownContact(IMailMessage message, IPerson person)
        {
            if (message == null || person == null)
            {
                return false;
            }
            return IsKnownContact(person, message.FromAddress);
        }

        /// <summary>
        /// Same test for an SMS message, using its address.
        /// </summary>
        protected bool IsKnownContact(ISMSMessage message, ComboBox comboBox)
        {
            if (message == null || comboBox == null)
            {
                return false;
            }
            IPerson person = GetPersonFromComboBox(comboBox);
            return IsKnownContact(person, message.Address);
        }

        /// <summary>
        /// Compares the address with each of the person's contact addresses, ignoring case. A
        /// person without contacts, or a blank address, gives false.
        /// </summary>
        protected bool IsKnownContact(IPerson person, string address)
        {
            if (person == null || address.IsNullOrTrimmedEmpty())
            {
                return false;
            }
            return person.Contacts != null &&
                Array.Exists(person.Contacts, contact => string.Equals(contact.Address, address, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Finds the first cached person whose display name equals the combo text exactly.
        /// FillContactCombo fills the combo with these same names; its empty first entry matches
        /// nobody, because display names are never blank.
        /// </summary>
        protected IPerson GetPersonFromComboBox(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return null;
            }
            var persons = GetPersons(Frame);
            return persons == null ? null : Array.Find(persons, person => string.Equals(comboBox.Text, CreatePersonDisplayName(person)));
        }

        /// <summary>
        /// Rebuilds the combo with an empty first entry, then each distinct non-blank display name
        /// in the order of the cached persons.
        /// </summary>
        protected void FillContactCombo(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }
            var persons = GetPersons(Frame);
            if (persons != null)
            {
                comboBox.Items.Clear();
                comboBox.Items.Add(string.Empty);
                Array.ForEach(persons, person =>
                                           {
                                               string name = CreatePersonDisplayName(person);
                                               if (!name.IsNullOrTrimmedEmpty() && !comboBox.Items.Contains(name))
                                               {
                                                   comboBox.Items.Add(name);
                                               }
                                           });
            }
        }

        /// <summary>
        /// Uses last name, a space and first name when both are set; otherwise the last name alone,
        /// or else the organization. A first name without a last name falls through to the
        /// organization, or to null.
        /// </summary>
        protected static string CreatePersonDisplayName(IPerson person)
        {
            if (person == null)
            {
                return null;
            }
            if (!person.FirstName.IsNullOrTrimmedEmpty() && !person.LastName.IsNullOrTrimmedEmpty())
            {
                return string.Format("{0} {1}", person.LastName, person.FirstName);
            }
            if (!person.LastName.IsNullOrTrimmedEmpty())
            {
                return person.LastName;
            }
            if (!person.Organization.IsNullOrTrimmedEmpty())
            {
                return person.Organization;
            }
            return null;
        }

        protected void ShowIfNotJailbreakedMessage()
        {
            MessageBox.Show(this, Strings.NotJailbreakedOrBlackrainBreak, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Looks up a file type description in the registry. The extension (given with or without
        /// its dot) is read under ClassesRoot, and the value found there is read again as a key
        /// name. No value for the extension gives null, and no value for the second key gives an
        /// empty string.
        /// </summary>
        protected string GetFileTypeName(string fileExtension)
        {
            if (fileExtension.IsNullOrTrimmedEmpty())
            {
                return fileExtension;
            }
            if (!fileExtension.StartsWith("."))
            {
                fileExtension = string.Format(".{0}", fileExtension);
            }
            object obj = Frame.RegistryFunction.GetRegistryValue(Registry.ClassesRoot, fileExtension, null);
            if (obj == null)
            {
                return null;
            }
            obj = Frame.RegistryFunction.GetRegistryValue(Registry.ClassesRoot, obj.ToString(), null);
            if (obj != null)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes the device folder behind a tree node after confirmation. The storage root node
        /// is refused by its text. For a folder with subdirectories the user is first asked about a
        /// recursive delete; after that, or for a plain folder, a normal confirmation follows.
        /// After a delete the parent node is selected; the node itself is not removed here.
        /// </summary>
        protected void DeleteFolder(TreeNode selectedNode, bool recursive)
        {
            if (selectedNode == null)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                if (selectedNode.Text.Equals(DEVICE_DOWNLOAD_ROOTPATH_NAME))
                {
                    MessageBox.Show(this, Strings.CannotDeleteSystemFolder, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string path = GetIPhonePath(selectedNode);
                string[] directories = Frame.IDevice.GetDirectories(path);
                bool containsDirectories = directories != null && directories.Length > 0;
                // A Yes to the recursive question switches recursion on and skips the second
                // question.
                if (containsDirectories && MessageBox.Show(this, Strings.DeleteRecursive.FormatPlaceHolders(selectedNode.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    recursive = true;
                }
                else if (MessageBox.Show(this, Strings.DeleteFolderQuestion.FormatPlaceHolders(selectedNode.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                // A folder with subdirectories is deleted only recursively. Declining the
                // recursive question but confirming the plain one ends here, unless the caller
                // already passed recursive.
                if (containsDirectories && !recursive)
                {
                    return;
                }
                Frame.IDevice.SetCurrentDirectory(path);
                Frame.IDevice.DeleteDirectory(path, recursive);
                if (selectedNode.Parent != null && selectedNode.TreeView != null)
                {
                    selectedNode.TreeView.SelectedNode = selectedNode.Parent;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks for a new name, with the current name pre-filled, and renames the device folder in
        /// place. A cancelled or empty answer changes nothing. The node text changes only after
        /// Rename returns without throwing.
        /// </summary>
        protected void RenameFolder(TreeNode selectedNode)
        {
            if (selectedNode == null)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                string name = FolderNameForm.ShowDialog(this, selectedNode.Text);
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                string oldPath = GetIPhonePath(selectedNode);
                // The new path keeps the parent path and replaces only the last segment. For
                // example renaming "a" in "/var/a" to "newname" gives "/var/newname".
                string newPath = oldPath.Substring(0, oldPath.LastIndexOf('/') + 1) + name;
                Frame.IDevice.SetCurrentDirectory(oldPath);
                Frame.IDevice.Rename(oldPath, newPath);
                selectedNode.Text = name;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Creates a subfolder named by the user under the node's device path; for example, node
        /// path "/var" and name "x" give "/var/x". The tree is not updated here.
        /// </summary>
        protected void CreateNewFolder(TreeNode selectedNode)
        {
            if (selectedNode == null)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                string name = FolderNameForm.ShowDialog(this, null);
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                string basePath = GetIPhonePath(selectedNode);
                string newPath = string.Format("{0}/{1}", basePath, name);
                Frame.IDevice.SetCurrentDirectory(basePath);
                Frame.IDevice.CreateDirectory(newPath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Moves the source node's device folder into the destination node's folder, bracketed by
        /// Loading and Loaded. Returns the device's result, or false when the call throws. During
        /// the move, IDevice_Moving forwards the device's progress as Moving events.
        /// </summary>
        protected bool MoveDirectory(TreeNode sourceNode, TreeNode destinationNode)
        {
            bool result = false;
            if (sourceNode == null || destinationNode == null)
            {
                return false;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveDirectory ->");
                OnLoading(new EventArgs<string>(Strings.MovingStart));
                result = Frame.IDevice.MoveDirectory(GetIPhonePath(sourceNode), GetIPhonePath(destinationNode));
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveDirectory <-");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
                Cursor = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Moves one device file into the destination node's folder, with the same events, cursor
        /// handling and false-on-error result as MoveDirectory.
        /// </summary>
        protected bool MoveFile(string iPhoneFilePath, TreeNode destinationNode)
        {
            bool result = false;
            if (iPhoneFilePath == null || destinationNode == null)
            {
                return false;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile ->");
                OnLoading(new EventArgs<string>(Strings.MovingStart));
                result = Frame.IDevice.MoveFile(iPhoneFilePath, GetIPhonePath(destinationNode));
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile <-");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
                Cursor = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// Empty override points for the device events subscribed in the constructor.
        /// </summary>
        protected virtual void IDevice_CreatedFile(object sender, EventArgs e) { }

        protected virtual void IDevice_CreatedDirectory(object sender, EventArgs e) { }

        protected virtual void IDevice_DeletedDirectory(object sender, EventArgs e) { }

        protected virtual void IDevice_RenamedFileOrDirectory(object sender, RenamedEventArgs e) { }

        protected virtual void IDevice_Moved(object sender, EventArgs e) { }

        /// <summary>
        /// Forwards each Moving notification from the device as this control's Moving event, with
        /// the item name put into the localized moving message.
        /// </summary>
        protected virtual void IDevice_Moving(object sender, EventArgs<string> e)
        {
            OnMoving(new EventArgs<string>(Strings.MovingCurrentFile.FormatPlaceHolders(e.Value)));
        }

        /// <summary>
        /// Downloads the selected items into the configured temp path and, once they are
        /// downloaded, opens an Outlook mail with them attached. The instance created here only
        /// proves that Outlook can be started; DownloadForSendAttatchedEmailFinished creates its
        /// own. With no selection, or no Outlook, the user gets a message and nothing is
        /// downloaded.
        /// </summary>
        protected void SendListItemsPerEmail(ListView Listview)
        {
            if (Listview.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Outlook.Application outlookApp;
            if (TryCreateOutlookApp(out outlookApp))
            {
                IList<string> source = new List<string>();
                foreach (ListViewItem item in Listview.SelectedItems)
                {
                    string sourceFile = GetSourceFile(item);
                    if (!sourceFile.IsNullOrTrimmedEmpty())
                    {
                        source.Add(sourceFile);
                    }
                }
                // The container's finish callback is the mail builder, which TransferFinished
                // calls after DownloadFilesAsyncInternal ends.
                TransferContainer container = new TransferContainer(Frame.IDevice, source, Frame.UserSettings.CustomTempPath, DownloadForSendAttatchedEmailFinished);
                DownloadFilesAsync(container);
                return;
            }
            MessageBox.Show(this, Strings.CannotCreateOutlookInstance, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Tries to start Outlook through COM. Any failure is logged at info level and gives false
        /// with a null out value.
        /// </summary>
        protected static bool TryCreateOutlookApp(out Outlook.Application outlookApp)
        {
            outlookApp = null;
            try
            {
                outlookApp = new Outlook.ApplicationClass();
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            return false;
        }

        /// <summary>
        /// Looks for an Outlook InstallRoot key under HKLM for Office 11.0, 12.0, 14.0 and 15.0,
        /// each in the native and the Wow6432Node view, and returns true on the first hit. A
        /// registry error gives false.
        /// </summary>
        protected bool CheckOutlookInstalled()
        {
            try
            {
                bool result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Microsoft\\Office\\11.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Wow6432Node\\Microsoft\\Office\\11.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Microsoft\\Office\\12.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Wow6432Node\\Microsoft\\Office\\12.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Microsoft\\Office\\14.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Wow6432Node\\Microsoft\\Office\\14.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Microsoft\\Office\\15.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
                result = Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, "Software\\Wow6432Node\\Microsoft\\Office\\15.0\\Outlook\\InstallRoot", false);
                if (result)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            return false;
        }

        /// <summary>
        /// Builds a report of failed transfers. Each run of exceptions of the same type gets one
        /// heading line (its message, or a fixed text when blank), followed by "- file" lines, with
        /// an empty line between runs. For example, two I/O errors for files a and b give the
        /// message once, then "- a" and "- b". The list is ordered by exception type first, so
        /// equal types form one run.
        /// </summary>
        protected string GenerateErrorMessage(IEnumerable<TransferException> transferExceptions)
        {
            if (transferExceptions == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            transferExceptions = transferExceptions.OrderBy(err => err.GetType());
            Type currentExceptionType = null;
            foreach (TransferException transferException in transferExceptions)
            {
                if (transferException == null)
                {
                    continue;
                }
                if (currentExceptionType == null || currentExceptionType != transferException.GetType())
                {
                    if (currentExceptionType != null)
                    {
                        sb.AppendLine();
                    }
                    sb.AppendLine(transferException.Message.IsNullOrTrimmedEmpty() ? "Error without details" : transferException.Message);
                }
                currentExceptionType = transferException.GetType();
                sb.AppendFormat("- {0}", transferException.File);
                sb.AppendLine();
            }
            return sb.ToString();
        }
        #region Upload

        /// <summary>
        /// Synchronous single-file upload for UI code. It calls the private overload with
        /// callFromAsyncExecution false, so most errors are shown or logged there; a missing local
        /// file and device error code 3 still throw.
        /// </summary>
        protected bool UploadFile(string sourceFilePath, string destinationOnPhone, bool raiseStatusEvent, bool enableUploadProgress)
        {
            return UploadFile(sourceFilePath, destinationOnPhone, raiseStatusEvent, enableUploadProgress, false);
        }

        /// <summary>
        /// Uploads one local file to the device. The destination goes through GetIPhonePath and
        /// gets the file name added unless it already ends with it; for example "[root]\Media"
        /// becomes "/Media/" followed by the name DeviceManager.UnfixPhoneFilename returns. A false
        /// result from the device becomes a NotSupportedException. With callFromAsyncExecution set,
        /// exceptions are rethrown to the caller; otherwise I/O errors show an access-denied
        /// message and other errors are logged.
        /// </summary>
        private bool UploadFile(string sourceFilePath, string destinationOnPhone, bool raiseStatusEvent, bool enableUploadProgress, bool callFromAsyncExecution)
        {
            // Off the UI thread with raiseStatusEvent set, the call runs through Invoke on the
            // four-argument overload, which ends up here on the UI thread with
            // callFromAsyncExecution false. Without raiseStatusEvent it continues on the calling
            // thread.
            if (InvokeRequired)
            {
                if (raiseStatusEvent)
                {
                    return (bool)Invoke(new GenericInvoker<bool>(UploadFile), sourceFilePath, destinationOnPhone, true, enableUploadProgress);
                }
            }
            if (sourceFilePath.IsNullOrTrimmedEmpty() || destinationOnPhone.IsNullOrTrimmedEmpty())
            {
                return false;
            }
    
            if (!Frame.IDevice.IsConnected)
            {
                return false;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFile ->");
            // The wait cursor is only set for synchronous calls that raise status.
            if (raiseStatusEvent && !callFromAsyncExecution)
            {
                Cursor = Cursors.WaitCursor;
            }

            destinationOnPhone = GetIPhonePath(destinationOnPhone);

            if (destinationOnPhone.EndsWith("/") || !destinationOnPhone.EndsWith(DeviceManager.UnfixPhoneFilename(sourceFilePath), StringComparison.InvariantCultureIgnoreCase))
            {
                destinationOnPhone = string.Format("{0}/{1}", destinationOnPhone, DeviceManager.UnfixPhoneFilename(sourceFilePath));
            }
            bool result = false;
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file to upload {0}", sourceFilePath));
            if (File.Exists(sourceFilePath))
            {
                try
                {
                    if (enableUploadProgress)
                    {
                        OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(sourceFilePath)));
                    }
                    
                    if (enableUploadProgress)
                    {
                        result = Frame.IDevice.Upload(sourceFilePath, destinationOnPhone, DateTime.Now, UploadProgress);
                    }
                    else
                    {
                        result = Frame.IDevice.Upload(sourceFilePath, destinationOnPhone, DateTime.Now);
                    }
                    // This throw is caught by the general handler below, so in synchronous mode a
                    // failed upload is only logged and false is returned.
                    if (!result)
                    {
                        throw new NotSupportedException(Strings.CouldNotUploadFile.FormatPlaceHolders(Path.GetFileName(sourceFilePath)));
                    }
                }
                catch (IOException ioe)
                {
                    if (callFromAsyncExecution)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ioe);
                        throw;
                    }
                    Trace.WriteLine(null, TraceLevel.Error, ioe);
                    MessageBox.Show(this, Strings.AccessDeniedErrorOnUpload.FormatPlaceHolders(Path.GetFileName(sourceFilePath)), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (DeviceException dev)
                {
                    // Device code 3 is rethrown as a NotSupportedException with the
                    // invalid-characters message in both modes. The finally block still raises
                    // Uploaded and restores the cursor.
                    if (dev.ErrorCode == 3)
                    {
                        throw new NotSupportedException(Strings.ERROR_InvalidFileCharactors, dev);
                    }
                    if (callFromAsyncExecution)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, dev);
                        throw;
                    }
                    Trace.WriteLine(this, TraceLevel.Error, dev);
                }
                catch (Exception ex)
                {
                    if (callFromAsyncExecution)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                        throw;
                    }
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
                finally
                {
                    // Uploaded pairs with the Uploading raised above and is raised only when
                    // progress reporting is on.
                    if (enableUploadProgress)
                    {
                        OnUploaded(new EventArgs<string>(sourceFilePath));
                    }
                    if (raiseStatusEvent && !callFromAsyncExecution)
                    {
                        Cursor = Cursors.Default;
                    }
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "UploadFile <-");
                return result;
            }
            // Reached only when the local file doesn't exist. The cursor is restored before the
            // exception leaves the method.
            if (raiseStatusEvent && !callFromAsyncExecution)
            {
                Cursor = Cursors.Default;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "file does not exists on PC");
            throw new FileNotFoundException(string.Format(Strings.FileNotFound, sourceFilePath), sourceFilePath);
        }

        /// <summary>
        /// Starts an upload of several local files into one device folder and returns right away. A
        /// null list or a disconnected device returns without events. The destination is normalised
        /// here, once, for all files.
        /// </summary>
        protected void UploadFilesAsync(IEnumerable<string> sourceFiles, string destinationOnPhone, bool raiseStatusEvent, Action<TransferResult> finishedCallback = null)
        {
            if (sourceFiles == null)
            {
                return;
            }
            if (!Frame.IDevice.IsConnected)
            {
                return;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFiles ->");
            if (raiseStatusEvent)
            {
                Cursor = Cursors.WaitCursor;
            }

            destinationOnPhone = GetIPhonePath(destinationOnPhone);

            // The arguments travel in a TransferContainer. UploadFilesAsyncInternal does the work,
            // and TransferFinished calls the caller's callback and closes the status events.
            var container = new TransferContainer(Frame.IDevice, sourceFiles, destinationOnPhone, finishedCallback);
            AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(UploadFilesAsyncInternal, container, TransferFinished);
        }

        /// <summary>
        /// Wraps one file in an array and goes through UploadFilesAsync. A blank path or
        /// destination returns before any event.
        /// </summary>
        protected void UploadFileAsync(string sourceFilePath, string destinationOnPhone, bool raiseStatusEvent, Action<TransferResult> finishedCallback = null)
        {
            if (sourceFilePath.IsNullOrTrimmedEmpty() || destinationOnPhone.IsNullOrTrimmedEmpty())
            {
                return;
            }

            if (!Frame.IDevice.IsConnected)
            {
                return;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFile ->");

            UploadFilesAsync(new[] { sourceFilePath }, destinationOnPhone, raiseStatusEvent, finishedCallback);
        }

        /// <summary>
        /// Uploads each file of the container and sorts it into Loaded or NotLoaded. Missing local
        /// files and false device results are recorded without an exception of their own, and a
        /// thrown error is kept with its file. The loop continues after each failure.
        /// </summary>
        private AsyncResult<TransferContainer, TransferContainer> UploadFilesAsyncInternal(TransferContainer container)
        {
            var result = new AsyncResult<TransferContainer, TransferContainer>
                             {
                                 Argument = container
                             };
            if (null == container || container.Source == null)
            {
                return result;
            }

            string destinationFile;
            bool fileUploaded;
            try
            {
                foreach (string file in container.Source)
                {
                    // There is exactly one separator either way: "/Media/" and "/Media" both lead
                    // to "/Media/" followed by the name.
                    if (container.DestinationPath.EndsWith("/"))
                    {
                        destinationFile = string.Format("{0}{1}", container.DestinationPath, DeviceManager.UnfixPhoneFilename(file));
                    }
                    else
                    {
                        destinationFile = string.Format("{0}/{1}", container.DestinationPath, DeviceManager.UnfixPhoneFilename(file));
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file to upload {0}", file));

                    if (File.Exists(file))
                    {
                        OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(file)));
                        try
                        {
                            fileUploaded = Frame.IDevice.Upload(file, destinationFile, DateTime.Now, UploadProgress);
                            if (fileUploaded)
                            {
                                container.Transfer.Loaded.Add(file);
                            }
                            else
                            {
                                container.Transfer.NotLoaded.Add(new TransferException(file, null));
                                // result.Exception holds only the last failure; the details for
                                // each file are in NotLoaded.
                                result.Exception = new IOException("Not all files uploaded.");
                            }
                        }
                        catch (Exception ex)
                        {
                            container.Transfer.NotLoaded.Add(new TransferException(file, ex));
                            result.Exception = ex;
                        }
                    }
                    else
                    {
                        container.Transfer.NotLoaded.Add(new TransferException(file, new FileNotFoundException("The file was not found.", file)));
                        result.Exception = new IOException("Not all files uploaded.");
                    }
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            // Result is set after the loop, so TransferFinished sees the filled container even
            // when the loop threw.
            result.Result = container;
            return result;
        }

        /// <summary>
        /// Starts an upload of a local directory, recursive when asked, under a device root path.
        /// When called off the UI thread it first moves to the UI thread through Invoke. A blank or
        /// missing source directory does nothing.
        /// </summary>
        protected void UploadDirectoryAsync(string iPhoneDestinationRootPath, string sourceDirectory, bool uploadFiles, bool recursive, Action<TransferResult> finishedCallback)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, string, bool, bool, Action<TransferResult>>(UploadDirectoryAsync), iPhoneDestinationRootPath, sourceDirectory, uploadFiles, recursive, finishedCallback);
                return;
            }
            if (sourceDirectory.IsNullOrTrimmedEmpty())
            {
                return;
            }
            if (Directory.Exists(sourceDirectory))
            {
                TransferContainer container = new TransferContainer(Frame.IDevice, sourceDirectory, iPhoneDestinationRootPath, recursive, finishedCallback);
                AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(UploadDirectoryAsyncInternal, container, TransferFinished);
            }
        }

        /// <summary>
        /// Uploads a local directory into a same-named device folder under the destination, then
        /// handles subdirectories by recursion when Recursive is set. Loaded and NotLoaded collect
        /// per-file outcomes across all levels.
        /// </summary>
        private AsyncResult<TransferContainer, TransferContainer> UploadDirectoryAsyncInternal(TransferContainer container)
        {
            var result = new AsyncResult<TransferContainer, TransferContainer>
                             {
                                 Argument = container,
                                 Result = container
                             };

            // The destination root is used if it exists or can be created. Otherwise the transfer
            // stops with a NotSupportedException naming the path, and nothing is uploaded.
            bool directoryExist = Frame.IDevice.ExistsDirectory(container.DestinationPath) || Frame.IDevice.CreateDirectory(container.DestinationPath);
            if (!directoryExist)
            {
                result.Exception = new NotSupportedException(Strings.CouldNotCreateDirectory.FormatPlaceHolders(container.DestinationPath));
                return result;
            }

            if (container.Source != null)
            {
                foreach (string sourceDirectory in container.Source)
                {
                    // For example, source "C:\Music\Album" and destination "/var/mobile/Media"
                    // give "/var/mobile/Media/Album".
                    string deviceTargetPath = "{0}/{1}".FormatPlaceHolders(container.DestinationPath, Path.GetFileName(sourceDirectory));
                    if (!Frame.IDevice.ExistsDirectory(deviceTargetPath))
                    {
                        Frame.IDevice.CreateDirectory(deviceTargetPath);
                    }

                    string[] files = Directory.GetFiles(sourceDirectory);
                    foreach (string file in files)
                    {
                        try
                        {
                            // Uploads with status events off, progress on and async mode on, so
                            // UploadFile rethrows its errors. NotSupportedException and
                            // IOException, FileNotFoundException included, are recorded per file
                            // here.
                            bool uploaded = UploadFile(file, deviceTargetPath, false, true, true);
                            if (uploaded)
                            {
                                result.Result.Transfer.Loaded.Add(file);
                            }
                            else
                            {
                                result.Result.Transfer.NotLoaded.Add(new TransferException(file, null));
                            }
                        }
                        catch (NotSupportedException ex)
                        {
                            result.Result.Transfer.NotLoaded.Add(new TransferException(file, ex));
                            result.Exception = ex;
                        }
                        catch (IOException ex)
                        {
                            result.Result.Transfer.NotLoaded.Add(new TransferException(file, ex));
                            result.Exception = ex;
                        }
                    }
                    // Without recursion the method returns after the files of the first source
                    // directory.
                    if (!container.Recursive)
                    {
                        return result;
                    }

                    foreach (string directory in Directory.GetDirectories(sourceDirectory))
                    {
                        // Each subdirectory is uploaded by a recursive call under the new target
                        // path, for example "C:\Music\Album\CD1" into
                        // "/var/mobile/Media/Album/CD1". Only the Loaded and NotLoaded lists are
                        // merged; the sub-call's Exception is not copied.
                        var subDir = UploadDirectoryAsyncInternal(new TransferContainer(container.Device, directory, deviceTargetPath, true));
                        result.Result.Transfer.Loaded.AddRange(subDir.Result.Transfer.Loaded);
                        result.Result.Transfer.NotLoaded.AddRange(subDir.Result.Transfer.NotLoaded);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Turns the device's progress callback into the UploadDownloadProgress event, passing the
        /// file name unchanged.
        /// </summary>
        private void UploadProgress(string fileName, ProgressEventArgs e)
        {
            OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(fileName, e));
        }
        #endregion
        #region Download

        /// <summary>
        /// Standard finish callback. It shows one error box when any file failed, then restores the
        /// cursor and raises Downloaded and Loaded.
        /// </summary>
        protected virtual void DownloadFinished(TransferResult result)
        {
            if (result != null && result.NotLoaded.Count > 0)
            {
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
            OnDownloaded(EventArgs.Empty);
            OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Opens every downloaded file with Processing.ProgramStart. The error box appears only
        /// when nothing at all was downloaded, so after a partial failure the files that did arrive
        /// open without a message.
        /// </summary>
        protected virtual void DownloadForPreviewFinished(TransferResult result)
        {
            if (result != null && result.NotLoaded.Count > 0 && result.Loaded.Count == 0)
            {
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (result != null)
            {
                result.Loaded.ForEach(file => Processing.ProgramStart(file));
            }

            {
                Cursor = Cursors.Default;
                OnDownloaded(EventArgs.Empty);
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds an Outlook mail from the downloaded files. Status is closed first; then a new
        /// mail item gets a subject naming the device and one attachment per file, and the mail is
        /// shown. A failed attachment is logged and skipped, and a COM error that reads as a cancel
        /// is not logged.
        /// </summary>
        protected virtual void DownloadForSendAttatchedEmailFinished(TransferResult result)
        {
            if (result != null && result.NotLoaded.Count > 0)
            {
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            {
                Cursor = Cursors.Default;
                OnDownloaded(EventArgs.Empty);
                OnLoaded(EventArgs.Empty);
            }

            // no files loaded
            if (result == null)
            {
                return;
            }

            Outlook.Application outlookApp;
            if (!TryCreateOutlookApp(out outlookApp) || outlookApp == null)
            {
                return;
            }
            var mailItem = outlookApp.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
            if (mailItem == null)
            {
                return;
            }

            // Uses the device name when it is set, otherwise the product name, otherwise the
            // generic mobile-device text.
            StringBuilder mailMessage = new StringBuilder(Strings.EmailSubject.FormatPlaceHolders(
                (this.Frame.IDevice.SystemVersion.DeviceName.IsNullOrTrimmedEmpty() && this.Frame.IDevice.SystemVersion.ProductName.IsNullOrTrimmedEmpty()) ? Strings.MobileDevice :
                (this.Frame.IDevice.SystemVersion.DeviceName.IsNullOrTrimmedEmpty()) ? this.Frame.IDevice.SystemVersion.ProductName : this.Frame.IDevice.SystemVersion.DeviceName));
            mailMessage.Append(" ");

            try
            {
                // The subject leaves out the trailing space appended above.
                mailItem.Subject = mailMessage.ToString().Substring(0, mailMessage.ToString().Length - 1);
                mailItem.Body = mailMessage.ToString();
                mailItem.HTMLBody = "<html><body>{0}</body></html>".Format(mailMessage);
                mailItem.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
                foreach (string file in result.Loaded)
                {
                    try
                    {
                        mailItem.Attachments.Add(file, Outlook.OlAttachmentType.olByValue, 1, Path.GetFileName(file));
                        mailMessage.AppendFormat("{0},", Path.GetFileName(file));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
                // Display(true) shows the mail modally, so this callback waits until the user
                // closes it.
                mailItem.Display(true);
            }
            catch (COMException cex)
            {
                // Treated as a cancel when the COM error has this code or its message contains
                // "abort"; in that case nothing is logged.
                var isCanceled = cex.ErrorCode == -2147467260 || cex.Message.IndexOf("abort", StringComparison.InvariantCultureIgnoreCase) > -1;
                if (!isCanceled)
                {
                    Trace.WriteLine(this, TraceLevel.Error, cex);
                }
                return;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        #region Download (X-Method)

        /// <summary>
        /// Collects the device paths of the selected rows and, for media rows, a map from source
        /// path to the CreateFileName name, so the files are saved under readable names. Rows
        /// without a source are skipped. The work is then done by the ICollection overload.
        /// </summary>
        protected void DownloadFilesAsync(ListView.SelectedListViewItemCollection selectedItems, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null)
        {
            if (selectedItems == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            IList<string> sources = new List<string>(selectedItems.Count);
            IDictionary<string, string> fileMapping = null;
            foreach (ListViewItem item in selectedItems)
            {
                string userFriendlyTargetFileName;
                string sourceFile = GetSourceFile(item, out userFriendlyTargetFileName);
                if (sourceFile.IsNullOrTrimmedEmpty())
                {
                    continue;
                }
                sources.Add(sourceFile);

                if (item.Tag is IMediaData)
                {
                    if (fileMapping == null)
                    {
                        fileMapping = new Dictionary<string, string>(selectedItems.Count);
                    }
                    string fileName = CreateFileName((IMediaData)item.Tag);
                    // For a source path that appears twice, the first name is kept.
                    if (fileName != null && !fileMapping.ContainsKey(sourceFile))
                    {
                        fileMapping.Add(sourceFile, fileName);
                    }
                }
            }
            DownloadFilesAsync(sources, destinationPath, overwrite, finishedCallback, fileMapping);
        }

        /// <summary>
        /// A null list or blank destination returns silently, and an empty list shows a warning.
        /// Otherwise the overwrite flag and the name map go into a container for
        /// DownloadFilesAsyncInternal; errors while starting are logged.
        /// </summary>
        protected void DownloadFilesAsync(ICollection<string> sourceFiles, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null, IDictionary<string, string> sourceToTargetFileMapping = null)
        {
            if (sourceFiles == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }
            if (sourceFiles.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "DownloadFilesAsync ->");
            try
            {
                DownloadFilesAsync(new TransferContainer(Frame.IDevice, sourceFiles, destinationPath, finishedCallback)
                                        {
                                            Overwrite = overwrite,
                                            SourceToTargetFileMapping = sourceToTargetFileMapping
                                        });
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Downloads the selected rows into a special folder, such as the desktop, with overwrite
        /// off. With no selection the user gets a warning.
        /// </summary>
        protected void DownloadFilesAsync(ListView listView, Environment.SpecialFolder specialFolder, Action<TransferResult> finishedCallback = null)
        {
            if (null == listView)
            {
                return;
            }
            try
            {
                if (listView.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DownloadFilesAsync(listView.SelectedItems, Environment.GetFolderPath(specialFolder), false, finishedCallback);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Runs DownloadFilesAsyncInternal for the container, with TransferFinished as completion.
        /// A null container throws.
        /// </summary>
        protected void DownloadFilesAsync(TransferContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container", "The argument 'container' can not be null.");
            }

            AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(DownloadFilesAsyncInternal, container, TransferFinished);
        }

        /// <summary>
        /// Same as DownloadFilesAsync(container).
        /// </summary>
        protected void DownloadFileAsync(TransferContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container", "The argument 'container' can not be null.");
            }

            AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(DownloadFilesAsyncInternal, container, TransferFinished);
        }

        /// <summary>
        /// DestinationIsFile is set when the destination has an extension, so the file is written
        /// to exactly that path instead of into it as a folder.
        /// </summary>
        protected void DownloadFileAsync(ListViewItem item, string destinationPath, bool overwrite = false, Action<TransferResult> finishedCallback = null)
        {
            if (item == null || item.Tag == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            try
            {
                DownloadFilesAsync(new TransferContainer(Frame.IDevice, new[] { GetSourceFile(item) }, destinationPath, finishedCallback)
                                                {
                                                    Overwrite = overwrite,
                                                    DestinationIsFile = Path.HasExtension(destinationPath)
                                                });
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Downloads one device path through the list overload. Blank arguments return silently.
        /// </summary>
        protected void DownloadFileAsync(string sourceFile, string destinationPath, bool overwrite = false, Action<TransferResult> finishedCallback = null)
        {
            if (sourceFile.IsNullOrTrimmedEmpty() || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            try
            {
                DownloadFilesAsync(new[] { sourceFile }, destinationPath, overwrite, finishedCallback);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Downloads the file of one media record through the list overload.
        /// </summary>
        protected void DownloadFileAsync(IMediaData mediaData, string destinationPath, bool overwrite = false, Action<TransferResult> finishedCallback = null)
        {
            if (mediaData == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            try
            {
                DownloadFilesAsync(new[] { GetSourceFile(mediaData) }, destinationPath, overwrite, finishedCallback);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Downloads each source file into a temp file, gives it its final name and moves it to the
        /// destination, sorting the outcome into Loaded or NotLoaded. Argument and Result are the
        /// same container, so the callback sees the lists filled here. Missing device files and
        /// failed downloads also set result.Exception; move and copy failures are only listed.
        /// </summary>
        private AsyncResult<TransferContainer, TransferContainer> DownloadFilesAsyncInternal(TransferContainer argument)
        {
            var result = new AsyncResult<TransferContainer, TransferContainer>
                                     {
                                         Argument = argument,
                                         Result = argument
                                     };

            if (null == argument || argument.Source == null || argument.DestinationPath == null)
            {
                return result;
            }

            argument.Transfer.Tag = argument.Tag;

            // AddToFileCache is chained after the caller's callback. TransferFinished therefore
            // reports the result first and then registers files that landed in the temp folder
            // with the download cache.
            argument.FinishedDelegate = (Action<TransferResult>) Delegate.Combine(argument.FinishedDelegate, new Action<TransferResult>(AddToFileCache));
            foreach (string file in argument.Source)
            {
                try
                {
                    if (Frame.IDevice.Exists(file))
                    {
                        string displayName;
                        // The display name comes from the map when present, otherwise from the
                        // part after the last '/': "/DCIM/100APPLE/IMG_1.JPG" gives "IMG_1.JPG".
                        if (argument.SourceToTargetFileMapping != null && argument.SourceToTargetFileMapping.ContainsKey(file))
                        {
                            displayName = argument.SourceToTargetFileMapping[file];
                        }
                        else if (file.LastIndexOf('/') > -1 && file.LastIndexOf('/') < file.Length)
                        {
                            displayName = file.Substring(file.LastIndexOf('/') + 1);
                        }
                        else
                        {
                            displayName = file;
                        }

                        OnDownloading(new EventArgs<string>(displayName));

                        // Each file is first downloaded into a new file created by
                        // Path.GetTempFileName.
                        string deviceSourceTempFilePath = Path.GetTempFileName();
                        bool fileExist = argument.EnableProgress ? Frame.IDevice.Download(file, deviceSourceTempFilePath, DownloadProgress) : Frame.IDevice.Download(file, deviceSourceTempFilePath);

                        string destinationFile;
                        string destinationDirectory;
                        // A destination with an extension, or one marked as a file, is the target
                        // itself, such as "C:\x\song.mp3". Otherwise the display name goes inside
                        // it: "C:\x" and "a.mp3" give "C:\x\a.mp3".
                        if (Path.HasExtension(argument.DestinationPath) || argument.DestinationIsFile)
                        {
                            destinationFile = argument.DestinationPath;
                            destinationDirectory = Path.GetDirectoryName(argument.DestinationPath);
                        }
                        else
                        {
                            destinationFile = Path.Combine(argument.DestinationPath, displayName);
                            destinationDirectory = argument.DestinationPath;
                        }

                        // Only the directory that gets created falls back to the desktop;
                        // destinationFile keeps its value.
                        if (destinationDirectory.IsNullOrTrimmedEmpty())
                        {
                            destinationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        }

                        if (fileExist)
                        {
                            try
                            {
                                if (!Directory.Exists(destinationDirectory))
                                {
                                    Directory.CreateDirectory(destinationDirectory);
                                }

                                // The temp download is copied under its final file name inside the
                                // temp folder, and the GetTempFileName file is deleted. The move
                                // below then takes that named copy, or the original temp file if
                                // the copy failed.
                                string correctFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(destinationFile));
                                // take over currently existing file name
                                if (!FileFunctions.IsFileInUse(correctFile))
                                {
                                    bool useCorrectFile = false;
                                    try
                                    {
                                        File.Copy(deviceSourceTempFilePath, correctFile, true);
                                        useCorrectFile = true;
                                        if (File.Exists(deviceSourceTempFilePath))
                                        {
                                            File.Delete(deviceSourceTempFilePath);
                                        }
                                    }
                                    catch (IOException ioe)
                                    {
                                        Trace.WriteLine(null, TraceLevel.Info, ioe);
                                    }

                                    // Move receives the negated Overwrite flag as its last
                                    // argument. Success puts the destination in Loaded; failure
                                    // records it in NotLoaded without an exception.
                                    if (Frame.FileFunction.Move(useCorrectFile ? correctFile : deviceSourceTempFilePath, destinationFile, IntPtr.Zero, !argument.Overwrite))
                                    {
                                        result.Result.Transfer.Loaded.Add(destinationFile);
                                    }
                                    else
                                    {
                                        result.Result.Transfer.NotLoaded.Add(new TransferException(destinationFile, null));
                                    }
                                }
                                else
                                {
                                    Trace.WriteLine(null, TraceLevel.Info, "The file '{0}' is already in use!".FormatPlaceHolders(correctFile));
                                    result.Result.Transfer.NotLoaded.Add(new TransferException(destinationFile, new IOException("The file '{0}' is already in use!".FormatPlaceHolders(correctFile))));
                                }
                            }
                            catch (NullReferenceException nex)
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, nex);
                                result.Result.Transfer.NotLoaded.Add(new TransferException(destinationFile, nex));
                            }
                            catch (IOException ioe)
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, ioe);
                                result.Result.Transfer.NotLoaded.Add(new TransferException(destinationFile, ioe));
                            }
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, "Source file '{0}' could not be download.".FormatPlaceHolders(file));
                            result.Result.Transfer.NotLoaded.Add(new TransferException(destinationFile, new IOException(Strings.IPhoneOccursDownladError)));
                            result.Exception = new IOException(Strings.IPhoneOccursDownladError);
                        }
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, "Source file '{0}' could not be found.".FormatPlaceHolders(file));
                        result.Result.Transfer.NotLoaded.Add(new TransferException(file, new IOException(Strings.IPhoneOccursDownladError)));
                        result.Exception = new IOException(Strings.IPhoneOccursDownladError);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                    // Unexpected errors are recorded with the source path and the generic download
                    // error. result.Argument and result.Result are the same container, so the
                    // entry lands in the shared list.
                    result.Argument.Transfer.NotLoaded.Add(new TransferException(file, new IOException(Strings.IPhoneOccursDownladError)));
                    result.Exception = ex;
                }
            }
            return result;
        }


        #endregion
        #region Download (+ Method)

        /// <summary>
        /// Synchronous download of one device file into a local folder. Returns the local path, or
        /// null when the file is missing afterwards. Errors are logged, not thrown; with
        /// raiseStatusEvents set, the cursor and the Downloaded and Loaded events are handled in
        /// the finally block.
        /// </summary>
        protected string DownloadFile(string iPhoneFilePath, string destinationPath, bool raiseStatusEvents, bool enableDownloadProgress)
        {
            if (InvokeRequired)
            {
                // Calls from other threads are run on the UI thread through Invoke with the same
                // arguments.
                return (string)Invoke(new GenericInvoker<string>(DownloadFile), iPhoneFilePath, destinationPath, raiseStatusEvents, enableDownloadProgress);
            }
            if (iPhoneFilePath.IsNullOrTrimmedEmpty() || destinationPath.IsNullOrTrimmedEmpty())
            {
                return null;
            }
            string iPhoneFilePathCopy = iPhoneFilePath;
            string saveFile = null;
            if (raiseStatusEvents)
            {
                Cursor = Cursors.WaitCursor;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "DownloadFile ->");
            try
            {
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                if (!destinationPath.EndsWith("\\"))
                {
                    destinationPath = string.Format("{0}\\", destinationPath);
                }
                // For example, "/DCIM/100APPLE/IMG_1.JPG" into "C:\Temp" gives
                // "C:\Temp\IMG_1.JPG".
                saveFile = string.Format("{0}{1}", destinationPath, iPhoneFilePathCopy.Substring(iPhoneFilePathCopy.LastIndexOf('/') + 1));
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("destination file {0}", saveFile));
                // 来源文件是否存在
                if (Frame.IDevice.Exists(iPhoneFilePathCopy))
                {
                    if (raiseStatusEvents)
                    {
                        OnDownloadFromIPhone(new EventArgs<string>(string.Format(Strings.DownloadFile, Path.GetFileName(saveFile))));
                        OnDownloading(new EventArgs<string>(Path.GetFileName(saveFile)));
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "File exists on device");
                    // 目的文件是否存在
                    if (File.Exists(saveFile))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "File {0} does already exists on PC".FormatPlaceHolders(saveFile));
                        try
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Delete existing file ->");
                            File.Delete(saveFile);
                            Trace.WriteLine(null, TraceLevel.Verbose, "Delete existing file <-");
                        }
                        catch (IOException ioe)
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, ioe);
                        }
                    }
                    try
                    {
                        // If this download throws an IOException, the partly written file is
                        // removed before the error goes to the outer handler.
                        Frame.IDevice.Download(iPhoneFilePathCopy, saveFile);
                    }
                    catch (IOException ioe)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ioe, "Could not download file '{0}' > delete file".FormatPlaceHolders(iPhoneFilePathCopy));
                        if (File.Exists(saveFile))
                        {
                            File.Delete(saveFile);
                        }
                        throw;
                    }
                    // Only files saved under the temp path go into the download cache.
                    if (saveFile.StartsWith(Path.GetTempPath(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        Frame.DownloadCache.Add(saveFile);
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "File downloaded");
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "File does not exists on device");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                if (raiseStatusEvents)
                {
                    OnDownloaded(EventArgs.Empty);
                    OnLoaded(EventArgs.Empty);
                    Cursor = Cursors.Default;
                }
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "DownloadFile <-");
            // Returns the path only when the file exists afterwards, so a failed download yields
            // null unless a file of that name is still there.
            return File.Exists(saveFile) ? saveFile : null;
        }
        /// <summary>
        /// Downloads into the user's configured temp path.
        /// </summary>
        protected string DownloadFile(ListViewItem item)
        {
            return DownloadFile(item, Frame.UserSettings.CustomTempPath);
        }

        protected string DownloadFile(string iPhoneFilePath)
        {
            return DownloadFile(iPhoneFilePath, Frame.UserSettings.CustomTempPath, true, false);
        }

        /// <summary>
        /// Media rows download their file's full device path; other rows use the tag text as the
        /// device path. A media row without a file returns an empty string, not null.
        /// </summary>
        protected string DownloadFile(ListViewItem item, string destinationPath)
        {
            if (item == null || item.Tag == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return null;
            }
            // Mediadatei ?
            if (item.Tag is IMediaData)
            {
                IMediaFile mediaFile = (item.Tag as IMediaData).File;
                if (mediaFile == null)
                {
                    return string.Empty;
                }
                return DownloadFile(mediaFile.FullFilePath, destinationPath, true, false);
            }
            return DownloadFile(item.Tag.ToString(), destinationPath, true, false);
        }

        /// <summary>
        /// Synchronously downloads each selected row into the temp path and returns the local
        /// paths. A media row is then copied to a CreateFileName name in the same folder, and that
        /// copy is returned. If the copy target is in use, the row is left out. Returns null when
        /// nothing is selected.
        /// </summary>
        public string[] DownloadFiles(ListView fileListView)
        {
            if (fileListView == null || fileListView.SelectedItems.Count == 0)
            {
                return null;
            }
            Cursor = Cursors.WaitCursor;
            List<string> downloads = new List<string>();
            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                try
                {
                    string sourceFile = DownloadFile(item);
                    if (sourceFile.IsNullOrTrimmedEmpty())
                    {
                        continue;
                    }

                    string destinationFile;
                    if (item.Tag is IMediaData)
                    {
                        string path = Path.GetDirectoryName(sourceFile);
                        if (path == null)
                        {
                            continue;
                        }
                        destinationFile = Path.Combine(path, CreateFileName((IMediaData)item.Tag));
                        if (!FileFunctions.IsFileInUse(destinationFile))
                        {
                            File.Copy(sourceFile, destinationFile, true);
                        }
                        else
                        {
                            throw new IOException("The file '{0}' is already in use.".FormatPlaceHolders(destinationFile));
                        }
                    }
                    else
                    {
                        destinationFile = sourceFile;
                    }
                    downloads.Add(destinationFile);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            Cursor = Cursors.Default;
            return downloads.ToArray();
        }

        /// <summary>
        /// Starts a download of one device directory into a local folder, recursive when asked.
        /// Blank arguments throw. A call from another thread is moved to the UI thread first, and
        /// errors while starting are logged.
        /// </summary>
        protected void DownloadDirectoryAsync(string deviceDirPath, string destinationPath, bool recursive, Action<TransferResult> finishedCallback = null)
        {
            if (deviceDirPath.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("deviceDirPath", "The parameter 'deviceDirPath' can not be null.");
            }
            if (destinationPath.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("destinationPath", "The parameter 'destinationPath' can not be null.");
            }
            if (InvokeRequired)
            {
                Invoke(new Action<string, string, bool, Action<TransferResult>>(DownloadDirectoryAsync), deviceDirPath, destinationPath, recursive, finishedCallback);
                return;
            }
            try
            {
                TransferContainer container = new TransferContainer(Frame.IDevice, new[] { deviceDirPath }, destinationPath, recursive, finishedCallback);
                AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(DownloadDirectoryAsyncInternal, container, TransferFinished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
            }
        }

        /// <summary>
        /// Downloads a device directory into a same-named folder under the destination:
        /// "/DCIM/100APPLE" into "C:\Pics" gives "C:\Pics\100APPLE". Files go one by one through
        /// the synchronous DownloadFile without status events. With Recursive set, each
        /// subdirectory is handled by a recursive call and its lists are merged. The local folder
        /// is created only when the directory has files.
        /// </summary>
        private AsyncResult<TransferContainer, TransferContainer> DownloadDirectoryAsyncInternal(TransferContainer container)
        {
            var result = new AsyncResult<TransferContainer, TransferContainer>
                             {
                                 Argument = container,
                                 Result = container
                             };

            if (null == container || container.Source == null)
            {
                return result;
            }

            foreach (string deviceDirectory in container.Source)
            {
                string directoryName = deviceDirectory.LastIndexOf('/') > -1 && deviceDirectory.LastIndexOf('/') < deviceDirectory.Length
                                           ? deviceDirectory.Substring(deviceDirectory.LastIndexOf('/') + 1) : deviceDirectory;
                string targetDirectory = Path.Combine(container.DestinationPath, directoryName);
                try
                {
                    string[] files = Frame.IDevice.GetFiles(deviceDirectory);
                    if (files != null && files.Length > 0)
                    {
                        if (!Directory.Exists(targetDirectory))
                        {
                            Directory.CreateDirectory(targetDirectory);
                        }
                        foreach (string file in files)
                        {
                            string deviceFile = string.Format("{0}/{1}", deviceDirectory, file);
                            string downloadedFile = DownloadFile(deviceFile, targetDirectory, false, true);
                            if (!downloadedFile.IsNullOrTrimmedEmpty())
                            {
                                container.Transfer.Loaded.Add(downloadedFile);
                            }
                            else
                            {
                                container.Transfer.NotLoaded.Add(new TransferException(deviceFile, null));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
                }

                try
                {
                    if (container.Recursive)
                    {
                        string[] directories = Frame.IDevice.GetDirectories(deviceDirectory);
                        if (directories == null || directories.Length == 0)
                        {
                            // Each container built in this file holds a single directory, so
                            // leaving the loop when there are no subdirectories ends the call.
                            break;
                        }
                        foreach (string directory in directories)
                        {
                            var subDir = DownloadDirectoryAsyncInternal(new TransferContainer(container.Device, new[] { "{0}/{1}".FormatPlaceHolders(deviceDirectory, directory) }, targetDirectory, true));
                            result.Result.Transfer.Loaded.AddRange(subDir.Result.Transfer.Loaded);
                            result.Result.Transfer.NotLoaded.AddRange(subDir.Result.Transfer.NotLoaded);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
                }
            }
            return result;
        }

        #endregion
        #endregion
        #region Events
        #region Fields

        /// <summary>
        /// Loading and Loaded bracket long operations. The Uploading, Downloading,
        /// DownloadFromIPhone and Moving events carry a file name or message, and
        /// UploadDownloadProgress carries a file name with its progress.
        /// </summary>
        public event EventHandler<EventArgs<string>> Loading;
        public event EventHandler Loaded;
        public event EventHandler<EventArgs<string>> DownloadFromIPhone;
        public event EventHandler<EventArgs<string>> Moving;
        public event EventHandler<EventArgs<string>> Uploading;
        public event EventHandler Uploaded;
        public event EventHandler<EventArgs<string, ProgressEventArgs>> UploadDownloadProgress;
        public event EventHandler<EventArgs<string>> Downloading;
        public event EventHandler Downloaded;

        #endregion
        #region Event methods

        /// <summary>
        /// Sets the wait cursor, then calls each Loading handler. A handler whose target is a
        /// control that needs invoking runs through ISynchronizeInvoke.Invoke on that control's
        /// thread; others are called directly. A throwing handler is logged and the rest still run.
        /// Nothing happens once this control is disposed.
        /// </summary>
        protected virtual void OnLoading(EventArgs<string> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            // Copying the delegate first means handlers removed after the null check can't leave
            // the loop with a null list.
            var loadingCopy = Loading;
            this.Cursor = Cursors.WaitCursor;
            if (loadingCopy != null && !this.IsDisposed)
            {
                foreach (Delegate loadingMethod in loadingCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler<EventArgs<string>>)loadingMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as OnLoading. The default cursor is restored only before handlers that are
        /// called directly.
        /// </summary>
        protected virtual void OnLoaded(EventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var loadedCopy = Loaded;
            if (loadedCopy != null && !this.IsDisposed)
            {
                foreach (Delegate loadedMethod in loadedCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler)loadedMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch, setting the wait cursor before each handler that is called directly.
        /// </summary>
        protected virtual void OnUploading(EventArgs<string> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var uploadingCopy = Uploading;
            if (uploadingCopy != null && !this.IsDisposed)
            {
                foreach (Delegate uploadingMethod in uploadingCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler<EventArgs<string>>)uploadingMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Takes EventArgs&lt;string&gt; but raises the plain Uploaded event with it. The cursor is
        /// not changed.
        /// </summary>
        protected virtual void OnUploaded(EventArgs<string> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var uploadedCopy = Uploaded;
            if (uploadedCopy != null && !this.IsDisposed)
            {
                foreach (Delegate uploadedMethod in uploadedCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler)uploadedMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch for progress reports, without cursor changes. It is called once per
        /// progress callback, so handlers should return quickly.
        /// </summary>
        protected virtual void OnUploadDownloadProgress(EventArgs<string, ProgressEventArgs> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var uploadDownloadProgressCopy = UploadDownloadProgress;
            if (uploadDownloadProgressCopy != null && !this.IsDisposed)
            {
                foreach (Delegate uploadDownloadProgressMethod in uploadDownloadProgressCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler<EventArgs<string, ProgressEventArgs>>)uploadDownloadProgressMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch, setting the wait cursor before each handler that is called directly.
        /// </summary>
        protected virtual void OnDownloading(EventArgs<string> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var downloadingCopy = Downloading;
            if (downloadingCopy != null && !this.IsDisposed)
            {
                foreach (Delegate downloadingMethod in downloadingCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler<EventArgs<string>>)downloadingMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch without cursor changes. TransferFinished passes it an
        /// EventArgs&lt;string&gt;, which handlers receive as plain EventArgs.
        /// </summary>
        protected virtual void OnDownloaded(EventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var downloadedCopy = Downloaded;
            if (downloadedCopy != null && !this.IsDisposed)
            {
                foreach (Delegate downloadedMethod in downloadedCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler)downloadedMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch, setting the wait cursor before each handler that is called directly.
        /// </summary>
        protected virtual void OnDownloadFromIPhone(EventArgs<string> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var downloadFromIPhoneCopy = DownloadFromIPhone;
            if (downloadFromIPhoneCopy != null && !this.IsDisposed)
            {
                foreach (Delegate downloadFromIPhoneMethod in downloadFromIPhoneCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler<EventArgs<string>>)downloadFromIPhoneMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch, setting the wait cursor before each handler that is called directly.
        /// </summary>
        protected virtual void OnMoving(EventArgs<string> e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            var movingCopy = Moving;
            if (movingCopy != null && !this.IsDisposed)
            {
                foreach (Delegate movingMethod in movingCopy.GetInvocationList())
                {
                    var eventHandler = (EventHandler<EventArgs<string>>)movingMethod;
                    var synchronizeInvoke = eventHandler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                        {
                            synchronizeInvoke.Invoke(eventHandler, new object[] { this, e });
                        }
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            eventHandler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
            }
        }


        #endregion
        #endregion
        #region Private/helper

        /// <summary>
        /// Completion for every async transfer. It calls the container's finish delegate with the
        /// transfer result, then restores the cursor and raises Downloaded, Uploaded and Loaded
        /// whatever the direction, so listeners of both kinds see the end.
        /// </summary>
        private void TransferFinished(AsyncResult<TransferContainer> asyncResult)
        {
            if (asyncResult.Result.FinishedDelegate != null)
            {
                asyncResult.Result.FinishedDelegate(asyncResult.Result.Transfer);
            }

            Cursor = Cursors.Default;
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFiles / UploadDirectory / DownloadFileAsync / DownloadFilesAsync <-");
            OnDownloaded(new EventArgs<string>(string.Empty));
            OnUploaded(new EventArgs<string>(string.Empty));
            OnLoaded(EventArgs.Empty);
        }

        /// <summary>
        /// Reports download progress with the file name only: "/DCIM/a.jpg" becomes "a.jpg".
        /// </summary>
        private void DownloadProgress(string fileName, ProgressEventArgs e)
        {
            OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(Path.GetFileName(fileName), e));
        }

        /// <summary>
        /// Registers every loaded file that lies under the temp path in the frame's download cache;
        /// other files are ignored.
        /// </summary>
        private void AddToFileCache(TransferResult transferResult)
        {
            if (transferResult == null || transferResult.Loaded == null)
            {
                return;
            }
            transferResult.Loaded.ForEach(
                file =>
                    {
                        if (file != null && file.StartsWith(Path.GetTempPath(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            Frame.DownloadCache.Add(file);
                        }
                    });
        }

        /// <summary>
        /// Resolves a row to its device path: media rows through their file's full path, path rows
        /// through the tag string, anything else to null. As a side effect, media rows are
        /// deselected.
        /// </summary>
        protected internal string GetSourceFile(ListViewItem item)
        {
            if (item == null)
            {
                return null;
            }
            string sourceFile = null;
            if (item.Tag is IMediaData)
            {
                sourceFile = GetSourceFile((IMediaData)item.Tag);
                item.Selected = false;
            }
            else if (item.Tag is string)
            {
                sourceFile = item.Tag as string;
            }
            return sourceFile;
        }

        /// <summary>
        /// Also returns a readable target name: CreateFileName for media rows, the source's file
        /// name for path rows, null otherwise.
        /// </summary>
        protected internal string GetSourceFile(ListViewItem item, out string userFriendlyTargetFileName)
        {
            userFriendlyTargetFileName = null;
            if (item == null)
            {
                return null;
            }
            string sourceFile = GetSourceFile(item);

            if (item.Tag is IMediaData)
            {
                userFriendlyTargetFileName = CreateFileName((IMediaData)item.Tag);
            }
            else if (item.Tag is string)
            {
                userFriendlyTargetFileName = Path.GetFileName(sourceFile);
            }
            return sourceFile;
        }

        /// <summary>
        /// Full device path of the record's file, or null when the record or its file is missing.
        /// </summary>
        protected internal string GetSourceFile(IMediaData mediaData)
        {
            string sourceFile = null;
            if (mediaData != null)
            {
                var mediaFile = mediaData.File;
                if (mediaFile != null)
                {
                    sourceFile = mediaFile.FullFilePath;
                }
            }
            return sourceFile;
        }

        /// <summary>
        /// Also returns the CreateFileName name whenever the record isn't null, even when it has no
        /// file.
        /// </summary>
        protected internal string GetSourceFile(IMediaData mediaData, out string userFriendlyTargetFileName)
        {
            userFriendlyTargetFileName = null;
            string sourceFile = GetSourceFile(mediaData);

            if (mediaData != null)
            {
                userFriendlyTargetFileName = CreateFileName(mediaData);
            }
            return sourceFile;
        }

        /// <summary>
        /// File-name part of the row's source, or an empty string when there is none.
        /// </summary>
        protected internal string GetSourceFileName(ListViewItem item)
        {
            string sourcePath = GetSourceFile(item);
            if (sourcePath.IsNullOrTrimmedEmpty())
            {
                return string.Empty;
            }
            return Path.GetFileName(sourcePath);
        }

        /// <summary>
        /// File-name part of the record's source, or an empty string when there is none.
        /// </summary>
        protected internal string GetSourceFileName(IMediaData mediaData)
        {
            string sourcePath = GetSourceFile(mediaData);
            if (sourcePath.IsNullOrTrimmedEmpty())
            {
                return string.Empty;
            }
            return Path.GetFileName(sourcePath);
        }

        /// <summary>
        /// Delegate type used to move the four-argument UploadFile and DownloadFile overloads onto
        /// the UI thread through Invoke.
        /// </summary>
        private delegate T GenericInvoker<out T>(string string1, string string2, bool boolean, bool boolean2);

        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the hover tooltip, owned by the components container, and sets its color and
        /// icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ListViewItemToolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ListViewItemToolTip
            // 
            this.ListViewItemToolTip.BackColor = Color.AliceBlue;
            this.ListViewItemToolTip.ToolTipIcon = ToolTipIcon.Info;
            // 
            // BaseUserControl
            // 
            this.Name = "BaseUserControl";
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties
        /// <summary>
        /// Gives access to the device, user settings, registry and file helpers. Set by the
        /// constructor that takes a frame; most members read it without a null check.
        /// </summary>
        public Frame Frame { get; set; }
        /// <summary>
        /// Created on first access. Column clicks and the media sort key share this one instance.
        /// </summary>
        public ListViewColumnSorter Sorter
        {
            get { return this._sorter ?? (_sorter = new ListViewColumnSorter()); }
        }

        /// <summary>
        /// Defaults to the root path. The setter stores the root path for a null or empty value.
        /// </summary>
        protected string[] DeviceStartupPath
        {
            get { return _iPhoneStartupPath ?? new[] { DEVICE_ROOTPATH_NAME }; }
            set
            {
                if (value == null || value.Length == 0)
                {
                    _iPhoneStartupPath = new[] { DEVICE_ROOTPATH_NAME };
                }
                else
                {
                    _iPhoneStartupPath = value;
                }
            }
        }

        /// <summary>
        /// Recursive flag of the last LoadFiles or LoadRingtones call.
        /// </summary>
        protected bool SearchFilesRecursive { get; set; }

        /// <summary>
        /// Created with the current Frame on first access.
        /// </summary>
        public LoadingForm LoadingForm
        {
            get
            {
                return _loadingForm ?? (_loadingForm = new LoadingForm(Frame));
            }
        }

        /// <summary>
        /// Categories this control lists. CheckForPossibleFileExtension and the greying and
        /// ringtone branches read it with Array.Exists.
        /// </summary>
        public ListType[] ListTypes { get; set; }

        /// <summary>
        /// Created on first access and reused for each rename and new-folder dialog.
        /// </summary>
        FolderNameForm FolderNameForm
        {
            get { return _folderNameForm ?? (_folderNameForm = new FolderNameForm()); }
        }

        /// <summary>
        /// Created on first access over the two static image lists, so every instance adds icons to
        /// the same lists.
        /// </summary>
        protected IconListManager IconManager
        {
            get { return _iconManager ?? (_iconManager = new IconListManager(_smallImages, _largeImages)); }
        }

        /// <summary>
        /// Zero-based page shown by the paged media list. FillListView skips this many pages, and
        /// CheckCurrentPagerPage compares it with the pager tags.
        /// </summary>
        protected internal short PageIndex { get; set; }

        /// <summary>
        /// Page count from the last media query, rounded up.
        /// </summary>
        protected internal short MaxPages { get; private set; }

        /// <summary>
        /// Count of records or file names from the last load step, stored as a short.
        /// </summary>
        protected internal short VirtualItemCount { get; private set; }

        #endregion

        #endregion

        #endregion
    }
}
