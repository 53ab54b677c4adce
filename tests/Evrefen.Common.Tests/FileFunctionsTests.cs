using System;
using System.IO;
using Xunit;

namespace Evrefen.Common.Tests
{
    public class FileFunctionsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, named by a new GUID, and Dispose deletes it with
        /// everything in it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "EvrefenFiles" + Guid.NewGuid().ToString("N"));

        public FileFunctionsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void FileFunctions_CopiesMeasuresAndDeletesARealFile()
        {
            string source = Path.Combine(_dir, "a.txt");
            string target = Path.Combine(_dir, "b.txt");
            File.WriteAllText(source, "12345");
            FileFunctions functions = new FileFunctions();

            Assert.True(functions.FileExists(source));
            Assert.Equal(5, functions.FileLength(source));
            Assert.True(functions.Copy(source, target));
            Assert.True(functions.Delete(new[] { source, target }, false));
            Assert.False(File.Exists(source) || File.Exists(target));
        }

        [Fact]
        public void FileFunctions_KeepsAnExistingTargetWhenAsked()
        {
            string source = Path.Combine(_dir, "a.txt");
            string target = Path.Combine(_dir, "b.txt");
            File.WriteAllText(source, "new");
            File.WriteAllText(target, "old");

            // The last argument asks to keep an existing target, so Move reports false and b.txt
            // keeps its old text.
            Assert.False(new FileFunctions().Move(source, target, IntPtr.Zero, true));
            Assert.Equal("old", File.ReadAllText(target));
        }

        [Fact]
        public void FileFunctions_SeesAFileInUse()
        {
            string path = Path.Combine(_dir, "busy.txt");
            File.WriteAllText(path, "x");
            // FileShare.None holds the file exclusively, so IsFileInUse sees it busy only until
            // the stream is disposed.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.True(FileFunctions.IsFileInUse(path));
            }
            Assert.False(FileFunctions.IsFileInUse(path));
        }
    }
}
