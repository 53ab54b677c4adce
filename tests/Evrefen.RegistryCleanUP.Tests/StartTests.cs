using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.Common.Settings;
using Evrefen.RegistryCleanUP.Common.Forms;
using Evrefen.RegistryCleanUP.Forms;
using Xunit;

namespace Evrefen.RegistryCleanUP.Tests
{
    /// <summary>The program's own start: Controller.Main with its splash, settings, logging, licence check and main window.</summary>
    public class StartTests
    {
        public StartTests()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }

        [Fact]
        public void MainOpensTheMainWindowWhoseOptionsDialogSavesAChangedSetting()
        {
            bool opened = false;
            string texts = null;
            Ui.RunSta(() =>
            {
                Ui.OnNextDialog(f => f is FormMain, form =>
                {
                    // The splash has closed and the window stays up.
                    Ui.PumpUntil(() => !Application.OpenForms.OfType<Form>().Any(f => f.Name == "FormSplash"));
                    Assert.False(form.IsDisposed);
                    Ui.OnNextDialog(f => f is FormOptions, f =>
                    {
                        // Its title and every text (tab pages too) come from Evrefen.RegistryCleanUP.Common's strings resource.
                        static string Texts(Control c) => c.Text + "\n" + string.Concat(c.Controls.Cast<Control>().Select(Texts));
                        texts = Texts(f);
                        Ui.Find<CheckBox>(f, "ckbRegScanAutoStart").Checked = true;
                        Ui.Click(f, "btnOK");
                    });
                    Ui.Click(form, "rbbOptions");
                    opened = true;
                    form.Close();
                });
                Ui.StartProgram();
            });
            Assert.True(opened);
            Assert.DoesNotContain("Text-ID", texts);
            // The settings file of the start (Controller.ConfigPath).
            string settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Evrefen", Application.ProductName, "settings.xml");
            Assert.Contains("ScanAutostart", File.ReadAllText(settingsFile));
            Assert.True((bool)Settings.GetValue("Main", "ScanAutostart", false));
        }
    }
}
