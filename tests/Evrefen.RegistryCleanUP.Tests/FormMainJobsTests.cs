using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.Common.Logging;
using Evrefen.Common.Settings;
using Evrefen.RegistryCleanUP.Common.Forms;
using Evrefen.RegistryCleanUP.Controls;
using Evrefen.RegistryCleanUP.Forms;
using Evrefen.RegistryCleanUP.Resources;
using Xunit;

namespace Evrefen.RegistryCleanUP.Tests
{
    /// <summary>The jobs of the main window's ribbon besides scan and clean.</summary>
    public class FormMainJobsTests
    {
        public FormMainJobsTests()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }

        private static void WithMainForm(Action<FormMain> body)
        {
            // WinForms needs an STA thread. The form is disposed once the body returns.
            Ui.RunSta(() =>
            {
                using (var form = new FormMain(new Controller()))
                {
                    // Show creates the handles and controls that the body clicks and reads.
                    form.Show();
                    body(form);
                }
            });
        }

        [Fact]
        public void WizardRunsAnalysisCleaningAndDefragmentationToTheEnd()
        {
            WithMainForm(form =>
            {
                WizardControl wizard = form.WizardControl;
                Label status = Ui.Find<Label>(wizard, "lblStatus");
                bool defragmented = false;
                Exception defragError = null;
                // Subscribe before starting the wizard so that no event raised during the run is
                // missed.
                wizard.Defragmentation.DefragException += (s, e) => defragError = e.RegistryException;
                wizard.Defragmentation.DefragFinish += (s, e) => defragmented = true;
                Ui.Click(wizard, "btnStartWizard");
                // The finish text is the end signal. PumpUntil keeps the message loop running
                // while the wizard works.
                Ui.PumpUntil(() => status.Text == strings.WizardFinish);
                Assert.True(defragmented);
                // The Windows registry API is not here: the defrag step ends in its DefragException, which the wizard traces.
                Assert.NotNull(defragError);
            });
        }

        [Fact]
        public void SchedulerSavesTheUnattendedCleaningTask()
        {
            string tasksFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // This is set before the form exists, and cleared in finally together with the file,
            // even when an assertion fails.
            Environment.SetEnvironmentVariable("EVREFEN_TASKS_FILE", tasksFile);
            try
            {
                WithMainForm(form =>
                {
                    Ui.Click(form, "rbbScheduler");
                    SchedulerControl page = form.SchedulerControl;
                    // Free-edition gate as written: AppSettings.IsFreeware is false, so the page stays enabled.
                    Assert.True(page.Enabled);
                    Ui.Click(page, "btnActivateTask");
                    // The name is built the way the saved task is named, so OpenTask reads back
                    // exactly what btnActivateTask stored.
                    var task = page.TaskManager.OpenTask(string.Format(strings.TaskSchedulerNameDE, form.Frame.AppSettings.AppDisplayName));
                    Assert.Equal(form.Frame.ExecutablePath, task.ApplicationName);
                    Assert.Contains(Frame.SCHEDULE_AUTO_PARAM, task.Parameters);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVREFEN_TASKS_FILE", null);
                File.Delete(tasksFile);
            }
        }

        [Fact]
        public void WindowsToolReportsThatItIsNotAvailable()
        {
            WithMainForm(form =>
            {
                Ui.Click(form, "rbbWindowsTools");
                // The program's error dialog (Evrefen.Common.Trace with an owner) names the missing tool.
                string reported = null;
                // The handler is registered before the click that opens the dialog. It reads the
                // text and closes the dialog so the click can return.
                Ui.OnNextDialog(f => f.Text == "Error", f => { reported = f.Controls.OfType<TextBox>().Single().Text; f.Close(); });
                Ui.Click(form.WindowsToolsControl, "btnWindowsCleanTool");
                Assert.Contains("cleanmgr.exe", reported);
            });
        }

        [Fact]
        public void PasswordSetInTheAppIsAskedAtTheNextStart()
        {
            bool asked = false;
            bool opened = false;
            // The password is set in one UI run. The check happens in a second STA run that starts
            // the program anew.
            WithPasswordSetInTheApp(password => Ui.RunSta(() =>
            {
                Ui.OnNextDialog(f => f is FormProtection, f =>
                {
                    asked = true;
                    Ui.Find<TextBox>(f, "PasswordTextBox").Text = password;
                    Ui.Click(f, "OKButton");
                    // The main form counts as opened only once the protection dialog is gone.
                    Ui.OnNextDialog(m => m is FormMain && !Application.OpenForms.OfType<FormProtection>().Any(), m =>
                    {
                        opened = true;
                        m.Close();
                    });
                });
                Ui.StartProgram();
            }));
            Assert.True(asked);
            Assert.True(opened);
        }

        [Fact]
        public void WrongPasswordConfirmedWithEnterAtStartIsReportedAndTheDialogStaysOpen()
        {
            string reported = null;
            bool opened = false;
            WithPasswordSetInTheApp(password => Ui.RunSta(() =>
            {
                Ui.OnNextDialog(f => f is FormProtection, f =>
                {
                    TextBox box = Ui.Find<TextBox>(f, "PasswordTextBox");
                    // The error provider is a private field and can only be reached through
                    // reflection.
                    var errors = (ErrorProvider)typeof(FormProtection).GetField("errorProvider1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                    // The "x" prefix guarantees a wrong password.
                    box.Text = "x" + password;
                    PressEnter(box);
                    reported = errors.GetError(box);
                    // This handler is registered after the wrong attempt, so it can only match the
                    // form opened by the correct password.
                    Ui.OnNextDialog(m => m is FormMain && !Application.OpenForms.OfType<FormProtection>().Any(), m =>
                    {
                        opened = true;
                        m.Close();
                    });
                    box.Text = password;
                    PressEnter(box);
                });
                Ui.StartProgram();
            }));
            Assert.Equal(strings.InvalidPassword, reported);
            Assert.True(opened);
        }

        /// <summary>
        /// Sets a new password through the app's protection button, hands it to the next start (the program's own,
        /// Controller.Main), then puts back the settings and protection files that it wrote.
        /// </summary>
        private static void WithPasswordSetInTheApp(Action<string> nextStart)
        {
            // A new Guid gives a password that no earlier run has stored.
            string password = Guid.NewGuid().ToString("N");
            string protectionFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrefen", "protection.config");
            // Null means there was no file before; the finally block then deletes it instead of
            // restoring it.
            string protectionBefore = File.Exists(protectionFile) ? File.ReadAllText(protectionFile) : null;
            string userSettings = null;
            try
            {
                WithMainForm(form =>
                {
                    // The path is captured inside the run, so finally deletes the settings file
                    // only when the form got this far.
                    userSettings = form.Frame.DataPath + UserSettings.FILENAME;
                    // The dialog handler must exist before the button that opens the dialog is
                    // clicked.
                    Ui.OnNextDialog(f => f is FormProtection, f =>
                    {
                        Ui.Find<TextBox>(f, "PasswordTextBox").Text = password;
                        Ui.Find<TextBox>(f, "RepeatPasswordTextBox").Text = password;
                        Ui.Click(f, "OKButton");
                    });
                    Ui.Click(form, "rbbAppProtection");
                    form.Close();
                });
                nextStart(password);
            }
            finally
            {
                if (userSettings != null)
                    File.Delete(userSettings);
                if (protectionBefore == null)
                    File.Delete(protectionFile);
                else
                    File.WriteAllText(protectionFile, protectionBefore);
            }
        }

        private static void PressEnter(TextBox box)
        {
            // OnKeyUp is protected, so reflection raises it with Enter as if the key were pressed.
            // DoEvents then runs the messages it queued.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
            Application.DoEvents();
        }
    }
}
