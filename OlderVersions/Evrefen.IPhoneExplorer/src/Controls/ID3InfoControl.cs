/*
 * A WinForms user control that shows a song's track, title, artist, album, genre, year and comment
 * in editable fields, filled either from a tag reader opened on a file or from a MediaData object.
 * The file-path ShowID3Info stores FilePath, lets the lazy Id3Info getter open and load a reader,
 * and merges its ID3v2, ID3v1 and QTReader sections into the fields before dropping the reader.
 * The public tag properties read the fields back, marshalling to the UI thread through InvokeText
 * when needed, and trim and clean the text. After every load, and whenever ReadOnly or
 * WarningIfNoneTagInfo change, SetReadOnlyMode enables or disables the fields and SetWarning
 * colours empty required fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ID3Lib;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib.Data;
using Evrefen.IPhoneLib.Dll;
using Evrefen.IPhoneLib.DataContracts;
using Evrefen.IPhoneExplorer.Helpers;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// Exposes the edited tag values through the IID3 properties; the text boxes are the only store
    /// for them, so every getter reads live control text.
    /// </summary>
    public class ID3InfoControl : Evrefen.IPhoneExplorer.BaseUserControl, IID3
    {
        #region Fields

        /// <summary>
        /// Backing value for ReadOnly; the constructor sets it to true, so a new control starts
        /// with all fields disabled.
        /// </summary>
        private bool _readOnly;
        private bool _warningIfEmpty;
        /// <summary>
        /// Reader held only while ShowID3Info is filling the fields; it is cleared in a finally
        /// block, so between loads it is normally null.
        /// </summary>
        private ID3Info _id3Info;

        private IContainer components;
        private GroupBox ID3v1GroupBox;
        private TextBox CommentTextBox;
        private TextBox YearTextBox;
        private TextBox AlbumTextBox;
        private TextBox ArtistTextBox;
        private TextBox TitleTextBox;
        private Label TrackLabel;
        private Label CommentLabel;
        private Label TitleLabel;
        private Label ArtistLabel;
        private Label GenreLabel;
        private Label YearLabel;
        private Label AlbumLabel;
        private TextBox TrackTextBox;
        private ComboBox GenreComboBox;
        /// <summary>
        /// Static footnote explaining the asterisks that SetCultureTexts appends to the optional
        /// field labels.
        /// </summary>
        private Label label1;

        #endregion

        #region Properties

        /// <summary>
        /// Album text, trimmed and passed through ReplaceInvalidFileCharacters on every read; the
        /// other string tag properties follow the same pattern.
        /// </summary>
        [Description("The album")]
        [Category("ID3 Tag")]
        [DefaultValue((string)null)]
        public string Album
        {
            get
            {
                // Off the UI thread the text is fetched through InvokeText, which blocks until the
                // owning thread returns it.
                if (this.AlbumTextBox.InvokeRequired)
                {
                    return InvokeText(this.AlbumTextBox).Trim().ReplaceInvalidFileCharacters();
                }

                return this.AlbumTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                // A null value is passed straight through, leaving the field blank; other values
                // are trimmed before display.
                this.AlbumTextBox.Text = value != null ? value.Trim() : null;
            }
        }

        /// <summary>
        /// Reads and writes the same artist box as Artist, so both properties always hold one
        /// value.
        /// </summary>
        [Description("The album artist")]
        [Category("ID3 Tag")]
        [DefaultValue((string)null)]
        public string AlbumArtist
        {
            get
            {
                if (this.ArtistTextBox.InvokeRequired)
                {
                    return InvokeText(this.ArtistTextBox).Trim().ReplaceInvalidFileCharacters();
                }

                return this.ArtistTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                this.ArtistTextBox.Text = value != null ? value.Trim() : null;
            }
        }

        [Category("ID3 Tag")]
        [DefaultValue((string)null)]
        [Description("The artist")]
        public string Artist
        {
            get
            {
                if (this.ArtistTextBox.InvokeRequired)
                {
                    return InvokeText(this.ArtistTextBox).Trim().ReplaceInvalidFileCharacters();
                }

                return this.ArtistTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                this.ArtistTextBox.Text = value != null ? value.Trim() : null;
            }
        }

        [Category("ID3 Tag")]
        [DefaultValue((string)null)]
        [Description("The title")]
        public string Title
        {
            get
            {
                if (this.TitleTextBox.InvokeRequired)
                {
                    return InvokeText(this.TitleTextBox).Trim().ReplaceInvalidFileCharacters();
                }

                return this.TitleTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                this.TitleTextBox.Text = value != null ? value.Trim() : null;
            }
        }

        /// <summary>
        /// Track number parsed from the track box; text that is not a whole number from 0 to 255
        /// gives null. Example: "07" gives 7, "" or "300" gives null.
        /// </summary>
        [Category("ID3 Tag")]
        [Description("The track")]
        [DefaultValue((string)null)]
        public byte? TrackNumber
        {
            get
            {
                string text = this.TrackTextBox.InvokeRequired
                    ? InvokeText(this.TrackTextBox).Trim().ReplaceInvalidFileCharacters()
                    : this.TrackTextBox.Text.Trim().ReplaceInvalidFileCharacters();

                byte track;
                // byte.TryParse rejects empty text, letters and values above 255, so none of these
                // throws.
                if (!byte.TryParse(text, out track))
                {
                    return null;
                }

                return track;
            }
            set
            {
                this.TrackTextBox.Text = value.HasValue ? value.Value.ToString() : null;
            }
        }

        [Description("The genre")]
        [Category("ID3 Tag")]
        [DefaultValue((string)null)]
        public string Genre
        {
            get
            {
                if (this.GenreComboBox.InvokeRequired)
                {
                    return InvokeText(this.GenreComboBox).Trim().ReplaceInvalidFileCharacters();
                }

                return this.GenreComboBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                this.GenreComboBox.Text = value != null ? value.Trim() : null;
            }
        }

        /// <summary>
        /// Duration taken from whichever tag source supplied it; no field displays it, and the
        /// file-path ShowID3Info clears it before each load.
        /// </summary>
        public TimeSpan? TotalTime_Milliseconds { get; set; }

        /// <summary>
        /// Year parsed as an int from the trimmed year box; "1999" gives 1999, while empty or
        /// non-numeric text gives null.
        /// </summary>
        [DefaultValue((string)null)]
        [Description("The composit year")]
        [Category("ID3 Tag")]
        public int? Year
        {
            get
            {
                string text = this.YearTextBox.InvokeRequired
                    ? InvokeText(this.YearTextBox).ReplaceInvalidFileCharacters()
                    : this.YearTextBox.Text.ReplaceInvalidFileCharacters();

                int year;
                if (!int.TryParse(text.Trim(), out year))
                {
                    return null;
                }

                return year;
            }
            set
            {
                this.YearTextBox.Text = value.HasValue ? value.Value.ToString() : null;
            }
        }

        [Description("The ID3 title comment")]
        [Category("ID3 Tag")]
        [DefaultValue((string)null)]
        public string Comment
        {
            get
            {
                if (this.CommentTextBox.InvokeRequired)
                {
                    return InvokeText(this.CommentTextBox).Trim().ReplaceInvalidFileCharacters();
                }

                return this.CommentTextBox.Text.Trim().ReplaceInvalidFileCharacters();
            }
            set
            {
                this.CommentTextBox.Text = value != null ? value.Trim() : null;
            }
        }

        /// <summary>
        /// Setting this immediately re-enables or disables every field through SetReadOnlyMode.
        /// </summary>
        [Description("Gets or sets a value indicating whether the ID3 tags are read only.")]
        [Category("Layout")]
        [DefaultValue(true)]
        public bool ReadOnly
        {
            get
            {
                return this._readOnly;
            }
            set
            {
                this._readOnly = value;
                SetReadOnlyMode();
            }
        }

        /// <summary>
        /// True only when album, artist, title and genre are all non-blank after trimming; track,
        /// year and comment, whose labels carry the optional marker, are not checked.
        /// </summary>
        public bool AllID3TagAvailable
        {
            get
            {
                return !this.Album.IsNullOrTrimmedEmpty()
                    && !this.Artist.IsNullOrTrimmedEmpty()
                    && !this.Title.IsNullOrTrimmedEmpty()
                    && !this.Genre.IsNullOrTrimmedEmpty();
            }
        }

        /// <summary>
        /// Setting this immediately recolours the four required fields through SetWarning.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a red border behind an empty ID3 tag field.")]
        [DefaultValue(false)]
        public bool WarningIfNoneTagInfo
        {
            get
            {
                return this._warningIfEmpty;
            }
            set
            {
                this._warningIfEmpty = value;
                SetWarning();
            }
        }

        /// <summary>
        /// Set only by the file-path ShowID3Info once a reader could be opened; when no reader is
        /// available it keeps its previous value.
        /// </summary>
        public bool ID3TagFound { get; private set; }

        public string FilePath { get; private set; }

        /// <summary>
        /// Lazily creates and loads a reader the first time it is read while FilePath names an
        /// existing file; a null or missing path gives null.
        /// </summary>
        public ID3Info Id3Info
        {
            get
            {
                if (this._id3Info == null && File.Exists(this.FilePath))
                {
                    try
                    {
                        // If the constructor throws, null is returned; if Load throws, the created
                        // instance stays in the field and is returned.
                        this._id3Info = new ID3Info(this, this.FilePath, false);
                        this._id3Info.Load();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(this, TraceLevel.Error, ex, Strings.CannotReadID3Tags);
                    }
                }

                return this._id3Info;
            }
            private set
            {
                // Clearing the property disposes the held reader, so assigning null is how the
                // rest of the class releases it.
                if (value == null && this._id3Info != null)
                {
                    this._id3Info.Dispose();
                }

                this._id3Info = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Localised labels replace the designer texts, all fields start disabled, and the genre
        /// list comes from ID3Base.Genres, sorted.
        /// </summary>
        public ID3InfoControl()
        {
            this.InitializeComponent();

            SetCultureTexts(null, EventArgs.Empty);
            this.ReadOnly = true;

            this.GenreComboBox.DataSource = ID3Base.Genres;
            this.GenreComboBox.Sorted = true;
        }

        #endregion

        #region Load & Close

        /// <summary>
        /// Subscribes to the frame's culture changes so the labels are re-translated, then applies
        /// the current culture at once.
        /// </summary>
        public void Initialize(Frame frame)
        {
            frame.CultureChanged += new EventHandler(SetCultureTexts);
            SetCultureTexts(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region ShowID3Info

        /// <summary>
        /// Shows a file's tags read-only without empty-field warnings.
        /// </summary>
        public void ShowID3Info(string filePath)
        {
            ShowID3Info(filePath, true);
        }

        public void ShowID3Info(string filePath, bool readOnly)
        {
            ShowID3Info(filePath, readOnly, false);
        }

        /// <summary>
        /// Loads tags from filePath, merging three sources: ID3v2 first, then ID3v1 only for fields
        /// still blank, then QTReader overwriting every field when it has a tag.
        /// </summary>
        public void ShowID3Info(string filePath, bool readOnly, bool warningIfNoneTagInfo)
        {
            this.FilePath = filePath;
            this.ReadOnly = readOnly;
            this.WarningIfNoneTagInfo = warningIfNoneTagInfo;

            // trying to dispose 
            if (this.Id3Info != null)
            {
                try
                {
                    this.Id3Info.Dispose();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ex, "ID3InfoControl: error on disposing ID3Info object in ShowID3Info method."); 
                }

                // Reading Id3Info just above can itself create and load a reader; it is released
                // here so the read below starts from a new instance.
                this.Id3Info = null; 
            }

            ResetControl();
            // Cleared so a duration from the previously shown file cannot survive when the new
            // file supplies none.
            this.TotalTime_Milliseconds = null;

            // This read opens a new reader for the current FilePath, or gives null when the file
            // does not exist.
            if (this.Id3Info != null)
            {
                try
                {
                    #region Read ID3 tags and QTReader

                    if (this.Id3Info.ID3v2Info.HaveTag)
                    {
                        this.AlbumTextBox.Text = this.Id3Info.ID3v2Info.Album;
                        this.ArtistTextBox.Text = this.Id3Info.ID3v2Info.Artist;
                        this.CommentTextBox.Text = this.Id3Info.ID3v2Info.Comment;
                        this.GenreComboBox.Text = this.Id3Info.ID3v2Info.Genre;
                        this.TitleTextBox.Text = this.Id3Info.ID3v2Info.Title;
                        this.TrackTextBox.Text = this.Id3Info.ID3v2Info.TrackNumber.ToString();
                        this.YearTextBox.Text = this.Id3Info.ID3v2Info.YearAsString;
                        this.TotalTime_Milliseconds = this.Id3Info.ID3v2Info.TotalTime_Milliseconds; 
                    }

                    // ID3v1 only fills gaps. Example: ID3v2 title "A" with no album, ID3v1 title
                    // "C" and album "B" gives title "A" and album "B".
                    if (this.Id3Info.ID3v1Info.HaveTag)
                    {
                        if (this.AlbumTextBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.AlbumTextBox.Text = this.Id3Info.ID3v1Info.Album;
                        }

                        if (this.ArtistTextBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.ArtistTextBox.Text = this.Id3Info.ID3v1Info.Artist;
                        }

                        if (this.CommentTextBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.CommentTextBox.Text = this.Id3Info.ID3v1Info.Comment;
                        }

                        if (this.GenreComboBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.GenreComboBox.Text = this.Id3Info.ID3v1Info.Genre;
                        }

                        if (this.TitleTextBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.TitleTextBox.Text = this.Id3Info.ID3v1Info.Title;
                        }

                        if (this.TrackTextBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.TrackTextBox.Text = this.Id3Info.ID3v1Info.TrackNumber.ToString();
                        }

                        if (this.YearTextBox.Text.IsNullOrTrimmedEmpty())
                        {
                            this.YearTextBox.Text = this.Id3Info.ID3v1Info.YearAsString;
                        }

                        if (!this.TotalTime_Milliseconds.HasValue)
                        {
                            this.TotalTime_Milliseconds = this.Id3Info.ID3v1Info.TotalTime_Milliseconds;
                        }
                    }

                    // A QTReader tag replaces every field, including with blank values, so it
                    // takes precedence over both ID3 versions.
                    if (this.Id3Info.QTReader.HaveTag)
                    {
                        this.AlbumTextBox.Text = this.Id3Info.QTReader.Album;
                        this.ArtistTextBox.Text = this.Id3Info.QTReader.Artist;
                        this.CommentTextBox.Text = this.Id3Info.QTReader.Comment;
                        this.GenreComboBox.Text = this.Id3Info.QTReader.Genre;
                        this.TitleTextBox.Text = this.Id3Info.QTReader.Title;
                        this.TrackTextBox.Text = this.Id3Info.QTReader.TrackNumber.ToString();
                        this.YearTextBox.Text = this.Id3Info.QTReader.YearAsString;
                        this.TotalTime_Milliseconds = this.Id3Info.QTReader.TotalTime_Milliseconds; 
                    }

                    // When none of the three sources has a tag, any partial text is wiped so the
                    // fields stay empty.
                    this.ID3TagFound = this.Id3Info.ID3v1Info.HaveTag || this.Id3Info.ID3v2Info.HaveTag || this.Id3Info.QTReader.HaveTag;
                    if (!this.ID3TagFound)
                    {
                        ResetControl();
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    // Any failure while reading leaves all fields empty instead of partly filled.
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                    ResetControl();
                }
                finally
                {
                    // The reader is disposed and dropped once the fields are filled, whether or not
                    // reading succeeded.
                    this.Id3Info = null; 
                }
            }
            else
            {
                // No readable file: the fields are cleared and ID3TagFound is left as it was.
                ResetControl();
            }

            // Reapplied after the fields are filled so enabled state and highlighting match the
            // final text.
            SetReadOnlyMode();
            SetWarning();
        }

        /// <summary>
        /// Fills the fields from a MediaData object instead of a file; any held reader is released
        /// first, and ID3TagFound and the state of an earlier file load are not touched.
        /// </summary>
        public void ShowID3Info(MediaData mediaData, string filePath, bool readOnly, bool warningIfNoneTagInfo)
        {
            this.FilePath = filePath;
            this.ReadOnly = readOnly;
            this.WarningIfNoneTagInfo = warningIfNoneTagInfo;
            this.Id3Info = null; 

            try
            {
                this.AlbumTextBox.Text = mediaData.Album;
                this.ArtistTextBox.Text = mediaData.Artist;
                this.CommentTextBox.Text = mediaData.Comment;
                this.GenreComboBox.Text = mediaData.GetGenre() != null ? mediaData.Genre : null; // In the latest version of iTunes 8.1 the metadata field for genre is ignored, instead Genre_ID value is used. If Genre_ID value is not valid iTunes is reporting an error.
                this.TitleTextBox.Text = mediaData.Title;
                // Missing track or year values become blank fields instead of text.
                this.TrackTextBox.Text = mediaData.TrackNumber.HasValue ? mediaData.TrackNumber.ToString() : null;
                this.YearTextBox.Text = mediaData.Year.HasValue ? mediaData.Year.Value.ToString() : null;
                this.TotalTime_Milliseconds = mediaData.TotalTime_Milliseconds; 
            }
            catch (Exception ex)
            {
                // A null mediaData or any failing getter ends here, and all fields are cleared.
                Trace.WriteLine(null, TraceLevel.Error, ex);
                ResetControl();
            }

            SetReadOnlyMode();
            SetWarning();
        }

        /// <summary>
        /// Attached to all seven fields, so a highlight disappears as soon as the user types into
        /// an empty required field.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            SetWarning();
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Lets only digits 0 to 9 and backspace (char 8) through; any other key is marked handled
        /// and discarded, which together with MaxLength 2 limits typed input to 0 to 99.
        /// </summary>
        private static void TrackTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            const char ch_del = (char)8;
            char[] valid_chars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            if (e.KeyChar != ch_del && !Array.Exists(valid_chars, (ch) => ch == e.KeyChar))
            {
                e.Handled = true; 
            }
        }

        /// <summary>
        /// Called from the constructor, from Initialize and on each culture change; sender and e
        /// are ignored.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            // The asterisk marks track, year and comment as optional, matching the footnote in
            // label1.
            this.TrackLabel.Text = Strings.Track + "*";
            this.TitleLabel.Text = Strings.Title;
            this.ArtistLabel.Text = Strings.Artist;
            this.AlbumLabel.Text = Strings.Album;
            this.GenreLabel.Text = Strings.Genre;
            this.YearLabel.Text = Strings.Year + "*";
            this.CommentLabel.Text = Strings.Comment + "*";
            this.ID3v1GroupBox.Text = Strings.SongDescription; 
        }

        #endregion

        #region Dependency methods

        /// <summary>
        /// Empties all seven fields and releases any reader through the Id3Info setter;
        /// TotalTime_Milliseconds and ID3TagFound are left unchanged.
        /// </summary>
        private void ResetControl()
        {
            this.Id3Info = null;
            this.AlbumTextBox.Text = null;
            this.ArtistTextBox.Text = null;
            this.CommentTextBox.Text = null;
            this.GenreComboBox.Text = null;
            this.TitleTextBox.Text = null;
            this.TrackTextBox.Text = null;
            this.YearTextBox.Text = null; 
        }

        /// <summary>
        /// Disables the fields instead of setting their ReadOnly flag, so they cannot take focus
        /// while read-only.
        /// </summary>
        private void SetReadOnlyMode()
        {
            this.AlbumTextBox.Enabled = !this.ReadOnly;
            this.ArtistTextBox.Enabled = !this.ReadOnly;
            this.CommentTextBox.Enabled = !this.ReadOnly;
            this.GenreComboBox.Enabled = !this.ReadOnly;
            this.TitleTextBox.Enabled = !this.ReadOnly;
            this.TrackTextBox.Enabled = !this.ReadOnly;
            this.YearTextBox.Enabled = !this.ReadOnly; 
        }

        /// <summary>
        /// Highlights album, artist, genre and title in dark orange only when warnings are on, the
        /// control is editable and the raw text is empty; a field holding only spaces is not
        /// highlighted, though AllID3TagAvailable counts it as missing.
        /// </summary>
        private void SetWarning()
        {
            this.AlbumTextBox.BackColor = this.WarningIfNoneTagInfo && !this.ReadOnly && String.IsNullOrEmpty(this.AlbumTextBox.Text) ? Color.DarkOrange : SystemColors.Window;
            this.ArtistTextBox.BackColor = this.WarningIfNoneTagInfo && !this.ReadOnly && String.IsNullOrEmpty(this.ArtistTextBox.Text) ? Color.DarkOrange : SystemColors.Window;
            this.GenreComboBox.BackColor = this.WarningIfNoneTagInfo && !this.ReadOnly && String.IsNullOrEmpty(this.GenreComboBox.Text) ? Color.DarkOrange : SystemColors.Window;
            this.TitleTextBox.BackColor = this.WarningIfNoneTagInfo && !this.ReadOnly && String.IsNullOrEmpty(this.TitleTextBox.Text) ? Color.DarkOrange : SystemColors.Window;
        }

        /// <summary>
        /// Returns the given control, first marshalling to its owning thread when called from
        /// another one.
        /// </summary>
        private static Control InvokeControl(Control control)
        {
            if (control.InvokeRequired)
            {
                return (Control)control.Invoke(new Func<Control, Control>(InvokeControl), new object[] { control }); 
            }

            return control;
        }

        /// <summary>
        /// When called off the UI thread it re-invokes itself on the control's thread, where
        /// InvokeRequired is false and the plain Text is returned.
        /// </summary>
        private static string InvokeText(Control control)
        {
            if (control.InvokeRequired)
            {
                return (string)control.Invoke(new Func<Control, string>(InvokeText), new object[] { control });
            }

            return control.Text;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: MaxLength caps typed input at 2 for track, 4 for year, 28 for comment
        /// and 30 for title and artist, but text assigned in code from tags is not cut to these
        /// limits.
        /// </summary>
        private void InitializeComponent()
        {
            this.ID3v1GroupBox = new GroupBox();
            this.label1 = new Label();
            this.GenreComboBox = new ComboBox();
            this.TrackTextBox = new TextBox();
            this.CommentTextBox = new TextBox();
            this.YearTextBox = new TextBox();
            this.AlbumTextBox = new TextBox();
            this.ArtistTextBox = new TextBox();
            this.TitleTextBox = new TextBox();
            this.TrackLabel = new Label();
            this.CommentLabel = new Label();
            this.TitleLabel = new Label();
            this.ArtistLabel = new Label();
            this.GenreLabel = new Label();
            this.YearLabel = new Label();
            this.AlbumLabel = new Label();
            this.ID3v1GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ID3v1GroupBox
            // 
            this.ID3v1GroupBox.Controls.Add(this.label1);
            this.ID3v1GroupBox.Controls.Add(this.GenreComboBox);
            this.ID3v1GroupBox.Controls.Add(this.TrackTextBox);
            this.ID3v1GroupBox.Controls.Add(this.CommentTextBox);
            this.ID3v1GroupBox.Controls.Add(this.YearTextBox);
            this.ID3v1GroupBox.Controls.Add(this.AlbumTextBox);
            this.ID3v1GroupBox.Controls.Add(this.ArtistTextBox);
            this.ID3v1GroupBox.Controls.Add(this.TitleTextBox);
            this.ID3v1GroupBox.Controls.Add(this.TrackLabel);
            this.ID3v1GroupBox.Controls.Add(this.CommentLabel);
            this.ID3v1GroupBox.Controls.Add(this.TitleLabel);
            this.ID3v1GroupBox.Controls.Add(this.ArtistLabel);
            this.ID3v1GroupBox.Controls.Add(this.GenreLabel);
            this.ID3v1GroupBox.Controls.Add(this.YearLabel);
            this.ID3v1GroupBox.Controls.Add(this.AlbumLabel);
            this.ID3v1GroupBox.Dock = DockStyle.Fill;
            this.ID3v1GroupBox.ForeColor = Color.White;
            this.ID3v1GroupBox.Location = new Point(0, 0);
            this.ID3v1GroupBox.Name = "ID3v1GroupBox";
            this.ID3v1GroupBox.Size = new Size(204, 215);
            this.ID3v1GroupBox.TabIndex = 2;
            this.ID3v1GroupBox.TabStop = false;
            this.ID3v1GroupBox.Text = "Song description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 197);
            this.label1.Name = "label1";
            this.label1.Size = new Size(51, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "* optional";
            // 
            // GenreComboBox
            // 
            this.GenreComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.GenreComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.GenreComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.GenreComboBox.FormattingEnabled = true;
            this.GenreComboBox.Location = new Point(68, 123);
            this.GenreComboBox.Name = "GenreComboBox";
            this.GenreComboBox.Size = new Size(125, 21);
            this.GenreComboBox.Sorted = true;
            this.GenreComboBox.TabIndex = 4;
            this.GenreComboBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // 
            // TrackTextBox
            // 
            this.TrackTextBox.Location = new Point(68, 19);
            this.TrackTextBox.MaxLength = 2;
            this.TrackTextBox.Name = "TrackTextBox";
            this.TrackTextBox.Size = new Size(38, 20);
            this.TrackTextBox.TabIndex = 0;
            this.TrackTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.TrackTextBox.KeyPress += new KeyPressEventHandler(TrackTextBox_KeyPress);
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.CommentTextBox.Location = new Point(68, 176);
            this.CommentTextBox.MaxLength = 28;
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new Size(125, 20);
            this.CommentTextBox.TabIndex = 6;
            this.CommentTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // 
            // YearTextBox
            // 
            this.YearTextBox.Location = new Point(68, 150);
            this.YearTextBox.MaxLength = 4;
            this.YearTextBox.Name = "YearTextBox";
            this.YearTextBox.Size = new Size(40, 20);
            this.YearTextBox.TabIndex = 5;
            this.YearTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // 
            // AlbumTextBox
            // 
            this.AlbumTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.AlbumTextBox.Location = new Point(68, 97);
            this.AlbumTextBox.Name = "AlbumTextBox";
            this.AlbumTextBox.Size = new Size(125, 20);
            this.AlbumTextBox.TabIndex = 3;
            this.AlbumTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // 
            // ArtistTextBox
            // 
            this.ArtistTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ArtistTextBox.Location = new Point(68, 71);
            this.ArtistTextBox.MaxLength = 30;
            this.ArtistTextBox.Name = "ArtistTextBox";
            this.ArtistTextBox.Size = new Size(125, 20);
            this.ArtistTextBox.TabIndex = 2;
            this.ArtistTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // 
            // TitleTextBox
            // 
            this.TitleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TitleTextBox.Location = new Point(68, 45);
            this.TitleTextBox.MaxLength = 30;
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.Size = new Size(125, 20);
            this.TitleTextBox.TabIndex = 1;
            this.TitleTextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            // 
            // TrackLabel
            // 
            this.TrackLabel.AutoSize = true;
            this.TrackLabel.Location = new Point(7, 22);
            this.TrackLabel.Name = "TrackLabel";
            this.TrackLabel.Size = new Size(38, 13);
            this.TrackLabel.TabIndex = 0;
            this.TrackLabel.Text = "Track:";
            // 
            // CommentLabel
            // 
            this.CommentLabel.AutoSize = true;
            this.CommentLabel.Location = new Point(7, 179);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Size = new Size(51, 13);
            this.CommentLabel.TabIndex = 12;
            this.CommentLabel.Text = "Comment";
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.Location = new Point(7, 48);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new Size(30, 13);
            this.TitleLabel.TabIndex = 2;
            this.TitleLabel.Text = "Title:";
            // 
            // ArtistLabel
            // 
            this.ArtistLabel.AutoSize = true;
            this.ArtistLabel.Location = new Point(7, 74);
            this.ArtistLabel.Name = "ArtistLabel";
            this.ArtistLabel.Size = new Size(33, 13);
            this.ArtistLabel.TabIndex = 4;
            this.ArtistLabel.Text = "Artist:";
            // 
            // GenreLabel
            // 
            this.GenreLabel.AutoSize = true;
            this.GenreLabel.Location = new Point(7, 126);
            this.GenreLabel.Name = "GenreLabel";
            this.GenreLabel.Size = new Size(39, 13);
            this.GenreLabel.TabIndex = 8;
            this.GenreLabel.Text = "Genre:";
            // 
            // YearLabel
            // 
            this.YearLabel.AutoSize = true;
            this.YearLabel.Location = new Point(7, 153);
            this.YearLabel.Name = "YearLabel";
            this.YearLabel.Size = new Size(32, 13);
            this.YearLabel.TabIndex = 10;
            this.YearLabel.Text = "Year:";
            // 
            // AlbumLabel
            // 
            this.AlbumLabel.AutoSize = true;
            this.AlbumLabel.Location = new Point(7, 100);
            this.AlbumLabel.Name = "AlbumLabel";
            this.AlbumLabel.Size = new Size(39, 13);
            this.AlbumLabel.TabIndex = 6;
            this.AlbumLabel.Text = "Album:";
            // 
            // ID3InfoControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ID3v1GroupBox);
            this.Name = "ID3InfoControl";
            this.Size = new Size(204, 215);
            this.ID3v1GroupBox.ResumeLayout(false);
            this.ID3v1GroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
