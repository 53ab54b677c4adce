using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Controls;
using Evrefen.IDeviceManager.Resources;
using Xunit;
using static Evrefen.IDeviceManager.WinForms.Tests.MainFormFixture;

namespace Evrefen.IDeviceManager.WinForms.Tests
{
    /// <summary>Licence and settings, through MainForm's own menus and controls.</summary>
    [Collection("MainForm")]
    public class ServiceTests
    {
        private readonly MainFormFixture _app;

        public ServiceTests(MainFormFixture app)
        {
            _app = app;
        }

        [Fact]
        public void A_made_up_licence_key_is_refused()
        {
            var licence = _app.OnUi(() =>
            {
                Call(_app.Form, "VersionUpgradeRibbonButton_Click", _app.Form, EventArgs.Empty);
                return Field<LicenseControl>(_app.Form, "_licenseControl");
            });
            Assert.Equal(Strings.InvalidLicenseKey, _app.Dialog(() =>
            {
                Field<TextBox>(licence, "_keyTextBox").Text = "ABCDE-12345-FGHIJ-67890";
                Field<Button>(licence, "_activateButton").PerformClick();
            }));
        }

        [Fact]
        public void A_chosen_language_is_saved_with_the_settings()
        {
            _app.OnUi(() =>
            {
                var deutsch = Field<ToolStripMenuItem>(_app.Form, "DeutschMenuItem");
                Call(_app.Form, "LanguagesMenuItem_Click", deutsch, EventArgs.Empty);
                _app.Frame.SaveUserSettings();
                Call(_app.Form, "LanguagesMenuItem_Click", Field<ToolStripMenuItem>(_app.Form, "EnglishMenuItem"), EventArgs.Empty);
                return true;
            });
            Assert.Contains(">de<", File.ReadAllText(Path.Combine(_app.Frame.DataPath, UserSettings.FILENAME)));
        }
    }
}
