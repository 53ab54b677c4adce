using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evrefen.SystemControl.Controls;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    /// <summary>Office pages on the Office 2010 (Word, Outlook) the fixture seeds.</summary>
    [Collection("FormMain")]
    public class OfficeJobsTests
    {
        private const string Word = FormMainFixture.OfficeKey + @"\Word";
        private readonly FormMainFixture _fixture;

        public OfficeJobsTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        private static T Field<T>(object target, string name)
        {
            return (T)FormMainFixture.Get(target, name);
        }

        private static void SelectTab(Control control, string tab)
        {
            Field<TabControl>(control, "tabControl1").SelectedTab = Field<TabPage>(control, tab);
            Application.DoEvents();
        }

        private static void SeedWordOptions()
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Word + @"\Data"))
                key.SetValue("Settings", new byte[] { 1, 2, 3 });
        }

        [Fact]
        public void WordSecurityIsSetAndQuickRepairResetsTheOptions()
        {
            _fixture.Click("rbbWord_Click");
            var word = Assert.IsType<WordControl>(_fixture.ClientControl);
            SelectTab(word, "tabSecurity");
            FormMainFixture.Call(word, "SetSecurity", Field<RadioButton>(word, "rdoLow"));
            Assert.Equal(1, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Word + @"\Security").GetValue("VBAWarnings"));

            SeedWordOptions();
            SelectTab(word, "tabRepair");
            Field<CheckBox>(word, "ckbRepairOptions").Checked = true;
            _fixture.Frame.UserSettings.ShowRepairSuccess = false;
            FormMainFixture.CloseDialog(() => FormMainFixture.Call(word, "QuickRepair_Click"), DialogResult.Yes);
            _fixture.Frame.UserSettings.ShowRepairSuccess = true;
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Word + @"\Data"));
        }

        [Fact]
        public void OfficeWizardRepairsTheChosenApplication()
        {
            SeedWordOptions();
            _fixture.Click("rbbOfficeWizard_Click");
            var wizard = Assert.IsType<OfficeWizardControl>(_fixture.ClientControl);
            var ckbWord = Field<CheckBox>(wizard, "ckbWord");
            FormMainFixture.Pump(() => ckbWord.Enabled, 10);
            ckbWord.Checked = true;
            string message = FormMainFixture.CloseDialog(() => FormMainFixture.Call(wizard, "btnStartWizard_Click"));
            Assert.Contains("Repair success", message);
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Word + @"\Data"));
        }

        [Fact]
        public void LanguageChangeKeepsTheChosenMenuAnimation()
        {
            _fixture.Click("rbbOffice_Click");
            var office = Assert.IsType<OfficeControl>(_fixture.ClientControl);
            SelectTab(office, "tabRepair");
            var animations = Field<ComboBox>(office, "cboMenuAnimation");
            animations.SelectedItem = NamedMenuAnimation.Find(Evrefen.Office.Data.MenuAnimation.Slide);
            var component = Field<Evrefen.Office.IOfficeComponent>(office, "OfficeComponent");
            Func<Evrefen.Office.Data.MenuAnimation> stored = () => Evrefen.Office.Data.OfficeCommonBase.Read(component).MenuAnimation;
            Assert.Equal(Evrefen.Office.Data.MenuAnimation.Slide, stored());
            SelectTab(office, "tabFolder");
            FormMainFixture.Call(_fixture.Form, "cmsOptions_Opening", null, new System.ComponentModel.CancelEventArgs());
            try
            {
                FormMainFixture.Call(_fixture.Form, "Language_Changed", FormMainFixture.Get(_fixture.Form, "mnuLanguagesGerman"));
                Assert.Equal(Evrefen.Office.Data.MenuAnimation.Slide, stored());
            }
            finally
            {
                FormMainFixture.Call(_fixture.Form, "Language_Changed", FormMainFixture.Get(_fixture.Form, "mnuLanguagesEnglish"));
            }
        }

        private static readonly string Profiles = Evrefen.Common.Windows.IsNTOS
            ? @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles"
            : @"Software\Microsoft\Windows Messaging Subsystem\Profiles";

        /// <summary>A mail profile with one account and one data file (a file of this run).</summary>
        private static void SeedOutlookProfile()
        {
            string pst = Path.Combine(FormMainFixture.ConfigHome, "Outlook.pst");
            File.WriteAllText(pst, "pst");
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Profiles + @"\Outlook\0a0d020000000000c000000000000046"))
            {
                key.SetValue("001f6700", pst);
                key.SetValue("001f3001", "Personal Folders");
            }
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Profiles + @"\Outlook\9375CFF0413111d3B88A00104B2A6676\00000001"))
                key.SetValue("Account Name", "test@example.org");
        }

        [Fact]
        public void OutlookBackupWizardExportsAccountsAndDataFilesAndRestoreWizardImportsThem()
        {
            SeedOutlookProfile();
            string target = Path.Combine(FormMainFixture.ConfigHome, "OutlookBackup");
            _fixture.Frame.UserSettings.ShowExportSuccess = false;
            try
            {
                FormMainFixture.CloseDialog(() => _fixture.Click("StartButtonForm_OpenOutlookExport"), DialogResult.None, wizard =>
                {
                    Field<ComboBox>(wizard, "cboDestinationPathList").Text = target;
                    FormMainFixture.Call(wizard, "btnFinish_Click");
                });
                Assert.True(File.Exists(Path.Combine(target, "Outlook.pst")));
                Assert.Contains(Directory.GetFiles(target), f => File.ReadAllText(f).Contains("test@example.org"));

                // Restore: the wizard offers the backup of the folder just used and writes the account back.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Profiles + @"\Outlook\9375CFF0413111d3B88A00104B2A6676");
                _fixture.Frame.UserSettings.ShowImportSuccess = false;
                FormMainFixture.CloseDialog(() => _fixture.Click("StartButtonForm_OpenOutlookImport"), DialogResult.None, wizard =>
                {
                    Field<ListView>(wizard, "lvwAvailableBackupFiles").Items[0].Selected = true;
                    FormMainFixture.Call(wizard, "btnFinish_Click");
                });
                Assert.Equal("test@example.org", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Profiles + @"\Outlook\9375CFF0413111d3B88A00104B2A6676\00000001").GetValue("Account Name"));
            }
            finally
            {
                _fixture.Frame.UserSettings.ShowExportSuccess = true;
                _fixture.Frame.UserSettings.ShowImportSuccess = true;
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Profiles, false);
            }
        }

        [Fact]
        public void OutlookBackupWizardTakesADestinationOfSpaces()
        {
            Exception error = null;
            bool finish = true;
            FormMainFixture.CloseDialog(() => _fixture.Click("StartButtonForm_OpenOutlookExport"), DialogResult.None, wizard =>
            {
                try
                {
                    Field<ComboBox>(wizard, "cboDestinationPathList").Text = " ";
                    finish = Field<Button>(wizard, "btnFinish").Enabled;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                wizard.Close();
            });
            Assert.Null(error);
            Assert.False(finish);
        }

        [Fact]
        public void OutlookListsDataFilesAndSignaturesAndSavesAttachmentsAndJournal()
        {
            SeedOutlookProfile();
            string signatures = Path.Combine(FormMainFixture.ConfigHome, "Microsoft", "Signatures");
            Directory.CreateDirectory(signatures);
            File.WriteAllText(Path.Combine(signatures, "Office.rtf"), @"{\rtf1 Regards}");
            // Attachment types and journal entries are read for the program's language (set on its own thread).
            System.Threading.Thread.CurrentThread.CurrentCulture = _fixture.Frame.UserSettings.CultureInfo;
            try
            {
                _fixture.Click("rbbOutlook_Click");
                var outlook = Assert.IsType<OutlookControl>(_fixture.ClientControl);
                SelectTab(outlook, "tabPSTFiles");
                Assert.Equal("Personal Folders", Field<ListView>(outlook, "lvwPSTFiles").Items.Cast<ListViewItem>().Single().Text);
                SelectTab(outlook, "tabSignatures");
                FormMainFixture.Call(outlook, "SignatureRefresh_Click");
                Assert.Equal("Office", Field<ListView>(outlook, "lvwSignatures").Items.Cast<ListViewItem>().Single().Text);

                SelectTab(outlook, "tabAttachments");
                Field<ListView>(outlook, "lvwAttachBlocked").Items.Cast<ListViewItem>().Single(i => i.Text == "exe").Selected = true;
                FormMainFixture.Call(outlook, "AttachUnblockCurrent_Click");
                Assert.Equal("exe", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(FormMainFixture.OfficeKey + @"\Outlook\Security").GetValue("Level1Remove"));
                Assert.Contains(Field<ListView>(outlook, "lvwAttachUnblocked").Items.Cast<ListViewItem>(), i => i.Text == "exe");

                SelectTab(outlook, "tabJournal");
                var journal = Field<ListView>(outlook, "lvwJournals").Items[0];
                journal.Checked = !journal.Checked;
                var saved = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Shared Tools\Outlook\Journaling\" + ((Evrefen.Office.Data.Journal)journal.Tag).Name);
                Assert.Equal(journal.Checked ? (object)1 : null, saved == null ? null : saved.GetValue("Enabled"));
            }
            finally
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Profiles, false);
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Shared Tools\Outlook", false);
            }
        }
    }
}
