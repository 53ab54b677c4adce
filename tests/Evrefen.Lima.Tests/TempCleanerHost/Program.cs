// Test helper: runs the temp-file cleaning job of Evrefen.FileSystem in a process of its own, so
// that TMPDIR can point it at a fixture folder (Mono reads the temp path once per process).
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Evrefen.FileSystem;

internal static class Program
{
    private static void Main()
    {
        // never clean a real temp folder, only the test's fixture
        if (!System.IO.Path.GetTempPath().Contains("evrefen-temp-"))
        {
            return;
        }
        LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        Console.WriteLine(new TempFileAutoCleaner().StartCleaning(null, null));
    }
}
