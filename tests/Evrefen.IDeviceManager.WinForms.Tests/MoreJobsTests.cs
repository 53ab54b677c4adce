/*
 * Drives MainForm's backup page through its private click handlers, on the form and phone folder
 * the shared fixture serves. It covers a restore with no matching backup, an erase answered Yes,
 * and a restore that writes a file back into the phone folder. Each test points
 * DeviceBackup.BackupRootPath at a folder under the phone root and calls GetBackups(true) before
 * it opens the page, so the page reads that folder's backups. The last two tests delete their
 * folder and read the backups again afterwards, and the restore test also drops the page it used.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.Device.Tests;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Forms;
using Evrefen.IDeviceManager.Resources;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>Further jobs through MainForm's own controls.</summary>
    [Collection("MainForm")]
    public class MoreJobsTests
    {
        /// <summary>
        /// xUnit hands this same instance to every class in the MainForm collection, so all these
        /// tests share one running form.
        /// </summary>
        private readonly MainFormFixture _app;

        public MoreJobsTests(MainFormFixture app)
        {
            _app = app;
        }

        [Fact]
        public void Restore_without_a_backup_of_this_phone_says_so()
        {
            // No backup folder carries the phone's unique id, so none counts as its own.
            string backup = Directory.CreateDirectory(Path.Combine(_app.Root, "MobileSync/RestoreBackups/0123abcd")).FullName;
            // The folder holds a Manifest.db like a real backup, but its name 0123abcd is not the
            // phone's id.
            File.WriteAllBytes(Path.Combine(backup, "Manifest.db"), new byte[0]);
            // The root is the parent, RestoreBackups, so 0123abcd sits directly under the searched
            // folder.
            Evrefen.IDeviceLib.DeviceBackup.BackupRootPath = Path.GetDirectoryName(backup);
            _app.Frame.Device.GetBackups(true);
            // Same steps as the fixture's Open, written out: the ribbon handler runs on the UI
            // thread and the page is read from _backupControl.
            var control = _app.OnUi(() =>
            {
                Call(_app.Form, "BackupRibbonButton_Click", _app.Form, EventArgs.Empty);
                return Field<BackupControl>(_app.Form, "_backupControl");
            });
            // Dialog answers the box No and returns its text, which must be the NoBackupFound
            // message and not a restore prompt.
            Assert.Equal(Strings.NoBackupFound, _app.Dialog(() => Call(control, "RestoreButton_Click", control, EventArgs.Empty)));
        }

        [Fact]
        public void Erase_confirmed_with_Yes_keeps_the_backup()
        {
            var root = Path.Combine(_app.Root, "MobileSync/EraseBackup");
            // Named by the phone's UniqueDeviceId, this folder counts as the phone's own backup.
            var backup = Directory.CreateDirectory(Path.Combine(root, _app.Frame.Device.UniqueDeviceId)).FullName;
            File.WriteAllBytes(Path.Combine(backup, "Manifest.db"), new byte[0]);
            DeviceBackup.BackupRootPath = root;
            _app.Frame.Device.GetBackups(true);
            var control = _app.Open<BackupControl>("BackupRibbonButton_Click", "_backupControl");
            // The Yes goes to the phone, whose connection here serves no erase; the backup stays.
            var error = Record.Exception(() => _app.Dialog(() => Call(control, "EraseDeviceButton_Click", control, EventArgs.Empty), DialogResult.Yes));
            Assert.True(Directory.Exists(backup));
            // GetBaseException unwraps the reflection and Invoke wrappers; if nothing was thrown,
            // error is null and IsType fails.
            Assert.IsType<NotSupportedException>(error?.GetBaseException());
            // Removing the folder and reading the list again keeps this device backup from
            // reaching later tests.
            Directory.Delete(root, true);
            _app.Frame.Device.GetBackups(true);
        }

        [Fact]
        public void Restore_puts_the_backed_up_file_back_on_the_phone()
        {
            const string key = "3d0d7e5fb2ce288813306e4d4636395e047a3d28";
            var root = Path.Combine(_app.Root, "MobileSync/OwnBackup");
            // Parent climbs from the 3d folder back to the folder named by the device id, which is
            // the backup itself.
            var backup = Directory.CreateDirectory(Path.Combine(root, _app.Frame.Device.UniqueDeviceId, "3d")).Parent.FullName;
            // The stored file sits in a subfolder named by the first two characters of its fileID.
            File.WriteAllText(Path.Combine(backup, "3d", key), "backed up");
            using (var db = new PhoneDatabase(backup, "Manifest.db"))
            {
                db.Execute("CREATE TABLE files (fileID TEXT PRIMARY KEY, domain TEXT, relativePath TEXT, flags INTEGER, file BLOB)");
                // Insert takes alternating column names and values; the row maps the key to
                // HomeDomain and Library/Notes/restored.txt.
                db.Insert("files", "fileID", key, "domain", "HomeDomain", "relativePath", "Library/Notes/restored.txt", "flags", 1);
            }
            DeviceBackup.BackupRootPath = root;
            _app.Frame.Device.GetBackups(true);
            // One UI call holds everything because the restore handler blocks in a modal Yes/No
            // box; the timer ticks inside that box's message loop, finds it and answers Yes.
            _app.OnUi(() =>
            {
                Call(_app.Form, "BackupRibbonButton_Click", _app.Form, EventArgs.Empty);
                var control = Field<BackupControl>(_app.Form, "_backupControl");
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, args) =>
                {
                    // Modal is true only for forms shown with ShowDialog, so the main form and
                    // other open windows are passed over.
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != _app.Form && f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    // Stopping first means a later tick never answers a second dialog.
                    timer.Stop();
                    dialog.DialogResult = DialogResult.Yes;
                };
                timer.Start();
                try
                {
                    return Call(control, "RestoreButton_Click", control, EventArgs.Empty);
                }
                finally
                {
                    // The page reads its backup list once (on Load): the next test gets a fresh page.
                    control.Dispose();
                    typeof(MainForm).GetField("_backupControl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_app.Form, null);
                }
            });
            Directory.Delete(root, true);
            _app.Frame.Device.GetBackups(true);
            // HomeDomain's path lands under var/mobile, which the jailbroken phone folder serves
            // as a whole.
            Assert.Equal("backed up", File.ReadAllText(Path.Combine(_app.Root, "var/mobile/Library/Notes/restored.txt")));
        }
    }
}
