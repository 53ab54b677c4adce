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
        public const string Version = "14.0";
        public readonly string InstallPath;

        /// <summary>The Office library's licence list (its lic.xml ships without products).</summary>
        public static readonly FieldInfo LicenceList = typeof(OfficeVersionReader).GetField("_licenses", BindingFlags.NonPublic | BindingFlags.Static);

        public OfficeFixture()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            // Tests only: every product in the licence list, as the design-time context for the component licence.
            List<string> products = Enum.GetNames(typeof(OfficeProducts)).Select(name => name.ToLower()).ToList();
            products.Sort();
            LicenceList.SetValue(null, products);
            InstallPath = Path.Combine(Path.GetTempPath(), "evrefen-office-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(InstallPath);
            string programFile = typeof(OfficeFixture).Assembly.Location;
            File.Copy(programFile, Path.Combine(InstallPath, "WINWORD.EXE"));
            File.Copy(programFile, Path.Combine(InstallPath, "OUTLOOK.EXE"));
            foreach (string app in new[] { "Word", "Outlook" })
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\" + Version + @"\" + app + @"\InstallRoot"))
                {
                    key.SetValue("Path", InstallPath + Path.DirectorySeparatorChar);
                }
            }
        }

        public IOfficeComponent Load(OfficeProducts product)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            AutoFinder finder = new AutoFinder();
            return finder.LoadObject(product);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Office\" + Version, false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\" + Version, false);
            Directory.Delete(InstallPath, true);
        }

    }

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
            string frontpage = Path.Combine(_fixture.InstallPath, "FRONTPG.EXE");
            File.Copy(typeof(OfficeFixture).Assembly.Location, frontpage);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Office\" + OfficeFixture.Version + @"\FrontPage\InstallRoot"))
                {
                    key.SetValue("Path", _fixture.InstallPath + Path.DirectorySeparatorChar);
                }
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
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

        [Fact]
        public void ExtendedSecuritySaveEntryKeepsToItsOwnBit()
        {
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
            object testList = OfficeFixture.LicenceList.GetValue(null);
            OfficeFixture.LicenceList.SetValue(null, null);
            try
            {
                var refusal = Assert.Throws<LicenseException>(() => _fixture.Load(OfficeProducts.Word));
                Assert.Equal("You have not a license to create an instance.", refusal.Message);
            }
            finally
            {
                OfficeFixture.LicenceList.SetValue(null, testList);
            }
        }
    }
}
