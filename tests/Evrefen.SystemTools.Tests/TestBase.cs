using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using Xunit;

namespace Evrefen.SystemTools.Tests
{
    /// <summary>Starts the tests behind the component licence check and gives each a temp folder.</summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly string Root;

        protected TestBase()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            Root = Path.Combine(Path.GetTempPath(), "evrefen-systools-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        public virtual void Dispose()
        {
            try { Directory.Delete(Root, true); } catch { }
        }
    }
}
