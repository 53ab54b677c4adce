using System;
using System.IO;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Resources;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>Further jobs through MainForm's own controls.</summary>
    [Collection("MainForm")]
    public class MoreJobsTests
    {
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
            File.WriteAllBytes(Path.Combine(backup, "Manifest.db"), new byte[0]);
            Evrefen.IDeviceLib.DeviceBackup.BackupRootPath = Path.GetDirectoryName(backup);
            _app.Frame.Device.GetBackups(true);
            var control = _app.OnUi(() =>
            {
                Call(_app.Form, "BackupRibbonButton_Click", _app.Form, EventArgs.Empty);
                return Field<BackupControl>(_app.Form, "_backupControl");
            });
            Assert.Equal(Strings.NoBackupFound, _app.Dialog(() => Call(control, "RestoreButton_Click", control, EventArgs.Empty)));
        }
    }
}
