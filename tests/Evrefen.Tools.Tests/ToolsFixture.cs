using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evrefen.Tools.Tests
{
    using Registry = Microsoft.Win32.Registry;

    /// <summary>
    /// Starts the tests behind the component licence check; helpers for a broken-uninstall
    /// registry fixture, the update stand-in server and private members of the programs.
    /// </summary>
    public abstract class ToolsFixture : IDisposable
    {
        protected const string UninstallPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// The random suffix gives each test instance its own uninstall key, so Dispose removes
        /// only the key this instance made and never touches another run's entry.
        /// </summary>
        protected readonly string BrokenKey = "evrefentoolstest" + Guid.NewGuid().ToString("N");
        private Process _server;
        private string _answer;

        protected ToolsFixture()
        {
            // This is set in the constructor, before any test creates a component, so the licence
            // checks those components make run against a design-time context.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }

        /// <summary>An uninstall entry whose uninstaller does not exist: a registry problem.</summary>
        protected void CreateBrokenUninstallEntry()
        {
            // The key goes under the current user, so no admin rights are needed for it; the
            // uninstaller path points at a file that does not exist.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(UninstallPath + @"\" + BrokenKey))
            {
                key.SetValue("DisplayName", "Evrefen tools test");
                key.SetValue("UninstallString", @"C:\EvrefenMissing\uninstall.exe");
            }
        }

        protected bool BrokenUninstallEntryExists()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(UninstallPath + @"\" + BrokenKey))
                return key != null;
        }

        /// <summary>
        /// Starts stubs/EvrefenUpdateServer on a free loopback port, answering with the version given
        /// and serving the files of filesFolder (the setup named in the answer).
        /// </summary>
        protected string StartUpdateServer(string onlineVersion, string filesFolder = null, string setupName = "setup.exe")
        {
            // Port 0 lets the system pick a free port. The listener is stopped again at once so
            // the server process can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string dir = Path.GetDirectoryName(typeof(ToolsFixture).Assembly.Location);
            string answer = _answer = Path.Combine(Path.GetTempPath(), "evrefen-update-" + Guid.NewGuid().ToString("N") + ".xml");
            // System.Version fills in parts that are not given with -1, so "2.1" would write Build
            // and Revision as -1.
            Version v = new Version(onlineVersion);
            File.WriteAllText(answer,
                $"<OnlineVersion><Major>{v.Major}</Major><Minor>{v.Minor}</Minor><Build>{v.Build}</Build><Revision>{v.Revision}</Revision></OnlineVersion>" +
                $"<Name>TestApp</Name><FileLength>10</FileLength><DownloadUrl>http://127.0.0.1:{port}/{setupName}</DownloadUrl>");
            _server = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(dir, "EvrefenUpdateServer.exe")}\" http://127.0.0.1:{port}/ \"{answer}\"" + (filesFolder == null ? "" : $" \"{filesFolder}\""))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // This blocks until the server prints its first line, so the returned URL is never
            // used before the server listens.
            _server.StandardOutput.ReadLine(); // "listening on ..."
            return $"http://127.0.0.1:{port}/OverviewV1.asmx";
        }

        protected static object Get(object target, string name)
        {
            Type type = target.GetType();
            // Private fields of a base class are not returned by GetField on a derived type, so
            // each base type is searched in turn.
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (property != null)
                    return property.GetValue(target);
            }
            throw new MissingMemberException(name);
        }

        protected static object Call(object target, string name, params object[] args)
        {
            // The lookup is by name alone: an overloaded name throws AmbiguousMatchException, and
            // private methods of base types are not found.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Runs the action, closing each message box it shows; returns their captions.</summary>
        protected static List<string> CloseMessageBoxes(Action action)
        {
            var captions = new List<string>();
            // A Forms timer ticks only while the thread that started it pumps messages, such as
            // inside the loop of a modal message box the action shows.
            var closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open.GetType().FullName.Contains("MessageBox")) { captions.Add(open.Text); open.Close(); break; }
            };
            closer.Start();
            try { action(); }
            finally { closer.Dispose(); }
            return captions;
        }

        /// <summary>Pumps the UI until the condition holds.</summary>
        protected static void WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                // DoEvents runs queued Invoke/BeginInvoke calls and timers on this thread while
                // the test waits.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // The condition is checked once more after the loop, so a success in the last interval
            // still passes.
            Assert.True(condition(), "timed out");
        }

        public virtual void Dispose()
        {
            // With throwOnMissingSubKey set to false, tests that never created the entry still
            // dispose without error.
            Registry.CurrentUser.DeleteSubKeyTree(UninstallPath + @"\" + BrokenKey, false);
            if (_server != null && !_server.HasExited)
                _server.Kill();
            if (_answer != null)
                File.Delete(_answer);
        }
    }
}
