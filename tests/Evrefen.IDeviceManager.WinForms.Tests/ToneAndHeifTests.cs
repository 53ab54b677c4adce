/*
 * Works the ringtone editor, the tone assignment page and the HEIF converter through MainForm's
 * handlers against the shared phone folder, and runs the audio converter directly. Files meant for
 * the PC go into a fresh folder from Local, so tests never meet each other's inputs. Message boxes
 * are read and answered by the fixture's Dialog; the save dialog is answered by a timer that types
 * the file name and presses Save. Each test checks its result on disk: the ringtone and its plist,
 * the decoded wave, the springboard plist or the written JPEG.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Media;
using Evrefen.IDeviceManager.Resources;
using ImageMagick;
using NAudio.Wave;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>Ringtone editor, tone assignment and HEIF conversion through MainForm's ribbon buttons.</summary>
    [Collection("MainForm")]
    public class ToneAndHeifTests
    {
        private readonly MainFormFixture _app;

        public ToneAndHeifTests(MainFormFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Each call makes a new local-&lt;guid&gt; folder under the phone root, which the fixture
        /// deletes along with everything else on Dispose.
        /// </summary>
        private string Local(string name)
        {
            return Path.Combine(Directory.CreateDirectory(Path.Combine(_app.Root, "local-" + Guid.NewGuid().ToString("N"))).FullName, name);
        }

        [Fact]
        public void Ringtone_editor_installs_an_m4a_song_as_ringtone()
        {
            // Both target folders exist up front; the assertions look for Jingle.m4r and
            // Ringtones.plist in them.
            Directory.CreateDirectory(Path.Combine(_app.Root, "var/mobile/Media/iTunes_Control/iTunes"));
            Directory.CreateDirectory(Path.Combine(_app.Root, "var/mobile/Media/iTunes_Control/Ringtones"));
            string song = Local("Jingle.m4a");
            // Sixty-four zero bytes are no real audio; the test checks only that the ringtone and
            // its plist entry appear.
            File.WriteAllBytes(song, new byte[64]);
            var maker = _app.Open<RingtoneMakerControl>("RingtoneEditorButton_Click", "_ringtoneMaker");
            // AnalysisFile runs on the UI thread, as picking the song in the editor would.
            _app.OnUi(() => { maker.AnalysisFile(song); return true; });
            // The finish box is answered No and its text must equal the RingtoneCreatingFinish
            // resource.
            Assert.Equal(Strings.RingtoneCreatingFinish, _app.Dialog(() => Call(maker, "CreateButton_Click", maker, EventArgs.Empty)));
            Assert.True(File.Exists(Path.Combine(_app.Root, "var/mobile/Media/iTunes_Control/Ringtones/Jingle.m4r")));
            Assert.True(File.Exists(Path.Combine(_app.Root, "var/mobile/Media/iTunes_Control/iTunes/Ringtones.plist")));
        }

        [Fact]
        public void Ringtone_converter_decodes_a_wave_source_for_the_aac_encoder()
        {
            string song = Local("Jingle.wav");
            // 8000 samples a second at 16 bits mono is 16000 bytes a second, so 1600 bytes give
            // the 100 ms checked below.
            using (var writer = new WaveFileWriter(song, new WaveFormat(8000, 16, 1))) writer.Write(new byte[1600], 0, 1600);
            string ringtone = Path.ChangeExtension(song, ".m4r");
            // faac.exe, unpacked from resources that are not in the tree, ends the run; the wave it encodes is made first.
            Assert.ThrowsAny<Exception>(() => new AudioConverter().Start(song, ringtone, OutputFormat.M4R, Path.GetDirectoryName(song), null));
            // The intermediate wave sits beside the target as Jingle.m4r.wav; a length of 100 ms
            // shows the whole source was decoded.
            using (var wave = new WaveFileReader(ringtone + ".wav")) Assert.Equal(TimeSpan.FromMilliseconds(100), wave.TotalTime);
        }

        [Fact]
        public void Tone_assignment_makes_a_ringtone_the_default_SMS_tone()
        {
            string ringtones = Directory.CreateDirectory(Path.Combine(_app.Root, "var/mobile/Media/iTunes_Control/iTunes")).FullName;
            // Two custom tones keyed by file name, each with its own GUID: Old is the current
            // choice, Bell the one to pick.
            File.WriteAllText(Path.Combine(ringtones, "Ringtones.plist"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n<key>Ringtones</key>\n<dict>\n" +
                "<key>Old.m4r</key><dict><key>GUID</key><string>AAAA000000000001</string><key>Name</key><string>Old</string></dict>\n" +
                "<key>Bell.m4r</key><dict><key>GUID</key><string>BBBB000000000002</string><key>Name</key><string>Bell</string></dict>\n</dict>\n</dict>\n</plist>\n");
            string settings = Path.Combine(Directory.CreateDirectory(Path.Combine(_app.Root, "var/mobile/Library/Preferences")).FullName, "com.apple.springboard.plist");
            // Both the ringtone and the SMS sound start at Old's GUID, so the check can tell which
            // key the SMS button changed.
            File.WriteAllText(settings, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n" +
                "\t<key>ringtone</key>\n\t<string>itunes:AAAA000000000001</string>\n\t<key>sms-sound-identifier</key>\n\t<string>itunes:AAAA000000000001</string>\n</dict>\n</plist>\n");
            var control = _app.OnUi(() =>
            {
                // The tones are read from the Ringtones.plist just written, in the same UI call
                // that opens the page.
                _app.Frame.Device.MultiMedia.GetCustomRingtones(true);
                Call(_app.Form, "RingtoneAssignmentButton_Click", _app.Form, EventArgs.Empty);
                return Field<ToneAssignmentControl>(_app.Form, "_toneAssignmentControl");
            });
            // The ListView reference is taken off the UI thread, but its items are read only
            // inside OnUi, WaitFor or Dialog.
            var list = Field<ListView>(control, "RingtonesListView");
            // The list fills after the page opens, so the test waits up to 60 seconds for Bell.
            Assert.True(_app.WaitFor(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == "Bell")));
            Assert.Equal(Strings.DefaultToneAssignmentFinish, _app.Dialog(() =>
            {
                // Selecting and clicking run inside Dialog, so the finish box they raise is caught
                // and answered.
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "Bell").Selected = true;
                Field<Button>(control, "DefaultSMSToneButton").PerformClick();
            }));
            // Only sms-sound-identifier moves to Bell's GUID; the ringtone key must keep Old's.
            var tones = (PListDict)PlistRoot.Load(settings).Root;
            Assert.Equal("itunes:BBBB000000000002", ((PListString)tones["sms-sound-identifier"]).Value);
            Assert.Equal("itunes:AAAA000000000001", ((PListString)tones["ringtone"]).Value);
        }

        [Fact]
        public void Heif_converter_writes_a_jpg()
        {
            string heic = Local("IMG_0003.HEIC");
            // A 16 by 8 red image is small but still has to be decoded and encoded again.
            using (var image = new MagickImage(MagickColors.Red, 16, 8))
                // No HEVC encoder ships with Magick.NET: an AV1-coded HEIF (AVIF) stands for the phone photo.
                image.Write(heic, MagickFormat.Avif);
            // The JPEG goes beside the source; the save dialog is given this full path.
            string jpg = Path.Combine(Path.GetDirectoryName(heic), "IMG_0003.jpg");
            var converter = _app.Open<HeifConverterControl>("HeifConverterButton_Click", "_heifConverterControl");
            // A FileDrop data object with the one path, passed to the list's DragDrop handler,
            // queues the file just as a drop onto the list would.
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { heic }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            _app.OnUi(() => Call(converter, "FilesListView_DragDrop", null, drop));
            _app.OnUi(() =>
            {
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, args) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != _app.Form && f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    // The save dialog as a person answers it: the file name typed in, then Save.
                    var save = Field<FileDialog>(dialog, "owner");
                    Field<ComboBox>(save, "fileNameComboBox").Text = jpg;
                    Field<Button>(save, "openSaveButton").PerformClick();
                };
                timer.Start();
                // ConvertButton_Click opens the save dialog modally, and the timer answers it from
                // inside that loop.
                return Call(converter, "ConvertButton_Click", null, EventArgs.Empty);
            });
            // The conversion runs off the UI thread; the buttons come back when it has ended.
            Assert.True(_app.WaitFor(() => Field<Control>(converter, "SelectFilesButton").Enabled));
            // Format is what Magick.NET read the written file as, so Jpeg shows a JPEG was
            // produced.
            using (var written = new MagickImage(jpg))
                Assert.Equal(MagickFormat.Jpeg, written.Format);
        }
    }
}
