/*
 * Holds the argument checks that the converters and cutters run before they build any FFmpeg
 * command. The two-path overload rejects null paths, a target that resolves to the same file as
 * the source, and a missing source. The cutting overload runs those checks first, then deals with
 * an existing target and checks the time range.
 */
using System;
using System.IO;

namespace Evrefen.MediaToolkit.Helpers
{
    internal class ArgumentValidator
    {
        internal static void Validate(string sourceFilePath, string targetFilePath, bool overwriteTargetIfExists, TimeSpan start, TimeSpan end)
        {
            Validate(sourceFilePath, targetFilePath);

            // An existing target stops the call unless overwriting is allowed; when it is allowed,
            // the target is deleted here, before the time range is checked.
            if (File.Exists(targetFilePath) && (!overwriteTargetIfExists))
            {
                throw new FileNotFoundException("File \'" + targetFilePath + "\' exists already.");
            }

            if (File.Exists(targetFilePath) && overwriteTargetIfExists)
            {
                File.Delete(targetFilePath);
            }

            // A zero-length range is rejected: start 00:30 and end 00:30 differ by 0 seconds.
            if (start.Subtract(end).TotalSeconds == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(start), "The start time can not be equal than end time.");
            }

            // Reversed ranges are rejected as well, e.g. start 01:00 with end 00:30, so every cut
            // that gets past validation has end - start greater than zero.
            if (start > end)
            {
                throw new ArgumentOutOfRangeException(nameof(start), "The start time can not be greater than end time.");
            }
        }

        internal static void Validate(string sourceFilePath, string targetFilePath)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            if (targetFilePath == null)
            {
                throw new ArgumentNullException(nameof(targetFilePath));
            }

            // The paths are compared as full paths, ignoring letter case, so two spellings of the
            // same file are caught.
            if (string.Equals(Path.GetFullPath(sourceFilePath), Path.GetFullPath(targetFilePath), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The argument targetFilePath can be equal with sourceFilePath.", nameof(targetFilePath));
            }

            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException("File \'" + sourceFilePath + "\' does not exists.");
            }
        }
    }
}
