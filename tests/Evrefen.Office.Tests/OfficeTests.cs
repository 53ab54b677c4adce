/*
 * Tests of Evrefen.Office against a fake Office 14.0 installation in the registry and a temp
 * folder. OfficeFixture is shared by every test in OfficeTests through IClassFixture. It fills the
 * reader's private static licence list through reflection and copies the test assembly under
 * Word's and Outlook's executable names. It writes HKLM InstallRoot keys that point to that
 * folder. Its Dispose removes the 14.0 trees in HKLM and HKCU and then the folder. Tests load
 * components through AutoFinder and cast them to support interfaces; several reach private fields,
 * constructors and methods through reflection. Tests that add programs or change shared static
 * state undo it in finally so later tests see the fixture unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Evrefen.Common;
using Evrefen.Office;
using Evrefen.Office.Data;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.Office.Tests
{
    /// <summary>
    /// Seeds an Office 2010 (14.0) with Word and Outlook: install keys in HKLM pointing at a temp
    /// folder that holds the program files, and removes keys and folder afterwards.
    /// </summary>
    public class OfficeFixture : IDisposable
    {
        /// <summary>
        /// This one constant builds every registry path and is the Versionshort the detection test
        /// expects.
        /// </summary>
        public const string Version = "14.0";
        public readonly string InstallPath;

        /// <summary>The Office library's licence list (its lic.xml ships without products).</summary>
        public static readonly FieldInfo LicenceList = typeof(OfficeVersionReader).GetField("_licenses", BindingFlags.NonPublic | BindingFlags.Static);

        public OfficeFixture()
        {
            // The design-time licence context is set before any component is created.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            // Tests only: every product in the licence list, as the design-time context for the component licence.
            List<string> products = Enum.GetNames(typeof(OfficeProducts)).Select(name => name.ToLower()).ToList();
            products.Sort();
            // The list goes into the static field, so it affects every test in the process until
            // it is changed again.
            LicenceList.SetValue(null, products);
            InstallPath = Path.Combine(Path.GetTempPath(), "evrefen-office-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(InstallPath);
            // The program files are copies of the test assembly, stored under Office executable
            // names in the folder the registry keys point to.
            string programFile = typeof(OfficeFixture).Assembly.Location;
            File.Copy(programFile, Path.Combine(InstallPath, "WINWORD.EXE"));
            File.Copy(programFile, Path.Combine(InstallPath, "OUTLOOK.EXE"));
            foreach (string app in new[] { "Word", "Outlook" })
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\" + Version + @"\" + app + @"\InstallRoot"))
                {
                    // The Path value ends with a directory separator, the same way every
                    // InstallRoot key in these tests is written.
                    key.SetValue("Path", InstallPath + Path.DirectorySeparatorChar);
                }
            }
        }

        /// <summary>
        /// The culture is set to en-US on the calling thread, and a new AutoFinder is created for
        /// every call.
        /// </summary>
        public IOfficeComponent Load(OfficeProducts product)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            AutoFinder finder = new AutoFinder();
            return finder.LoadObject(product);
        }

        public void Dispose()
        {
            // Passing false means a missing tree does not throw. HKCU is cleared as well because
            // tests such as the Outlook search one write settings there.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Office\" + Version, false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\" + Version, false);
            Directory.Delete(InstallPath, true);
        }

    }

    /// <summary>
    /// xUnit creates one OfficeFixture for the whole class. The registry keys, install folder and
    /// licence list are therefore shared by all the tests below.
    /// </summary>
    public class OfficeTests : IClassFixture<OfficeFixture>
    {
        readonly OfficeFixture _fixture;

        public OfficeTests(OfficeFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void InstalledProductsAreDetectedFromTheRegistry()
        {
            Assert.True(OfficeVersionReader.Exists(OfficeProducts.Word));
            // No Excel key exists under 14.0, so Exists must return false for Excel even though
            // Word is present.
            Assert.False(OfficeVersionReader.Exists(OfficeProducts.Excel));
            IOfficeComponent word = _fixture.Load(OfficeProducts.Word);
            Assert.IsType<Word2010>(word);
            Assert.Equal("14.0", word.VersionReader.Versionshort);
        }

        /// <summary>
        /// FrontPage at 14.0 has no component; after Word was loaded the same finder must not hand
        /// Word back for it.
        /// </summary>
        [Fact]
        public void ProductWithoutComponentIsNotInstalledAfterAnEarlierLoad()
        {
            // The FrontPage program file and its key exist only for this test and are removed in
            // finally.
            string frontpage = Path.Combine(_fixture.InstallPath, "FRONTPG.EXE");
            File.Copy(typeof(OfficeFixture).Assembly.Location, frontpage);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\" + OfficeFixture.Version + @"\FrontPage\InstallRoot"))
                {
                    key.SetValue("Path", _fixture.InstallPath + Path.DirectorySeparatorChar);
                }
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // The same finder serves both loads, so anything cached from loading Word must not
                // leak into the FrontPage result.
                AutoFinder finder = new AutoFinder();
                Assert.IsType<Word2010>(finder.LoadObject(OfficeProducts.Word));
                Assert.IsType<ComponentNotInstalled>(finder.LoadObject(OfficeProducts.Frontpage));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Office\" + OfficeFixture.Version + @"\FrontPage", false);
                File.Delete(frontpage);
            }
        }

        [Fact]
        public void DisablingTheSearchDownloadPromptStoresOne()
        {
            // Setting the property must write the DWORD value 1 under HKCU. The getter must then
            // read it back as true.
            IOfficeComponent outlook = _fixture.Load(OfficeProducts.Outlook);
            ((IOutlookExtended2007Support)outlook).IsSearchDownloadPromptDisabled = true;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\" + OfficeFixture.Version + @"\Outlook\Search"))
            {
                Assert.Equal(1, key.GetValue("DisableSearchDownloadPrompt"));
            }
            Assert.True(((IOutlookExtended2007Support)outlook).IsSearchDownloadPromptDisabled);
        }

        [Fact]
        public void OutlookToolbarRepairReportsSuccess()
        {
            IOfficeComponent outlook = _fixture.Load(OfficeProducts.Outlook);
            // Only the toolbar repair is requested, and the call must report success.
            Assert.True(((IRepairSupport)outlook).Repair(new RepairOptions { Toolbars = true }));
        }

        /// <summary>
        /// Reading Name builds the plug-in's form; a status handler attached afterwards still gets
        /// the form's status texts.
        /// </summary>
        [Fact]
        public void ExcelPluginForwardsStatusTextToAHandlerAttachedAfterTheForm()
        {
            var plugin = new Evrefen.Excel.Plugin();
            try
            {
                Assert.Equal("Excel", plugin.Name);
                StringReturnEventArgs received = null;
                plugin.OnSetStatusText += (sender, e) => received = e;
                // The private form field and the form's event delegate field are read through
                // reflection. Invoking the delegate directly acts as the form raising a status
                // text. If it was null, nothing is forwarded and Assert.Same fails.
                object form = typeof(Evrefen.Excel.Plugin).GetField("_formexcel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);
                var formEvent = (StringReturnEventHandler)form.GetType().GetField("OnSetStatusText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var args = new StringReturnEventArgs("Ready");
                formEvent?.Invoke(form, args);
                Assert.Same(args, received);
            }
            finally
            {
                plugin.Dispose();
            }
        }

        /// <summary>
        /// Installs one more program of the fixture's Office for the action, and removes it again.
        /// </summary>
        void WithProgram(string app, string file, Action action)
        {
            string program = Path.Combine(_fixture.InstallPath, file);
            File.Copy(typeof(OfficeFixture).Assembly.Location, program);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\" + OfficeFixture.Version + @"\" + app + @"\InstallRoot"))
                {
                    key.SetValue("Path", _fixture.InstallPath + Path.DirectorySeparatorChar);
                }
                // The action runs while the extra program file and its InstallRoot key exist.
                action();
            }
            finally
            {
                // The app's whole key tree and the program file are removed even if the action
                // throws.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Office\" + OfficeFixture.Version + @"\" + app, false);
                File.Delete(program);
            }
        }

        /// <summary>
        /// Saving a security value makes the component read its settings again; the new settings
        /// keep the options that the 2002 and later versions add (PowerPoint, and Word alike).
        /// </summary>
        [Fact]
        public void SecurityReadAfterASaveKeepsTheVersionsOptions()
        {
            WithProgram("PowerPoint", "POWERPNT.EXE", () =>
            {
                foreach (OfficeProducts product in new[] { OfficeProducts.Powerpoint, OfficeProducts.Word })
                {
                    // Each product is loaded fresh, and its Security object must report VBOM
                    // access support both before and after a save.
                    ISecuritySupport component = (ISecuritySupport)_fixture.Load(product);
                    Assert.True(component.Security.AccessVBOMSupport);
                    // Setting Level saves the value, and the component then reads its settings
                    // again.
                    component.Security.Level = SecurityLevel.Low;
                    Assert.True(component.Security.AccessVBOMSupport, product + " after the save");
                }
            });
        }

        /// <summary>
        /// A clone shares the component's cached lists; collecting the clone leaves them to the
        /// component.
        /// </summary>
        [Fact]
        public void ACollectedCloneLeavesTheComponentItsFolders()
        {
            IOfficeComponent word = _fixture.Load(OfficeProducts.Word);
            Assert.NotEmpty(((IFolderSupport)word).Folders);
            // The clone is made on a separate thread. GC.Collect and WaitForPendingFinalizers then
            // let the unreferenced clone be collected and finalized before the folders are
            // checked.
            Thread cloning = new Thread(() => word.Clone());
            cloning.Start();
            cloning.Join();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.All(((IFolderSupport)word).Folders, folder => Assert.NotNull(folder));
        }

        /// <summary>
        /// Each repair with backups on copies the file it resets to the backup folder, also when an
        /// earlier repair left a copy of that file there: Word's normal template, Excel's toolbars.
        /// The plug-ins' Office reader is given the fixture's version (its lookup table is not in
        /// this build).
        /// </summary>
        [Fact]
        public void ASecondRepairWithBackupsResetsTheFileAgain()
        {
            // The backup folder lies inside the install folder and is passed with a trailing
            // separator.
            string backups = Path.Combine(_fixture.InstallPath, "backups") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(backups);
            // Settings and logging are pointed into the fixture folder before the plug-ins are
            // used.
            Evrefen.Common.Settings.Settings.Config(_fixture.InstallPath, "settings.xml");
            Evrefen.Common.Logging.LogManager.Config(new Evrefen.Common.Logging.LogConfig { LogPath = _fixture.InstallPath });
            string oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // On Unix, .NET resolves SpecialFolder.ApplicationData from XDG_CONFIG_HOME. The
            // template and toolbar files therefore land inside the fixture folder, and the old
            // value is restored in finally.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_fixture.InstallPath, "appdata"));
            try
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string template = Path.Combine(appData, "Microsoft", "Vorlagen", "normal.dot");
                string toolbars = Path.Combine(appData, "Microsoft", "Excel", "Excel14.xlb");
                Directory.CreateDirectory(Path.GetDirectoryName(template));
                Directory.CreateDirectory(Path.GetDirectoryName(toolbars));
                object word = AppProperties(new Evrefen.Word.Plugin { XmlMainSection = "Word" }, backups);
                object excel = AppProperties(new Evrefen.Excel.Plugin { XmlMainSection = "Excel" }, backups);
                // The second run checks that a repair resets the file again after the first run
                // has already left a copy of it in the backup folder.
                for (int run = 1; run <= 2; run++)
                {
                    File.WriteAllText(template, "template " + run);
                    File.WriteAllText(toolbars, "toolbars " + run);
                    // Only Word's result is asserted. Both repairs are judged by whether the reset
                    // files are gone afterwards.
                    Assert.True((bool)Repair(word, false, false, true, false), "Word repair " + run);
                    Repair(excel, false, true, false);
                    Assert.False(File.Exists(template), "template after repair " + run);
                    Assert.False(File.Exists(toolbars), "toolbars after repair " + run);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldAppData);
            }
        }

        /// <summary>
        /// Builds a plug-in's internal AppProperties object. It creates an OfficeReader whose
        /// private _versionshort is 14.0 and finds the type named after the plug-in's namespace. It
        /// calls the non-public constructor with a registry path, the backup path, the plug-in and
        /// the reader. For Evrefen.Word, removing the "Evrefen." prefix gives the path
        /// Software\Microsoft\Office\14.0\Word.
        /// </summary>
        static object AppProperties(object plugin, string backupPath)
        {
            OfficeReader.OfficeReader reader = new OfficeReader.OfficeReader();
            typeof(OfficeReader.OfficeReader).GetField("_versionshort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(reader, OfficeFixture.Version);
            Type type = plugin.GetType().Assembly.GetType(plugin.GetType().Namespace + ".AppProperties");
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { @"Software\Microsoft\Office\" + OfficeFixture.Version + @"\" + plugin.GetType().Namespace.Substring("Evrefen.".Length), backupPath, plugin, reader }, null);
        }

        static object Repair(object appProperties, params object[] arguments)
        {
            // The non-public instance method is found by its name alone and invoked with the
            // arguments as given.
            return appProperties.GetType().GetMethod("Repair", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(appProperties, arguments);
        }

        [Fact]
        public void ExtendedSecuritySaveEntryKeepsToItsOwnBit()
        {
            // HasFlag is true only when every bit of its argument is set. It is false here only if
            // NoVBA and EnableCOMAddIns share no bit with the two entries combined.
            ExtendedSecuritySaveEntries entries = ExtendedSecuritySaveEntries.CreateVBAProjects | ExtendedSecuritySaveEntries.EventsEnabled;
            Assert.False(entries.HasFlag(ExtendedSecuritySaveEntries.NoVBA));
            Assert.False(entries.HasFlag(ExtendedSecuritySaveEntries.EnableCOMAddIns));
        }

        /// <summary>
        /// Without the test's list the reader loads the shipped lic.xml, which grants no product.
        /// </summary>
        [Fact]
        public void OfficeJobRefusesWithTheShippedLicenceList()
        {
            // The test's list is saved and the field set to null, so the reader falls back to the
            // shipped lic.xml.
            object testList = OfficeFixture.LicenceList.GetValue(null);
            OfficeFixture.LicenceList.SetValue(null, null);
            try
            {
                var refusal = Assert.Throws<LicenseException>(() => _fixture.Load(OfficeProducts.Word));
                Assert.Equal("You have not a license to create an instance.", refusal.Message);
            }
            finally
            {
                // The saved list is put back so the other tests sharing the static field can still
                // load products.
                OfficeFixture.LicenceList.SetValue(null, testList);
            }
        }
    }
}
