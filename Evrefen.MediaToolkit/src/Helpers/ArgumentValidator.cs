using System;
using System.IO;

namespace Evrefen.MediaToolkit.Helpers
{
    /// <summary>
    /// Provides basic argument validations.
    /// </summary>
    internal sealed class ArgumentValidator
    {
        /// <summary>
        /// Validates the given arguments.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source file.</param>
        /// <param name="targetFilePath">The full file name of the target file.</param>
        /// <param name="overwriteTargetIfExists">Set to <see cref="bool.True"/>, if the file <paramref name="targetFilePath"/> could be overwritten.</param>
        /// <param name="start">The start time to cut from</param>
        /// <param name="end">The end time to cut to</param>
        internal static void Validate(string sourceFilePath,string targetFilePath, bool overwriteTargetIfExists,TimeSpan start,TimeSpan end)
        {
            // The null, same-path and source-exists checks run before anything touches the target.
            Validate(sourceFilePath,targetFilePath);
            // An existing target with overwrite off raises FileNotFoundException, not IOException.
            if (File.Exists(targetFilePath) && overwriteTargetIfExists == false)
                throw new FileNotFoundException($"File '{targetFilePath}' exists already.");
            // The delete happens before the time checks, so an existing target is removed even
            // when the times below are rejected.
            if (File.Exists(targetFilePath) & overwriteTargetIfExists)
                File.Delete(targetFilePath);
            // Equal times are rejected, for example a start and end both at 00:10.
            if (start.Subtract(end).TotalSeconds == 0)
                throw new ArgumentOutOfRangeException(nameof(start),"The start time can not be equal than end time.");
            // After this check, end minus start is always positive.
            if (start > end)
                throw new ArgumentOutOfRangeException(nameof(start),"The start time can not be greater than end time.");
        }
        /// <summary>
        /// Validates the given arguments.
        /// </summary>
        /// <param name="sourceFilePath">The full file name of the source file.</param>
        /// <param name="targetFilePath">The full file name of the target file.</param>
        internal static void Validate(string sourceFilePath, string targetFilePath)
        {
            if(sourceFilePath == null)
                throw new ArgumentNullException(nameof(sourceFilePath));
            if(targetFilePath == null)
                throw new ArgumentNullException(nameof(targetFilePath));
            // The paths are compared as full paths, ignoring letter case.
            if(string.Equals(Path.GetFullPath(sourceFilePath), Path.GetFullPath(targetFilePath), StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException($"The argument {nameof(targetFilePath)} can be equal with {nameof(sourceFilePath)}.",nameof(targetFilePath));
            if(File.Exists(sourceFilePath) == false)
                throw new FileNotFoundException($"File '{sourceFilePath}' does not exists.");
        }

    }
}
