/*
 * Shows the tag data of one audio file in the editor fields built by InitializeComponent and hands
 * the edited values back through the IID3 properties. ShowID3Info either reads the file through a
 * lazily created ID3Info reader, merging its ID3v2, ID3v1 and QTReader parts, or copies an
 * IMediaData object, and both paths dispose the reader before returning. The ReadOnly and
 * WarningIfNoneTagInfo flags drive SetReadOnlyMode and SetWarning, and each editor's TextChanged
 * reruns SetWarning. Property getters called off the UI thread read the control text through
 * InvokeText.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using ID3Lib;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Resources;

// ReSharper disable once CheckNamespace
namespace Evrefen.IDeviceManager.Controls
{
    public partial class ID3InfoControl : BaseUserControl, IID3
    {
        #region +=== Constructors

        /// <summary>
        /// The order matters here: the controls must exist before SetCultureTexts writes their
        /// labels. ReadOnly = true disables every editor until a ShowID3Info call chooses
        /// otherwise. Binding the genre list to ID3Base.Genres gives the combo box's suggest-append
        /// autocomplete items to match.
        /// </summary>
        public ID3InfoControl()
        {
            InitializeComponent();
            SetCultureTexts(null, EventArgs.Empty);

            ReadOnly = true;
            GenreComboBox.DataSource = ID3Base.Genres;
            GenreComboBox.Sorted = true;
        }

        #endregion

        #region +=== Fields

        /// <summary>
        /// Backing stores for ReadOnly and WarningIfNoneTagInfo; their setters also refresh the
        /// editors.
        /// </summary>
        private bool _readOnly;
        private bool _warningIfEmpty;
        /// <summary>
        /// Reader for FilePath, created on demand by Id3Info and set back to null by
        /// DisposeID3InfoObject.
        /// </summary>
        private ID3Info _id3Info;

        #endregion

        #region +=== Properties

        /// <summary>
        /// The getter trims the text and passes it through ReplaceInvalidFileCharacters,
        /// marshalling to the UI thread through InvokeText when called from another thread. The
        /// setter trims, and null clears the box. Title, Artist, Genre and Comment follow the same
        /// pattern.
        /// </summary>
        [DefaultValue(null)]
        [Description("The album")]
        [Category("ID3 Tag")]
        public string Album
        {
            get
            {
                if (AlbumTextBox.InvokeRequired)
                    return (InvokeText(AlbumTextBox)).Trim().ReplaceInvalidFileCharacters();

                return AlbumTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                AlbumTextBox.Text = value == null ? null : value.Trim();
            }
        }


        /// <summary>
        /// Reads and writes ArtistTextBox, the same box as Artist, so both properties always hold
        /// the same value.
        /// </summary>
        [DefaultValue(null)]
        [Description("The album artist")]
        [Category("ID3 Tag")]
        public string AlbumArtist
        {
            get
            {
                if (ArtistTextBox.InvokeRequired)
                    return (InvokeText(ArtistTextBox)).Trim().ReplaceInvalidFileCharacters();

                return ArtistTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                ArtistTextBox.Text = value == null ? null : value.Trim();
            }
        }
        [DefaultValue(null)]
        [Description("The artist")]
        [Category("ID3 Tag")]
        public string Artist
        {
            get
            {
                if (ArtistTextBox.InvokeRequired)
                    return (InvokeText(ArtistTextBox)).Trim().ReplaceInvalidFileCharacters();

                return ArtistTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                ArtistTextBox.Text = value == null ? null : value.Trim();
            }
        }

        [DefaultValue(null)]
        [Description("The title")]
        [Category("ID3 Tag")]
        public string Title
        {
            get
            {
                if (TitleTextBox.InvokeRequired)
                    return (InvokeText(TitleTextBox)).Trim().ReplaceInvalidFileCharacters();

                return TitleTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                TitleTextBox.Text = value == null ? null : value.Trim();
            }
        }


        /// <summary>
        /// Returns null when the cleaned text does not parse as a byte. With MaxLength 2 and the
        /// digit-only key filter, a typed value is 0 to 99: "07" gives 7, and an empty box gives
        /// null.
        /// </summary>
        [DefaultValue(null)]
        [Description("The track")]
        [Category("ID3 Tag")]
        public byte? TrackNumber
        {
            get
            {
                var text = (TrackTextBox.InvokeRequired ? InvokeText(TrackTextBox).Trim().ReplaceInvalidFileCharacters() : TrackTextBox.Text.Trim().ReplaceInvalidFileCharacters());
                byte number;
                if (!byte.TryParse(text, out number))
                    return null;

                return number;
            }
            set
            {
                // Uses the current culture's ToString, while ShowID3Info writes tag numbers with
                // the invariant culture.
                TrackTextBox.Text = value.HasValue ? value.Value.ToString() : null;
            }
        }
        [DefaultValue(null)]
        [Description("The genre")]
        [Category("ID3 Tag")]
        public string Genre
        {
            get
            {
                if (GenreComboBox.InvokeRequired)
                    return (InvokeText(GenreComboBox)).Trim().ReplaceInvalidFileCharacters();

                return GenreComboBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                GenreComboBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Play length from the last ShowID3Info call, or null when no source gave one; no field
        /// displays it.
        /// </summary>
        public TimeSpan? TotalTime_Milliseconds { get; set; }

        /// <summary>
        /// Cleans, then trims, then parses as int: "1999" gives 1999, while blank or non-numeric
        /// text gives null. The box holds at most 4 characters.
        /// </summary>
        [DefaultValue(null)]
        [Description("The composit year")]
        [Category("ID3 Tag")]
        public int? Year
        {
            get
            {
                int year;
                var text = (YearTextBox.InvokeRequired ? InvokeText(YearTextBox).ReplaceInvalidFileCharacters() : YearTextBox.Text.ReplaceInvalidFileCharacters()).Trim();
                if (!int.TryParse(text, out year))
                    return null;

                return year;
            }
            set
            {
                YearTextBox.Text = value.HasValue ? value.Value.ToString() : null;
            }
        }

        [DefaultValue(null)]
        [Description("The ID3 title comment")]
        [Category("ID3 Tag")]
        public string Comment
        {
            get
            {
                if (CommentTextBox.InvokeRequired)
                    return (InvokeText(CommentTextBox)).Trim().ReplaceInvalidFileCharacters();

                return CommentTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                CommentTextBox.Text = value == null ? null : value.Trim();
            }
        }

        /// <summary>
        /// Setting it at once enables or disables all seven editors through SetReadOnlyMode.
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets or sets a value indicating whether the ID3 tags are read only.")]
        [Category("Layout")]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;
                SetReadOnlyMode();
            }
        }

        /// <summary>
        /// True only when none of album, artist, title and genre passes IsNullOrTrimmedEmpty.
        /// Track, year and comment, whose labels carry the optional asterisk, are not checked.
        /// </summary>
        public bool AllID3TagAvailable
        {
            get
            {
                return (!Album.IsNullOrTrimmedEmpty() && !Artist.IsNullOrTrimmedEmpty() && !Title.IsNullOrTrimmedEmpty() && !Genre.IsNullOrTrimmedEmpty());
            }
        }

        /// <summary>
        /// Setting it recolors the four checked fields at once through SetWarning.
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets or sets a red border behind an empty ID3 tag field.")]
        [Category("Behavior")]
        public bool WarningIfNoneTagInfo
        {
            get
            {
                return _warningIfEmpty;
            }
            set
            {
                _warningIfEmpty = value;
                SetWarning();
            }
        }

        /// <summary>
        /// True after a ShowID3Info file read found an ID3v1, ID3v2 or QTReader tag.
        /// </summary>
        public bool ID3TagFound { get; private set; }

        public string FilePath { get; private set; }

        /// <summary>
        /// Opens and loads the reader on the first read while the field is null and
        /// File.Exists(FilePath) is true. For a null or missing path the result stays null. After
        /// DisposeID3InfoObject clears the field, the next read opens the file again.
        /// </summary>
        public ID3Info Id3Info
        {
            get
            {
                if (_id3Info == null && File.Exists(FilePath))
                {
                    _id3Info = new ID3Info(this, FilePath, false);
                    _id3Info.Load();
                }

                return _id3Info;
            }
            // Assigning null disposes the current reader before dropping it.
            private set
            {
                if (value == null && _id3Info != null)
                {
                    _id3Info.Dispose();
                }

                _id3Info = value;
            }
        }

        #endregion

        #region +=== Events

        /// <summary>
        /// Subscribes to the frame's CultureChanged so labels follow later language switches, then
        /// applies the current texts once. Each call adds another subscription.
        /// </summary>
        public void Initialize(Frame frame)
        {
            frame.CultureChanged += SetCultureTexts;
            SetCultureTexts(null, EventArgs.Empty);
        }

        /// <summary>
        /// Defaults to read-only with no empty-field warning.
        /// </summary>
        public bool ShowID3Info(string filePath)
        {
            return ShowID3Info(filePath, true);
        }
        public bool ShowID3Info(string filePath, bool readOnly)
        {
            return ShowID3Info(filePath, readOnly, false);
        }

        /// <summary>
        /// Returns false only when creating or loading the reader throws, and an IOException is
        /// logged with the path. Errors while copying tag values are logged inside, clear the
        /// fields and still return true. A missing file also returns true, with empty fields.
        /// </summary>
        public bool ShowID3Info(string filePath, bool readOnly, bool warningIfNoneTagInfo)
        {
            // Setting ReadOnly and WarningIfNoneTagInfo already runs SetReadOnlyMode and
            // SetWarning; the finally block repeats both after the fields change.
            FilePath = filePath;
            ReadOnly = readOnly;
            WarningIfNoneTagInfo = warningIfNoneTagInfo;
            // Drop any previous reader and the previous file's values first: the Id3Info getter
            // builds a new one only while the field is null, so without this the new FilePath
            // would never be loaded.
            ResetControl();
            // ResetControl leaves the play length alone, so it is cleared here.
            TotalTime_Milliseconds = null;

            try
            {
                // The first access creates and loads the reader, so file errors surface here and
                // reach the outer handlers.
                if (Id3Info != null)
                {
                    try
                    {
                        // ID3v2 values are written first and fill every field, empty values
                        // included.
                        if (Id3Info.ID3v2Info.HaveTag)
                        {
                            AlbumTextBox.Text = Id3Info.ID3v2Info.Album;
                            ArtistTextBox.Text = Id3Info.ID3v2Info.Artist;
                            CommentTextBox.Text = Id3Info.ID3v2Info.Comment;
                            GenreComboBox.Text = Id3Info.ID3v2Info.Genre;
                            TitleTextBox.Text = Id3Info.ID3v2Info.Title;
                            TrackTextBox.Text = (Id3Info.ID3v2Info.TrackNumber.HasValue ? Id3Info.ID3v2Info.TrackNumber.Value.ToString(CultureInfo.InvariantCulture) : null);
                            YearTextBox.Text = Id3Info.ID3v2Info.YearAsString;
                            TotalTime_Milliseconds = Id3Info.ID3v2Info.TotalTime_Milliseconds;
                        }
                        // ID3v1 fills only fields still blank. For a file with both tags, a
                        // non-empty ID3v2 title wins, and an empty one falls back to the ID3v1
                        // title.
                        if (Id3Info.ID3v1Info.HaveTag)
                        {
                            if (AlbumTextBox.Text.IsNullOrTrimmedEmpty())
                                AlbumTextBox.Text = Id3Info.ID3v1Info.Album;
                            if (ArtistTextBox.Text.IsNullOrTrimmedEmpty())
                                ArtistTextBox.Text = Id3Info.ID3v1Info.Artist;
                            if (CommentTextBox.Text.IsNullOrTrimmedEmpty())
                                CommentTextBox.Text = Id3Info.ID3v1Info.Comment;
                            if (GenreComboBox.Text.IsNullOrTrimmedEmpty())
                                GenreComboBox.Text = Id3Info.ID3v1Info.Genre;
                            if (TitleTextBox.Text.IsNullOrTrimmedEmpty())
                                TitleTextBox.Text = Id3Info.ID3v1Info.Title;
                            if (TrackTextBox.Text.IsNullOrTrimmedEmpty())
                                TrackTextBox.Text = (Id3Info.ID3v1Info.TrackNumber.HasValue ? Id3Info.ID3v1Info.TrackNumber.Value.ToString(CultureInfo.InvariantCulture) : null);
                            if (YearTextBox.Text.IsNullOrTrimmedEmpty())
                                YearTextBox.Text = Id3Info.ID3v1Info.YearAsString;
                            if (TotalTime_Milliseconds.HasValue == false)
                                TotalTime_Milliseconds = Id3Info.ID3v1Info.TotalTime_Milliseconds;
                        }
                        // QTReader values overwrite every field, empty ones included, so when it
                        // has a tag it takes precedence over both ID3 versions.
                        if (Id3Info.QTReader.HaveTag)
                        {
                            AlbumTextBox.Text = Id3Info.QTReader.Album;
                            ArtistTextBox.Text = Id3Info.QTReader.Artist;
                            CommentTextBox.Text = Id3Info.QTReader.Comment;
                            GenreComboBox.Text = Id3Info.QTReader.Genre;
                            TitleTextBox.Text = Id3Info.QTReader.Title;
                            TrackTextBox.Text = (Id3Info.QTReader.TrackNumber.HasValue ? Id3Info.QTReader.TrackNumber.Value.ToString(CultureInfo.InvariantCulture) : null);
                            YearTextBox.Text = Id3Info.QTReader.YearAsString;
                            TotalTime_Milliseconds = Id3Info.QTReader.TotalTime_Milliseconds;
                        }
                        // A file with no tag of any kind leaves the control cleared.
                        ID3TagFound = (Id3Info.ID3v1Info.HaveTag || Id3Info.ID3v2Info.HaveTag || Id3Info.QTReader.HaveTag);
                        if (!ID3TagFound)
                        {
                            ResetControl();
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Trace.WriteLine(null, TraceLevel.Error, ex);
                        ResetControl();
                    }
                    finally
                    {
                        // Runs on success and on failure, so the reader lives only for this call.
                        DisposeID3InfoObject();
                    }
                }
                else
                {
                    ResetControl();
                }
            }
            catch (IOException ex)
            {
                Common.Trace.WriteLine(this, TraceLevel.Error, ex, Strings.FileIOException.FormatPlaceHolders(FilePath, ex.Message));
                return false;
            }
            catch (Exception ex)
            {
                Common.Trace.WriteLine(this, TraceLevel.Error, ex, Strings.CannotReadID3Tags);
                return false;
            }
            finally
            {
                // Set the backcolor for empty ID3 tag fields.
                SetReadOnlyMode();
                SetWarning();
            }

            return true;
        }

        /// <summary>
        /// Fills the fields from media data already loaded instead of reading the file, and
        /// FilePath is only stored. Any reader left from before is disposed first. On an exception
        /// the fields are cleared and false is returned; the property setters above have already
        /// applied the mode and colors.
        /// </summary>
        public bool ShowID3Info(IMediaData mediaData, string filePath, bool readOnly, bool warningIfNoneTagInfo)
        {
            FilePath = filePath;
            ReadOnly = readOnly;
            WarningIfNoneTagInfo = warningIfNoneTagInfo;
            DisposeID3InfoObject();

            try
            {
                AlbumTextBox.Text = mediaData.Album;
                ArtistTextBox.Text = mediaData.Artist;
                CommentTextBox.Text = mediaData.Comment;
                // Takes Genre only when GetGenre() returns a non-null value; otherwise the box is
                // cleared.
                GenreComboBox.Text = (mediaData.GetGenre() == null ? null : mediaData.Genre);
                TitleTextBox.Text = mediaData.Title;
                TrackTextBox.Text = (mediaData.TrackNumber.HasValue ? mediaData.TrackNumber.ToString() : null);
                YearTextBox.Text = (mediaData.Year.HasValue ? mediaData.Year.Value.ToString() : null);
                TotalTime_Milliseconds = mediaData.TotalTime_Milliseconds;
            }
            catch (Exception ex)
            {
                Common.Trace.WriteLine(null, TraceLevel.Error, ex);
                ResetControl();
                return false;
            }

            // Set the backcolor for empty ID3 tag fields.
            SetReadOnlyMode();
            SetWarning();

            return true;
        }

        /// <summary>
        /// Wired to all seven editors, so the warning color follows typing and every change the
        /// code makes to the text.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Set the backcolor for empty ID3 tag fields.
            SetWarning();
        }

        /// <summary>
        /// Lets only digits and backspace (char 8) through by marking every other key as handled.
        /// </summary>
        private static void TrackTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            var digits = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            if (e.KeyChar != 8 && !Array.Exists(digits, ch => ch == e.KeyChar))
                e.Handled = true;
        }

        #endregion

        #region +=== Private methods

        /// <summary>
        /// Rebuilds every label from the Strings resources. The asterisk marks track, year and
        /// comment as the optional fields that the "* optional" label explains. The signature
        /// matches the CultureChanged event.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            TrackLabel.Text = Strings.Track + "*";
            TitleLabel.Text = Strings.Title;
            ArtistLabel.Text = Strings.Artist;
            AlbumLabel.Text = Strings.Album;
            GenreLabel.Text = Strings.Genre;
            YearLabel.Text = Strings.Year + "*";
            CommentLabel.Text = Strings.Comment + "*";

            ID3v1GroupBox.Text = Strings.SongDescription;
        }

        /// <summary>
        /// Disposes the reader and blanks all seven editors. Each blanking raises TextChanged and
        /// so runs SetWarning. TotalTime_Milliseconds is not touched.
        /// </summary>
        private void ResetControl()
        {
            DisposeID3InfoObject();

            AlbumTextBox.Text = null;
            ArtistTextBox.Text = null;
            CommentTextBox.Text = null;
            GenreComboBox.Text = null;
            TitleTextBox.Text = null;
            TrackTextBox.Text = null;
            YearTextBox.Text = null;
        }

        /// <summary>
        /// Disabling the editors, rather than only locking them, keeps a read-only control from
        /// being focused or edited at all.
        /// </summary>
        private void SetReadOnlyMode()
        {
            AlbumTextBox.Enabled = !ReadOnly;
            ArtistTextBox.Enabled = !ReadOnly;
            CommentTextBox.Enabled = !ReadOnly;
            GenreComboBox.Enabled = !ReadOnly;
            TitleTextBox.Enabled = !ReadOnly;
            TrackTextBox.Enabled = !ReadOnly;
            YearTextBox.Enabled = !ReadOnly;
        }

        /// <summary>
        /// Only album, artist, genre and title are colored, and only when warnings are on and the
        /// control is editable. With both conditions met, an empty Title box turns DarkOrange; with
        /// ReadOnly true it keeps the window color. The test is string.IsNullOrEmpty, so a field
        /// holding only spaces is not flagged.
        /// </summary>
        private void SetWarning()
        {
            AlbumTextBox.BackColor = (WarningIfNoneTagInfo && !ReadOnly && string.IsNullOrEmpty(AlbumTextBox.Text) ? Color.DarkOrange : SystemColors.Window);
            ArtistTextBox.BackColor = (WarningIfNoneTagInfo && !ReadOnly && string.IsNullOrEmpty(ArtistTextBox.Text) ? Color.DarkOrange : SystemColors.Window);
            GenreComboBox.BackColor = (WarningIfNoneTagInfo && !ReadOnly && string.IsNullOrEmpty(GenreComboBox.Text) ? Color.DarkOrange : SystemColors.Window);
            TitleTextBox.BackColor = (WarningIfNoneTagInfo && !ReadOnly && string.IsNullOrEmpty(TitleTextBox.Text) ? Color.DarkOrange : SystemColors.Window);
        }

        /// <summary>
        /// Returns the control itself, re-entering on the UI thread through Invoke when needed.
        /// </summary>
        private static Control InvokeControl(Control control)
        {
            if (control.InvokeRequired)
                return (Control)control.Invoke(new Func<Control, Control>(InvokeControl), control);
            return control;
        }

        /// <summary>
        /// Invoke blocks the calling thread until the UI thread has read Text, so getters called
        /// from a worker thread return the current value. The UI thread must be processing messages
        /// for the call to return.
        /// </summary>
        private static string InvokeText(Control control)
        {
            return (string)control.Invoke(new Func<string>(() => control.Text));
        }

        #endregion

        /// <summary>
        /// Failures while disposing are logged as warnings and swallowed. The field is nulled
        /// either way, so the next Id3Info read opens a new reader.
        /// </summary>
        private void DisposeID3InfoObject()
        {
            if (_id3Info != null)
            {
                try
                {
                    _id3Info.Dispose();
                }
                catch (Exception ex)
                {
                    Common.Trace.WriteLine(null, TraceLevel.Warning, ex, "ID3InfoControl: error on disposing ID3Info object in ShowID3Info method.");
                }
                _id3Info = null;
            }
        }
    }
}
