using System;

namespace Evrefen.Common.ShellLib
{
    /// <summary>
    /// A file operation in the form of the shell's SHFileOperation: the n-th source file goes to
    /// the n-th destination file. Done through FileFunctions, so it also runs where there is no shell.
    /// </summary>
    public class ShellFileOperation
    {
        public enum FileOperations
        {
            FO_MOVE = 1,
            FO_COPY = 2,
            FO_DELETE = 3,
            FO_RENAME = 4
        }

        public FileOperations Operation { get; set; }
        public IntPtr OwnerWindow { get; set; }
        public string[] SourceFiles { get; set; }
        public string[] DestFiles { get; set; }

        public ShellFileOperation()
        {
            Operation = FileOperations.FO_COPY;
        }

        /// <summary>
        /// Returns true when every file was done.
        /// </summary>
        public bool DoOperation()
        {
            bool success = true;
            using (FileFunctions fileFunctions = new FileFunctions())
            {
                for (int i = 0; i < SourceFiles.Length; i++)
                {
                    if (Operation == FileOperations.FO_DELETE)
                        success &= fileFunctions.Delete(SourceFiles[i]);
                    else if (Operation == FileOperations.FO_COPY)
                        success &= fileFunctions.Copy(SourceFiles[i], DestFiles[i], OwnerWindow);
                    else
                        success &= fileFunctions.Move(SourceFiles[i], DestFiles[i], OwnerWindow, false);
                }
            }
            return success;
        }
    }
}
