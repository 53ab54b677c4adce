/*
 * Turns one audio file into a device ringtone in two steps. First a source is chosen, either
 * through the local file dialog or by downloading a library item with AnalysisFile(IMediaData).
 * Both paths end in AnalysisFile(string), which stores SourceFile and shows its name. Then
 * CreateRingtone reads the tags, converts SourceFile to M4R in the temp folder, installs it on the
 * device, consumes one unit of the creation limit and raises NewRingtoneCreated. CreateRingtone
 * returns null until a source has been set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ID3Lib;
using Evrefen.Common;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Media;
using Evrefen.IDeviceManager.Resources;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The ringtone editor: takes a song (a local file, or one of the device's library, which
    /// LoadFromIPhoneLibrary asks the main form for), converts it to a ringtone (AudioConverter)
    /// and installs it on the device. Creating counts against the ringtone limit.
    /// </summary>
    [Limitation]
    public class RingtoneMakerControl : BaseUserControl
    {
        private readonly Label SourceLabel;
        private readonly Button OpenFileButton;
        private readonly Button LoadFromIPhoneButton;
        private readonly Button CreateButton;

        public event EventHandler LoadFromIPhoneLibrary;
        public event EventHandler<EventArgs<IMediaData>> NewRingtoneCreated;

        /// <summary>
        /// The four controls are added in reverse of their visual order. With DockStyle.Top the
        /// last added control docks topmost, so the label sits above the open, load and create
        /// buttons.
        /// </summary>
        public RingtoneMakerControl(Frame frame)
            : base(frame, ListType.Ringtone)
        {
            SourceLabel = new Label { Name = "SourceLabel", Dock = DockStyle.Top, Height = 40 };
            OpenFileButton = new Button { Name = "OpenFileButton", Dock = DockStyle.Top, Height = 30, Text = Strings.ConvertToRingtoneStep1 };
            LoadFromIPhoneButton = new Button { Name = "LoadFromIPhoneButton", Dock = DockStyle.Top, Height = 30, Text = Strings.ConvertToRingtoneStep2 };
            CreateButton = new Button { Name = "CreateButton", Dock = DockStyle.Top, Height = 30, Text = Strings.ConvertToRingtone };
            OpenFileButton.Click += OpenFileButton_Click;
            // The button loads nothing itself. It only raises LoadFromIPhoneLibrary with this
            // control as sender, and it does nothing when no handler is subscribed.
            LoadFromIPhoneButton.Click += (sender, e) => LoadFromIPhoneLibrary?.Invoke(this, e);
            CreateButton.Click += CreateButton_Click;
            Controls.Add(CreateButton);
            Controls.Add(LoadFromIPhoneButton);
            Controls.Add(OpenFileButton);
            Controls.Add(SourceLabel);
        }

        /// <summary>
        /// The local copy of the song the ringtone is made from.
        /// </summary>
        public string SourceFile { get; private set; }

        /// <summary>
        /// Takes a song of the device's library: downloads it as the source.
        /// </summary>
        public void AnalysisFile(IMediaData mediaData)
        {
            // An item with no file returns at once, before any downloading event is raised.
            if (mediaData?.File == null)
                return;
            string localFile = Path.Combine(Frame.UserSettings.CustomTempPath, mediaData.File.Name);
            OnDownloading(new EventArgs<string>(mediaData.Title));
            // SourceFile changes only when the download succeeds. On failure the previous source
            // stays selected, and OnDownloaded is raised in both cases.
            if (Frame.Device.FileSystem.Download(mediaData.File.FullFilePath, localFile))
                AnalysisFile(localFile);
            OnDownloaded(EventArgs.Empty);
        }

        public void AnalysisFile(string localFile)
        {
            // Only stores the path. Nothing here checks that the file exists or holds audio.
            SourceFile = localFile;
            SourceLabel.Text = Path.GetFileName(localFile);
        }

        /// <summary>
        /// Converts the source and installs it as a ringtone; the new ringtone, or null.
        /// </summary>
        public IMediaData CreateRingtone()
        {
            // Both checks come before OnLoading, so a missing source or a reached limit returns
            // null without showing the loading state.
            if (SourceFile.IsNullOrTrimmedEmpty() || IsLimitReached(LimitationType.RingtoneCreating, GetType(), true))
                return null;
            try
            {
                OnLoading(new EventArgs<string>(Strings.RingtoneCutting));
                var id3Info = new ID3Info(SourceFile, true);
                // Picks the tag source in order: ID3v2 when it has a tag, else ID3v1 when it has a
                // tag, else the QTReader.
                IID3 id3 = id3Info.ID3v2Info.HaveTag ? id3Info.ID3v2Info : id3Info.ID3v1Info.HaveTag ? (IID3)id3Info.ID3v1Info : id3Info.QTReader;
                string ringtoneFile = new AudioConverter().Start(SourceFile, OutputFormat.M4R, Frame.UserSettings.CustomTempPath, id3);
                // A failed install returns null before the limit is touched, and finally still
                // raises OnLoaded.
                if (!Frame.Device.MultiMedia.SetAndSaveRingtone(id3, ringtoneFile))
                    return null;
                GetLimitProvider(LimitationType.RingtoneCreating)?.Subtract(GetType());
                IMediaData ringtone = Frame.Device.MultiMedia.FindRingtoneByFileName(Path.GetFileName(ringtoneFile));
                NewRingtoneCreated?.Invoke(this, new EventArgs<IMediaData>(ringtone));
                return ringtone;
            }
            catch (Exception ex)
            {
                // Any failure in reading, converting or installing ends here and returns null with
                // no message box.
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.RingtoneCreatingError);
                return null;
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
            }
        }

        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = Strings.AudioDownloadFileOpenFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AnalysisFile(dialog.FileName);
            }
        }

        private void CreateButton_Click(object sender, EventArgs e)
        {
            // A null result shows nothing, so failures appear only in the trace.
            if (CreateRingtone() != null)
                MessageBox.Show(this, Strings.RingtoneCreatingFinish, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
