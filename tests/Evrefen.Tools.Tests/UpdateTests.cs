using System;
using System.Reflection;
using Evrefen.Common.Update;
using Xunit;

namespace Evrefen.Tools.Tests
{
    public class UpdateTests : ToolsFixture
    {
        [Fact]
        public void UpdateServerSearchFindsTheNewerOnlineVersion()
        {
            string url = StartUpdateServer("2.1.0.0");
            var worker = new UpdateWorker(new CurrentVersionData("TestApp", "/tmp", new Version(2, 0, 0, 0), "/tmp"), new WorkerVisualStyle(true, true)) { Url = url };
            OnlineVersionData found = null;
            worker.EndSearch += (s, e) => found = e.Value;

            worker.Search(false);

            Assert.Equal(new Version(2, 1, 0, 0), found.OnlineVersion);
            Assert.True(new OnlineVersion().Read(found).CompareVersion(found) > 0);
        }

        [Theory]
        [InlineData("1.2.3.4", "1.2.3.5", true)]
        [InlineData("1.2.3.4", "1.2.3.4", false)]
        [InlineData("1.3.0.0", "1.2.9.9", false)]
        public void UpdaterComparesTheGivenVersionWithTheOnlineOne(string given, string online, bool newer)
        {
            string url = StartUpdateServer(online);
            Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", url);
            try
            {
                // The Controller names the thread it is made on, as the program's main thread.
                string[] args = { "programm=TestApp", "version=" + given };
                Evrefen.Update.Controller controller = null;
                var thread = new System.Threading.Thread(() => controller = new Evrefen.Update.Controller(ref args));
                thread.Start();
                thread.Join();

                Assert.True((bool)Call(Get(controller, "oConnect"), "StartConnection"));
                Call(Get(controller, "oOnlineVersion"), "Get");
                Assert.Equal(online, Get(controller, "OnlineFileVersion"));
                Assert.Equal(newer, Call(Get(controller, "oCompareVersions"), "IsNewer"));
            }
            finally
            {
                Evrefen.Update.Settings.UpdateSettings.SetValue("Update", "updateurl", "http://127.0.0.1:8731/OverviewV1.asmx");
            }
        }
    }
}
