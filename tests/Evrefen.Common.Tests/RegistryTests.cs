/*
 * Tests the registry helpers against a throwaway key under HKEY_CURRENT_USER. RegistryFunctions
 * writes, reads, deletes and exports values to a .reg file, Search walks a key tree for matching
 * values, and RegKeyList collects keys. xUnit builds a new instance per test, so each test gets
 * its own random subkey and temp folder and shares no values with the others. Dispose removes the
 * whole parent test key and the folder after every test. The Licensed collection sets the
 * design-time licence context before any registry component is created.
 */
using System;
using System.IO;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using Xunit;

namespace Evrefen.Common.Tests
{
    [Collection("Licensed")]
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps repeated or overlapping runs from writing to the same
        /// key; format "N" gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string _subKey = @"Software\EvrefenCommonTests\" + Guid.NewGuid().ToString("N");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "EvrefenCommonTests" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Deletes the common parent rather than only _subKey, so keys left behind by any
            // instance are swept too; false means a parent that is already gone raises no error.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\EvrefenCommonTests", false);
            // Only the export tests create this folder, so it may not exist.
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        [Fact]
        public void RegistryFunctions_WritesReadsAndDeletesAValue()
        {
            using (RegistryFunctions functions = new RegistryFunctions())
            {
                Assert.True(functions.SetRegistryValue(Registry.CurrentUser, _subKey, "Name", "Value"));
                Assert.Equal("Value", functions.GetRegistryValue(Registry.CurrentUser, _subKey, "Name"));

                Assert.True(functions.DelRegistryValue(Registry.CurrentUser, _subKey, "Name"));
                // Once the value is deleted, reading it gives null rather than throwing.
                Assert.Null(functions.GetRegistryValue(Registry.CurrentUser, _subKey, "Name"));
            }
        }

        [Fact]
        public void RegistryFunctions_StoresSmallUInt32AsDword()
        {
            using (RegistryFunctions functions = new RegistryFunctions())
            {
                // 7u fits in 32 bits, so it is stored as a DWORD.
                functions.SetRegistryValue(Registry.CurrentUser, _subKey, "Count", 7u);
                // The expected 7 is an int and the comparison is between boxed objects, so it
                // passes only if the value reads back as an int: stored as a DWORD, not as text or
                // a QWORD.
                Assert.Equal(7, functions.GetRegistryValue(Registry.CurrentUser, _subKey, "Count"));
            }
        }

        [Fact]
        public void RegistryFile_ExportsAKeyAsRegFile()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_subKey))
            {
                key.SetValue("Text", "hello");
                // 26 is 0x1a, which the export writes as eight hex digits after dword:; the
                // assertion ignores the case of those digits.
                key.SetValue("Number", 26);
                key.SetValue("Bytes", new byte[] { 0x0A, 0x1F });
            }

            using (RegistryFunctions functions = new RegistryFunctions())
            {
                // Export takes the folder with a trailing backslash plus a file name; the test
                // then takes the first .reg file in the folder instead of relying on the exact
                // name it was given.
                Assert.True(functions.Export(_dir + "\\", "export.reg", Registry.CurrentUser, _subKey));
            }

            string file = Directory.GetFiles(_dir, "*.reg")[0];
            string text = File.ReadAllText(file);
            Assert.Contains(string.Format("[HKEY_CURRENT_USER\\{0}]", _subKey), text);
            Assert.Contains("\"Text\"=\"hello\"", text);
            Assert.Contains("\"Number\"=dword:0000001a", text, StringComparison.OrdinalIgnoreCase);
            // every byte as two hex digits, 0x0A included
            Assert.Contains("\"Bytes\"=hex:0A,1F", text);
        }

        [Fact]
        public void RegistryFile_WritesAPlainStringQuotedAndAnExpandableStringAsHexWithItsTerminator()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_subKey))
            {
                // PATH is the name of an environment variable
                key.SetValue("Folder", @"C:\mypath");
                // An expandable string is exported as hex(2): the UTF-16 little-endian bytes of
                // a%b followed by a two-byte zero terminator.
                key.SetValue("Expand", "a%b", RegistryValueKind.ExpandString);
            }

            using (RegistryFunctions functions = new RegistryFunctions())
            {
                Assert.True(functions.Export(_dir + "\\", "export.reg", Registry.CurrentUser, _subKey));
            }

            string[] lines = File.ReadAllLines(Directory.GetFiles(_dir, "*.reg")[0]);
            // Inside a quoted .reg string each backslash is doubled.
            Assert.Contains("\"Folder\"=\"C:\\\\mypath\"", lines);
            Assert.Contains("\"Expand\"=hex(2):61,00,25,00,62,00,00,00", lines);
        }

        [Fact]
        public void Search_ReportsFoundValuesOfTheStartKeyAndBelowWithTheirMainKeyAndFullPath()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_subKey))
            {
                key.SetValue("Top", "needle");
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_subKey + @"\child"))
            {
                key.SetValue("Name", "needle");
            }
            var found = new System.Collections.Generic.List<RegKey>();
            Search search = new Search(false);
            search.RegistryKeyFound += (sender, e) => found.Add(e.Value);

            // Only HKEY_CURRENT_USER is searched, and only from the test key down, so values
            // elsewhere cannot add hits.
            search.Start(new SearchParams { MainKeys = new[] { Registry.CurrentUser }, StartSubKey = _subKey, SearchWord = "needle" });

            // One hit per matching value: one in the start key itself and one in its child.
            Assert.Equal(2, found.Count);
            Assert.All(found, hit => Assert.Equal("HKEY_CURRENT_USER", hit.MainKey.Name));
            Assert.Contains(found, hit => hit.SubKey == _subKey && hit.KeyName == "Top");
            Assert.Contains(found, hit => hit.SubKey == _subKey + @"\child" && hit.KeyName == "Name");
        }

        [Fact]
        public void RegKeyList_UpdateAddsAKeyNotYetListed()
        {
            using (RegKeyList list = new RegKeyList())
            {
                // The list starts empty, so Update has to add the key as a new entry.
                list.Update(new RegKey { MainKey = Registry.CurrentUser, SubKey = _subKey, KeyName = "Name" });

                Assert.Single(list);
            }
        }

        [Fact]
        public void RegistryFile_ExportsAQwordAndAnEmptyDefaultValue()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_subKey))
            {
                // An empty value name is the key's default value, which a .reg file writes as @.
                key.SetValue(string.Empty, string.Empty);
                // A QWORD of 5 is exported under hex(b) as eight little-endian bytes.
                key.SetValue("Big", 5L, RegistryValueKind.QWord);
                key.SetValue("Paths", new[] { "a", "b" }, RegistryValueKind.MultiString);
            }

            using (RegistryFunctions functions = new RegistryFunctions())
            {
                Assert.True(functions.Export(_dir + "\\", "export.reg", Registry.CurrentUser, _subKey));
            }

            string[] lines = File.ReadAllLines(Directory.GetFiles(_dir, "*.reg")[0]);
            Assert.Contains("@=\"\"", lines);
            Assert.Contains("\"Big\"=hex(b):05,00,00,00,00,00,00,00", lines);
            // Only the start of the line is checked, so further text or continuation lines after
            // these bytes do not affect the result.
            Assert.Contains(lines, l => l.StartsWith("\"Paths\"=hex(7):61,00,62,00,00,00,00,00"));
        }
    }
}
