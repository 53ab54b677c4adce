using System;
using System.Diagnostics;
using System.IO;
using Evrefen.SystemControl.Controls;
using Xunit;

namespace Evrefen.SystemControl.Tests
{
    [Collection("FormMain")]
    public class UpdateTests
    {
        private readonly FormMainFixture _fixture;

        public UpdateTests(FormMainFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>The update check asks the stand-in server (the setting points at 127.0.0.1:8731), which answers from a file.</summary>
        [Fact]
        public void UpdateCheckShowsNewerVersionFromServer()
        {
            // The server returns this file's text as its answer.
            string answer = Path.GetTempFileName();
            File.WriteAllText(answer, "<OnlineVersion><Major>99</Major><Minor>0</Minor><Revision>0</Revision><Build>0</Build></OnlineVersion><Name>SystemControl</Name><DownloadUrl>http://127.0.0.1:8731/setup.exe</DownloadUrl>");
            string server = Path.Combine(Path.GetDirectoryName(typeof(UpdateTests).Assembly.Location), "EvrefenUpdateServer.exe");
            var process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" http://127.0.0.1:8731/ \"{1}\"", server, answer)) { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // The server writes a line once it listens; reading it keeps the check from
                // running before that.
                process.StandardOutput.ReadLine();
                _fixture.Click("rbiUpdate_Click");
                var update = (UpdateControl)FormMainFixture.Get(_fixture.Form, "UpdateControl");
                var result = update.CheckForUpdate();
                Assert.Equal(99, result.OnlineVersion.Major);
                Assert.Contains("99", update.ResultLabel.Text);
            }
            finally
            {
                // Killing the server in every case frees the port for the next run.
                process.Kill();
                File.Delete(answer);
            }
        }
    }
}
