using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Resources;
using ID3Lib;
using Evrefen.IPhoneLib.Data;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// UserControl that can display/edit ID3 tags.
    /// </summary>
    public partial class ID3InfoControl : BaseUserControl, IID3
    {
        #region Private data members

        /// <summary>
        /// Gets or sets a value indicating whether the ID3 tags are read only.
        /// </summary>
        bool _readOnly;

        /// <summary>
        /// If <c>true</c> a red border behind the ID3 tag field if info is missing.
        /// </summary>
        bool _warningIfEmpty;

        /// <summary>
        /// The ID3 tag of the media file.
        /// </summary>
        /// <remarks>Is <see langword="null"/> if this media file have not got any ID3 tag(s) or do not contain ID3 tag at all.</remarks>
        ID3Info _id3Info;

        #endregion

        #region State of ID3 info

        /// <summary>
        /// Gets the album.
        /// </summary>
        /// <value>The album.</value>
        [Category("ID3 Tag")]
        [Description("The album")]
        [DefaultValue(null)]
        public string Album
        {
            get
            {
                // Getters return text that is trimmed and passed through
                // ReplaceInvalidFileCharacters, so the value can differ from what the box shows.
                if (AlbumTextBox.InvokeRequired)
                    return InvokeText(AlbumTextBox).Trim().ReplaceInvalidFileCharacters();

                return AlbumTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                AlbumTextBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Shares ArtistTextBox with Artist, so setting either one changes the value read by both.
        /// </summary>
        [Category("ID3 Tag")]
        [Description("The album artist")]
        [DefaultValue(null)]
        public string AlbumArtist
        {
            get
            {
                if (ArtistTextBox.InvokeRequired)
                    return InvokeText(ArtistTextBox).Trim().ReplaceInvalidFileCharacters();
                
                return ArtistTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                ArtistTextBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Gets the artist.
        /// </summary>
        /// <value>The artist.</value>
        [Category("ID3 Tag")]
        [Description("The artist")]
        [DefaultValue(null)]
        public string Artist
        {
            get
            {
                if (ArtistTextBox.InvokeRequired)
                    return InvokeText(ArtistTextBox).Trim().ReplaceInvalidFileCharacters();
                
                return ArtistTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                ArtistTextBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        [Category("ID3 Tag")]
        [Description("The title")]
        [DefaultValue(null)]
        public string Title
        {
            get
            {
                if (TitleTextBox.InvokeRequired)
                    return InvokeText(TitleTextBox).Trim().ReplaceInvalidFileCharacters();
                
                return TitleTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                TitleTextBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Gets the track number.
        /// </summary>
        /// <value>The track number.</value>
        [Category("ID3 Tag")]
        [Description("The track")]
        [DefaultValue(null)]
        public byte? TrackNumber
        {
            get
            {
                // Text that is set in code or pasted can still be non-numeric. That, empty text,
                // or anything over 255 gives null. Example: "07" gives 7.
                string trackNumber = TrackTextBox.InvokeRequired ? InvokeText(TrackTextBox).Trim().ReplaceInvalidFileCharacters() : TrackTextBox.Text.Trim().ReplaceInvalidFileCharacters();
                byte track;

                // Typed input stays within 0 to 99, since the box is limited to two characters and
                // TrackTextBox_KeyPress lets only digits through.
                if (byte.TryParse(trackNumber, out track)) return track;

                return null;
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                TrackTextBox.Text = value == null ? null : value.Value.ToString();
            }
        }

        [DefaultValue(null)]
        [Category("ID3 Tag")]
        [Description("The genre")]
        public string Genre
        {
            get
            {
                if (GenreComboBox.InvokeRequired)
                    return InvokeText(GenreComboBox).Trim().ReplaceInvalidFileCharacters();
                
                return GenreComboBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                GenreComboBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Gets the total time in milliseconds.
        /// </summary>
        /// <value>The total time_ in milliseconds.</value>
        public TimeSpan? TotalTime_Milliseconds { get; set; }

        /// <summary>
        /// Gets the year of the cratition.
        /// </summary>
        /// <value>The year of the cratition.</value>
        [Category("ID3 Tag")]
        [Description("The composit year")]
        [DefaultValue(null)]
        public int? Year
        {
            get
            {
                // ReplaceInvalidFileCharacters runs before the trim here, while the other getters
                // trim first. There is no range check, so with the four-character limit "0" to
                // "9999" all parse. Example: "1999" gives 1999, and "" gives null.
                string year = YearTextBox.InvokeRequired ? InvokeText(YearTextBox).ReplaceInvalidFileCharacters() : YearTextBox.Text.ReplaceInvalidFileCharacters();
                int y;

                if (int.TryParse(year.Trim(), out y)) return y;

                return null;
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                YearTextBox.Text = value == null ? null : value.Value.ToString();
            }
        }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <value>The comment.</value>
        [Category("ID3 Tag")]
        [Description("The ID3 title comment")]
        [DefaultValue(null)]
        public string Comment
        {
            get
            {
                if (CommentTextBox.InvokeRequired)
                    return InvokeText(CommentTextBox).Trim().ReplaceInvalidFileCharacters();

                return CommentTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // Do not call it from a different thread then then one the control has been created on!
                CommentTextBox.Text = value == null ? null : value.Trim();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the ID3 tags are read only.
        /// </summary>
        /// <value><c>true</c> if read only, otherwise, <c>false</c>.</value>
        [Category("Layout")]
        [Description("Gets or sets a value indicating whether the ID3 tags are read only.")]
        [DefaultValue(true)]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                // Applied at once to every editable field. SetWarning is not called here, so
                // highlights are refreshed by the next text change or show call.
                _readOnly = value;
                SetReadOnlyMode();
            }
        }

        public bool AllID3TagAvailable
        {
            get
            {
                // Reads through the properties, so whitespace-only text counts as missing here.
                // SetWarning only checks for empty text, so it does not flag such a field.
                return !Album.IsNullOrTrimmedEmpty() && !Artist.IsNullOrTrimmedEmpty() &&
                        !Title.IsNullOrTrimmedEmpty() && !Genre.IsNullOrTrimmedEmpty();

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the field of artist, title, album and genre 
        /// are should be displayed with warnig when the corresponding field in the ID3 tags are empty.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a red border behind an empty ID3 tag field.")]
        [DefaultValue(false)]
        public bool WarningIfNoneTagInfo
        {
            get
            {
                return _warningIfEmpty;
            }
            set
            {
                // Applied at once, because the highlight colours are only recomputed here, on text
                // changes, and at the end of ShowID3Info.
                _warningIfEmpty = value;
                SetWarning();
            }
        }

        /// <summary>
        /// Gets a value indicating whether ID3 tag(s) found or been created.
        /// </summary>
        /// <value><c>true</c> if this ID3 tag contains ID3v1, ID3v2 or QTReader tag(s); otherwise, <c>false</c>.</value>
        /// <remarks>Useful to determine whether media file contains ID3 tag(s).</remarks>
        public bool ID3TagFound { get; private set; }

        /// <summary>
        /// Gets the file path from which ID3Info is read.
        /// </summary>
        public string FilePath { get; private set; }

        #endregion

        #region ID3 info of the file

        /// <summary>
        /// The ID3 tag of the media file.
        /// </summary>
        /// <remarks>Is <see langword="null"/> if this media file have not got any ID3 tag(s) or do not contain ID3 tag at all.</remarks>
        public ID3Info Id3Info
        {
            get
            {
                // Loads lazily, and only when nothing is cached and FilePath names an existing
                // file. If the constructor throws, null is returned and the next read tries again.
                // If Load throws, the created object stays cached and is returned without a retry.
                if (_id3Info == null && File.Exists(FilePath))
                {
                    try
                    {
                        _id3Info = new ID3Info(this, FilePath, false);
                        _id3Info.Load();
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(this, TraceLevel.Error, exception, Strings.CannotReadID3Tags);
                    }
                }
                return _id3Info;
            }
            private set 
            {
                // Disposes only when the value is cleared to null. Assigning another instance over
                // a cached one does not dispose the old one.
                if (value == null && _id3Info != null)
                {
                    _id3Info.Dispose();
                }
                _id3Info = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ID3InfoControl"/> class.
        /// </summary>
        public ID3InfoControl()
        {
            InitializeComponent();

            SetCultureTexts(null, EventArgs.Empty);
            // Matches DefaultValue(true) on ReadOnly. Going through the setter also disables the
            // fields at once.
            ReadOnly = true; // Set default...
            // Genre list comes from ID3Base.Genres. Free text can still be typed, since the combo
            // box is not a drop-down list.
            GenreComboBox.DataSource = ID3Lib.ID3Base.Genres; // Get genres
            GenreComboBox.Sorted = true; // Set sorted...
        }

        #endregion

        #region Initialize
        /// <summary>
        /// Subscribes to the culture changes of the frame and sets the culture texts.
        /// </summary>
        public void Initialize(Frame frame)
        {
            // Each call adds another handler. Texts are set at once, so they match the current
            // culture before any change is raised.
            frame.CultureChanged += new EventHandler(SetCultureTexts);
            SetCultureTexts(null, EventArgs.Empty);
        }

        #endregion

        #region ShowID3Info

        /// <summary>
        /// Shows the corresponding file ID3 info.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <remarks>The found ID3 tag - if any is assigned to the ID3InfoControl.Id3Info property.</remarks>
        public void ShowID3Info(string filePath)
        {
            ShowID3Info(filePath, true);
        }

        /// <summary>
        /// Shows the corresponding file ID3 info.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <remarks>The found ID3 tag - if any is assigned to the ID3InfoControl.ID3Info property.</remarks>
        /// <param name="readOnly">if set to <c>true</c> tag info are readonly; otherwise, <c>false</c>.</param>
        public void ShowID3Info(string filePath, bool readOnly)
        {
            ShowID3Info(filePath, readOnly, false);
        }

        /// <summary>
        /// Shows the corresponding file ID3 info.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <param name="warningIfNoneTagInfo">if set to <c>true</c> a red border behind the ID3 tag field if info is missing.</param>
        /// <remarks>The found ID3 tag - if any is assigned to the ID3InfoControl.ID3Info property.</remarks>
        public void ShowID3Info(string filePath, bool readOnly, bool warningIfNoneTagInfo)
        {
            // FilePath must be set before the first read of Id3Info below, because that read loads
            // whatever FilePath names.
            FilePath = filePath;
            ReadOnly = readOnly;
            WarningIfNoneTagInfo = warningIfNoneTagInfo;

            // Any cached tag object is dropped here, even one just loaded by this read, so the
            // read at the next check loads FilePath afresh.
            if (Id3Info != null)
            {
                try
                {
                    Id3Info.Dispose();
                }
                catch (Exception exception)
                {
                    // Dispose errors can be ignored...
                    Trace.WriteLine(null, TraceLevel.Warning, exception, "ID3InfoControl: error on disposing ID3Info object in ShowID3Info method.");
                }
                Id3Info = null;
            }

            ResetControl();
            TotalTime_Milliseconds = null;

            if (Id3Info != null)
            {
                try
                {
                    // Order sets precedence. ID3v2 fills every field, ID3v1 only fills fields that
                    // are still empty, and QTReader then overwrites every field. With all three
                    // present, QTReader wins.
                    try
                    {
                        // Get the ID3 info (ID3v2Info, ID3v1Info and then from the QTInfo)
                        if (Id3Info.ID3v2Info.HaveTag)
                        {
                            // Get ID3 tag information
                            AlbumTextBox.Text = Id3Info.ID3v2Info.Album;
                            ArtistTextBox.Text = Id3Info.ID3v2Info.Artist;
                            CommentTextBox.Text = Id3Info.ID3v2Info.Comment;
                            GenreComboBox.Text = Id3Info.ID3v2Info.Genre;
                            TitleTextBox.Text = Id3Info.ID3v2Info.Title;
                            TrackTextBox.Text = Id3Info.ID3v2Info.TrackNumber.ToString();
                            YearTextBox.Text = Id3Info.ID3v2Info.YearAsString;
                            TotalTime_Milliseconds = Id3Info.ID3v2Info.TotalTime_Milliseconds;
                        }
                        if (Id3Info.ID3v1Info.HaveTag)
                        {
                            // Get empty ID3 tag information
                            if (AlbumTextBox.Text.IsNullOrTrimmedEmpty()) AlbumTextBox.Text = Id3Info.ID3v1Info.Album;
                            if (ArtistTextBox.Text.IsNullOrTrimmedEmpty()) ArtistTextBox.Text = Id3Info.ID3v1Info.Artist;
                            if (CommentTextBox.Text.IsNullOrTrimmedEmpty()) CommentTextBox.Text = Id3Info.ID3v1Info.Comment;
                            if (GenreComboBox.Text.IsNullOrTrimmedEmpty()) GenreComboBox.Text = Id3Info.ID3v1Info.Genre;
                            if (TitleTextBox.Text.IsNullOrTrimmedEmpty()) TitleTextBox.Text = Id3Info.ID3v1Info.Title;
                            if (TrackTextBox.Text.IsNullOrTrimmedEmpty()) TrackTextBox.Text = Id3Info.ID3v1Info.TrackNumber.ToString();
                            if (YearTextBox.Text.IsNullOrTrimmedEmpty()) YearTextBox.Text = Id3Info.ID3v1Info.YearAsString;
                            // The total time from ID3v1 is only used when none has been taken yet.
                            if (!TotalTime_Milliseconds.HasValue) TotalTime_Milliseconds = Id3Info.ID3v1Info.TotalTime_Milliseconds;
                        }
                        if (Id3Info.QTReader.HaveTag)
                        {
                            // Get QTReader information
                            AlbumTextBox.Text = Id3Info.QTReader.Album;
                            ArtistTextBox.Text = Id3Info.QTReader.Artist;
                            CommentTextBox.Text = Id3Info.QTReader.Comment;
                            GenreComboBox.Text = Id3Info.QTReader.Genre;
                            TitleTextBox.Text = Id3Info.QTReader.Title;
                            TrackTextBox.Text = Id3Info.QTReader.TrackNumber.ToString();
                            YearTextBox.Text = Id3Info.QTReader.YearAsString;
                            TotalTime_Milliseconds = Id3Info.QTReader.TotalTime_Milliseconds;
                        }

                        // True if any of the three readers found a tag. Otherwise all fields are
                        // cleared.
                        ID3TagFound = Id3Info.ID3v1Info.HaveTag || Id3Info.ID3v2Info.HaveTag || Id3Info.QTReader.HaveTag;

                        if (!ID3TagFound) ResetControl();
                    }
                    catch(Exception exception)
                    {
                        // First parameter can be null because owner will not used when display
                        Trace.WriteLine(null, TraceLevel.Error, exception);

                        ResetControl();
                    }
                }
                finally
                {
                    // The tag object is only needed while fields are copied, so it is disposed
                    // once they are filled or cleared.
                    Id3Info = null;
                }
            }
            else
            {
                ResetControl();
            }

            // Texts were just replaced or cleared, and the highlight depends on them, so both are
            // applied again after loading.
            SetReadOnlyMode();
            SetWarning();
        }

        public void ShowID3Info(IMediaData mediaData, string filePath, bool readOnly, bool warningIfNoneTagInfo)
        {
            FilePath = filePath;
            ReadOnly = readOnly;
            WarningIfNoneTagInfo = warningIfNoneTagInfo;

            // Drops and disposes any cached tag object, so the fields come only from mediaData. A
            // later read of Id3Info can still load lazily from FilePath if that file exists.
            Id3Info = null;

            try
            {
                // Get the ID3 info
                AlbumTextBox.Text = mediaData.Album;
                ArtistTextBox.Text = mediaData.Artist;
                CommentTextBox.Text = mediaData.Comment;
                // Genre is shown only when GetGenre() returns non-null. Otherwise the box is
                // cleared.
                GenreComboBox.Text = mediaData.GetGenre() == null ? null : mediaData.Genre;
                TitleTextBox.Text = mediaData.Title;
                // A null track number or year leaves the box empty instead of showing text.
                TrackTextBox.Text = mediaData.TrackNumber == null ? null : mediaData.TrackNumber.ToString();
                YearTextBox.Text = mediaData.Year == null ? null : mediaData.Year.Value.ToString();
                TotalTime_Milliseconds = mediaData.TotalTime_Milliseconds;
            }
            catch (Exception exception)
            {
                // First parameter can be null because owner will not used when display
                Trace.WriteLine(null, TraceLevel.Error, exception);

                ResetControl();
            }

            SetReadOnlyMode();
            SetWarning();
        }

        #endregion

        #region Control events

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            SetWarning();
        }

        private static void TrackTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            char[] acceptedKeys = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

            // Character 8 is backspace, so deleting still works. Every other non-digit key is
            // swallowed. Digits that are pasted or set in code bypass this check.
            if (e.KeyChar != 8 && !Array.Exists(acceptedKeys, delegate(char ch)
            {
                return ch == e.KeyChar;
            }))
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Localization

        /// <summary>
        /// Sets the culture texts.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            // The trailing "*" matches the "* optional" label. Track, year and comment are the
            // optional fields. The unstarred ones are those that SetWarning highlights.
            TrackLabel.Text = Strings.Track + "*";
            TitleLabel.Text = Strings.Title;
            ArtistLabel.Text = Strings.Artist;
            AlbumLabel.Text = Strings.Album;
            GenreLabel.Text = Strings.Genre;
            YearLabel.Text = Strings.Year + "*";
            CommentLabel.Text = Strings.Comment + "*";
            ID3v1GroupBox.Text = Strings.SongDescription;
        }

        #endregion

        #region Helper methods

        private void ResetControl()
        {
            // Clearing Id3Info disposes any cached tag object. TotalTime_Milliseconds is not
            // cleared here.
            Id3Info = null;
            AlbumTextBox.Text = null;
            ArtistTextBox.Text = null;
            CommentTextBox.Text = null;
            GenreComboBox.Text = null;
            TitleTextBox.Text = null;
            TrackTextBox.Text = null;
            YearTextBox.Text = null;
        }

        private void SetReadOnlyMode()
        {
            // Uses Enabled, not TextBox.ReadOnly, so in read-only mode the fields are greyed out
            // and cannot take focus.
            AlbumTextBox.Enabled = !ReadOnly;
            ArtistTextBox.Enabled = !ReadOnly;
            CommentTextBox.Enabled = !ReadOnly;
            GenreComboBox.Enabled = !ReadOnly;
            TitleTextBox.Enabled = !ReadOnly;
            TrackTextBox.Enabled = !ReadOnly;
            YearTextBox.Enabled = !ReadOnly;
        }

        private void SetWarning()
        {
            // Only album, artist, genre and title are highlighted. These are the same four that
            // AllID3TagAvailable requires. Highlighting only happens when warnings are on and the
            // fields are editable.
            AlbumTextBox.BackColor = WarningIfNoneTagInfo && !ReadOnly && String.IsNullOrEmpty(AlbumTextBox.Text) ? Color.DarkOrange : SystemColors.Window;
            ArtistTextBox.BackColor = WarningIfNoneTagInfo && !ReadOnly && String.IsNullOrEmpty(ArtistTextBox.Text) ? Color.DarkOrange : SystemColors.Window;
            GenreComboBox.BackColor = WarningIfNoneTagInfo && !ReadOnly && String.IsNullOrEmpty(GenreComboBox.Text) ? Color.DarkOrange : SystemColors.Window;
            TitleTextBox.BackColor = WarningIfNoneTagInfo && !ReadOnly && String.IsNullOrEmpty(TitleTextBox.Text) ? Color.DarkOrange : SystemColors.Window;
        }

        private static Control InvokeControl(Control control)
        {
            if (control.InvokeRequired)
            {
                // Invoke runs this method again on the UI thread, where InvokeRequired is false,
                // so the same control instance comes back.
                return (Control)control.Invoke(new Func<Control, Control>(InvokeControl), control);
            }
            return control;
        }

        private static string InvokeText(Control control)
        {
            if (control.InvokeRequired)
            {
                return (string)control.Invoke(new Func<Control, string>(InvokeText), control);
            }
            return control.Text;
        }

        #endregion
    }
}
