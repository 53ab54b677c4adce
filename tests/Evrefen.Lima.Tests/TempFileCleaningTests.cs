using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Evrefen.Lima.Tests
{
    public class TempFileCleaningTests
    {
        [Fact]
        public void TempFileCleaningFindsAndDeletesJunkInTheTempFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "evrefen-temp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.tmp"), "0123456789");
            File.WriteAllText(Path.Combine(dir, "sub", "b.log"), "01234");
            try
            {
                var host = Path.Combine(Path.GetDirectoryName(typeof(TempFileCleaningTests).Assembly.Location), "TempCleanerHost.exe");
                // The host runs as its own process with TMPDIR set to the test folder, so the temp
                // path it cleans holds only the files seeded here.
                var start = new ProcessStartInfo("mono", "\"" + host + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = dir
                };
                start.EnvironmentVariables["TMPDIR"] = dir;
                string output;
                using (var process = Process.Start(start))
                {
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }

                // The host prints the number of bytes it found: 10 from a.tmp plus 5 from
                // sub/b.log gives "15".
                Assert.Equal("15", output.Trim());
                // The subfolder must go too, not only the files in it.
                Assert.Empty(Directory.GetFileSystemEntries(dir));
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
