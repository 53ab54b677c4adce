using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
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
        public readonly string AppData;
        readonly string _oldAppData;
        readonly bool _hadWordKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word") != null;

        public OfficeFixture()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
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
            // Signatures live below the application data folder: point it at the fixture folder.
            AppData = Path.Combine(InstallPath, "appdata");
            _oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        }

        public IOfficeComponent Load(OfficeProducts product)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            AutoFinder finder = new AutoFinder();
            return finder.LoadObject(product);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldAppData);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\Office\" + Version, false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\" + Version, false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\Word\Addins\Evrefen.Test.Connect", false);
            if (!_hadWordKey)
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\Word", false);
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

        [Fact]
        public void MacroSecurityLevelIsWrittenAndReadBack()
        {
            IOfficeComponent word = _fixture.Load(OfficeProducts.Word);
            ((ISecuritySupport)word).Security.Level = SecurityLevel.Low;
            Assert.Equal(1, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\14.0\Word\Security").GetValue("VBAWarnings"));
            word.Reload();
            Assert.Equal(SecurityLevel.Low, ((ISecuritySupport)word).Security.Level);

            Security.SetStandard(word);
            word.Reload();
            Assert.Equal(SecurityLevel.High, ((ISecuritySupport)word).Security.Level);
        }

        [Fact]
        public void ComAddinIsListedAndDisabled()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Word\Addins\Evrefen.Test.Connect"))
            {
                key.SetValue("FriendlyName", "Evrefen test add-in");
                key.SetValue("LoadBehavior", 3);
            }
            IOfficeComponent word = _fixture.Load(OfficeProducts.Word);
            Addin addin = ((IAddinSupport)word).Addins.Single(a => a.FriendlyName == "Evrefen test add-in");
            Assert.Equal(AddinLoadType.Connected_BootLoad, addin.LoadBehavior);

            addin.LoadBehavior = AddinLoadType.Disconnected;
            Assert.True(addin.Save());
            Assert.Equal(0, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word\Addins\Evrefen.Test.Connect").GetValue("LoadBehavior"));
        }

        [Fact]
        public void SignaturesAreListedFromTheSignaturesFolder()
        {
            string folder = Path.Combine(Path.Combine(Path.Combine(_fixture.AppData), "Microsoft"), "Signatures");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Office.rtf"), @"{\rtf1 Regards}");
            File.WriteAllText(Path.Combine(folder, "Office.txt"), "Regards");
            IOfficeComponent outlook = _fixture.Load(OfficeProducts.Outlook);

            Signature signature = ((IOutlookBaseSupport)outlook).Signatures.Single();
            Assert.Equal("Office", signature.Name);
            Assert.Equal("Office.rtf", signature.RTFFile.Name);
        }

        [Fact]
        public void UnblockedAttachmentIsWrittenToLevel1Remove()
        {
            IOutlookExtendedSupport outlook = (IOutlookExtendedSupport)_fixture.Load(OfficeProducts.Outlook);
            Attachment[] attachments = outlook.AttachmentSecurity;
            Assert.All(attachments, a => Assert.True(a.IsBlocked));

            attachments.Single(a => a.Extension == "exe").IsBlocked = false;
            Attachment.Save((IOfficeComponent)outlook, attachments);
            Assert.Equal("exe", Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\14.0\Outlook\Security").GetValue("Level1Remove"));
            Assert.False(Attachment.Read((IOfficeComponent)outlook).Single(a => a.Extension == "exe").IsBlocked);
        }
    }
}
