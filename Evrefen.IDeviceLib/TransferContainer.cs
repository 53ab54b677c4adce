/*
 * Bundles everything one file transfer on a device file system needs: the sources, the
 * destination, option flags, a completion callback, a source-to-target name map and a
 * TransferResult. The constructors check their arguments and set the defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Evrefen.Common;

namespace Evrefen.IDeviceLib
{
    [Serializable]
    public class TransferContainer
    {
        public FileSystem FileSystem { get; private set; }
        public IEnumerable<TransferFileInfo> Source { get; private set; }
        public TransferResult Transfer { get; private set; }
        public string DestinationPath { get; set; }
        /// <summary>
        /// DefaultValue is only metadata and sets nothing, so Overwrite and HeifToJpg start false,
        /// Recursive comes from the constructor, and EnableProgress is set in the constructor.
        /// </summary>
        [DefaultValue(false)] public bool Recursive { get; set; }
        public Action<TransferResult> FinishedDelegate { get; set; }
        [DefaultValue(false)] public bool Overwrite { get; set; }
        [DefaultValue(true)] public bool EnableProgress { get; set; }
        public bool DestinationIsFile { get; set; }
        public object Tag { get; set; }
        public IDictionary<string, string> SourceToTargetFileMapping { get; set; }
        [DefaultValue(false)] public bool HeifToJpg { get; set; }

        /// <summary>
        /// A single source path is wrapped in a one-element TransferFileInfo array, and the
        /// transfer is non-recursive.
        /// </summary>
        public TransferContainer(FileSystem deviceFileSystem, string source, string destinationPath, Action<TransferResult> finishedDelegate = null)
            : this(deviceFileSystem, new[] { new TransferFileInfo { FilePath = source } }, destinationPath, false, finishedDelegate)
        {
        }

        public TransferContainer(FileSystem deviceFileSystem, string source, string destinationPath, bool recursive, Action<TransferResult> finishedDelegate = null)
            : this(deviceFileSystem, new[] { new TransferFileInfo { FilePath = source } }, destinationPath, recursive, finishedDelegate)
        {
        }

        public TransferContainer(FileSystem deviceFileSystem, IEnumerable<TransferFileInfo> sources, string destinationPath, bool recursive, Action<TransferResult> finishedDelegate = null)
        {
            if (deviceFileSystem == null)
            {
                throw new ArgumentNullException("deviceFileSystem", "The argument 'iPhone' can not be null.");
            }

            if (sources == null)
            {
                throw new ArgumentNullException("sources", "The argument 'sources' can not be null.");
            }

            // A null, empty or whitespace-only destination throws ArgumentNullException. Empty
            // sources are accepted.
            if (destinationPath.IsNullOrTrimmedEmpty())
            {
                throw new ArgumentNullException("destinationPath", "The argument 'destinationPath' can not be null or empty.");
            }

            FileSystem = deviceFileSystem;
            Source = sources;
            DestinationPath = destinationPath;
            Recursive = recursive;
            FinishedDelegate = finishedDelegate;
            // Progress is enabled only for exactly one source. For example, three files give
            // false, and an empty sequence also gives false.
            EnableProgress = sources.Count() == 1;
            // The mapping starts empty, and Transfer starts as a fresh TransferResult.
            SourceToTargetFileMapping = new Dictionary<string, string>();
            Transfer = new TransferResult();
        }
    }
}
