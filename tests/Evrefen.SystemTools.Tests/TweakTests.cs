using System;
using System.Linq;
using Evrefen.Tweak;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.SystemTools.Tests
{
    public class TweakTests : TestBase
    {
        private const string SubKey = @"Software\Policies\Microsoft\Internet Explorer\Control Panel";

        [Fact]
        public void InternetExplorerTweakIsWrittenAndResetInTheRegistry()
        {
            var frame = new TestFrame(Root);
            try
            {
                IEConfig tweak = IEConfig.GetTweakOptions(frame, IETweakType.General).Single(t => t.Name == "GeneralTab");

                tweak.Change(true);
                tweak.SetTweakOptions(frame);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey))
                    Assert.Equal(1, Convert.ToInt32(key.GetValue("GeneralTab")));

                // Back to the default: the value is removed again.
                tweak.Change(false);
                tweak.SetTweakOptions(frame);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey))
                    Assert.Null(key?.GetValue("GeneralTab"));
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey, true))
                    key?.DeleteValue("GeneralTab", false);
            }
        }
    }
}
