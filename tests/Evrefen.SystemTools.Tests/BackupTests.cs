using System.IO;
using System.Linq;
using System.Threading;
using Evrefen.SysBackup.Data;
using Evrefen.SysBackup.Worker;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Evrefen.SystemTools.Tests
{
    public class BackupTests : TestBase
    {
        [Fact]
        public void CompressedBackupToDiskCanBeRestoredWithTheSavedProfile()
        {
            string source = Path.Combine(Root, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "letter.txt"), "hello backup");

            var profile = new Profile { Name = "TestProfile", BackupPath = Path.Combine(Root, "backup"), Compress = true, OnlyNewOrChangedFiles = false };
            profile.AddCheckedElement(source, BackupElementType.Folder);

            var done = new ManualResetEvent(false);
            bool finished = false;
            using (var worker = new BackupOnDisk(new TestFrame(Path.Combine(Root, "data")), profile))
            {
                worker.Finish += (s, e) => { finished = true; done.Set(); };
                worker.Cancelled += (s, e) => done.Set();
                worker.CriticalError += (s, e) => done.Set();
                worker.Start();
                Assert.True(done.WaitOne(60000));
            }
            Assert.True(finished);

            // Restore: the restore profile saved beside the backup names the archives, their
            // original folder and the password that opens them.
            string restoreFile = Directory.GetFiles(Root, "*.xml", SearchOption.AllDirectories).Single(f => f.Contains("TestProfile"));
            Profile restore = Profile.GetUserProfile(restoreFile);
            BackupFile archive = restore.BackupFileList.Single();
            Assert.EndsWith(".sbp", archive.Name);
            Assert.Equal(source, restore.PathAdminList.Single().OriginalPath);

            using (var zip = new ZipFile(archive.Name) { Password = restore.DecryptedPassword })
            using (var reader = new StreamReader(zip.GetInputStream(zip.GetEntry("letter.txt"))))
                Assert.Equal("hello backup", reader.ReadToEnd());
        }
    }
}
