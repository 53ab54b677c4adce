using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Evrefen.IPhoneLib
{
	/// <summary>
	/// Carries one copy job: the device, the source paths, the destination and the options. Its own
	/// TransferResult collects the outcome of that job.
	/// </summary>
	[Serializable]
	public class TransferContainer
	{
		#region Properties
		/// <summary>
		/// Manager of the device.
		/// </summary>
        public DeviceManager Device { get; private set; }

		/// <summary>
		/// Source files what should be copied to to the specified <see cref="DestinationPath"/>.
		/// </summary>
		public IEnumerable<string> Source { get; private set; }

		/// <summary>
		/// Path to the copy destination.
		/// </summary>
		public string DestinationPath { get; set; }

		/// <summary>
		/// If true folder are also copied recursive, copy sub directories
		/// </summary>
		[DefaultValue(false)]
		public bool Recursive { get; set; }

		#region Common Transfer properties

		/// <summary>
		/// Delegate is called after for every iPhone source item after copied.
		/// Notes: 
		/// If <see cref="Recursive"/> is used for a source content, 
		/// all files of the content are copied not only the source container (folder). 
		/// To determine the actual processed file, 
		/// <see cref="IDeviceDirectoryFile.FullName"/> property can be used.
		/// </summary>
		public Action<TransferResult> FinishedDelegate { get; set; }

		/// <summary>
		/// If true any existing files copied on target computer regardless of file date.
		/// </summary>
		/// <seealso cref="DeviceDirectoryFile.LastAccessTime"/>
		[DefaultValue(false)]
		public bool Overwrite { get; set; }

		/// <summary>
		/// True: used default proceed dialog at copy processes; <para/>
		///	False: no display of copy dialogs with progress
		/// </summary>
		[DefaultValue(true)]
		public bool EnableProgress { get; set; }
		#endregion

        /// <summary>
        /// Only stored here; nothing in this class reads it. Callers decide whether DestinationPath
        /// names a single target file or a folder.
        /// </summary>
        public bool DestinationIsFile { get; set; }

		/// <summary>
		/// Source file/directory to destination lookup
		/// </summary>
        public IDictionary<string, string> SourceToTargetFileMapping { get; set; }
		#endregion
		#region Object specific members
		/// <summary>
		/// Can be used for any reference to a possible object.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Created once per container in the constructor and never replaced, so every callback of
		/// one job adds to the same Loaded and NotLoaded lists.
		/// </summary>
		public TransferResult Transfer { get; private set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Overloaded. 
		/// </summary>
		public TransferContainer(DeviceManager iDevice, IEnumerable<string> sources,
			string destinationPath, Action<TransferResult> finishedDelegate = null)
            : this(iDevice, sources, destinationPath, false, finishedDelegate)
		{
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
        public TransferContainer(DeviceManager iDevice, string source,
            string destinationPath, Action<TransferResult> finishedDelegate = null)
            : this(iDevice, new string[] { source }, destinationPath, false, finishedDelegate)
		{
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
        public TransferContainer(DeviceManager iDevice, string source,
            string destinationPath, bool recursive, Action<TransferResult> finishedDelegate = null)
            : this(iDevice, new string[] { source }, destinationPath, recursive, finishedDelegate)
		{
		}

		/// <summary>
		/// Overloaded. 
		/// </summary>
        public TransferContainer(DeviceManager iDevice, IEnumerable<string> sources,
            string destinationPath, bool recursive, Action<TransferResult> finishedDelegate = null)
		{
            // All overloads end here, so these checks cover every way of building the container.
            if (iDevice == null)
                throw new ArgumentNullException("iDevice", "The argument 'iPhone' can not be null.");
			if (sources == null)
				throw new ArgumentNullException("sources", "The argument 'sources' can not be null.");
			// A path of only white space is rejected as well, not only null or "".
			if (destinationPath.IsNullOrTrimmedEmpty())
				throw new ArgumentNullException("destinationPath", 
					"The argument 'destinationPath' can not be null or empty.");

            Device = iDevice;
			// The sequence is kept as given, not copied. A lazy or changing sequence is read again
			// each time Source is enumerated.
			Source = sources;
			DestinationPath = destinationPath;
			Recursive = recursive;
			FinishedDelegate = finishedDelegate;
			// Progress display is on unless the caller turns it off after construction, matching
			// the DefaultValue(true) on the property.
			EnableProgress = true;
			Transfer = new TransferResult();
		}
		#endregion
	}

    /// <summary>
    /// Outcome of one transfer. Each source item ends up either as a path in Loaded or as a
    /// TransferException in NotLoaded.
    /// </summary>
    [Serializable]
    public class TransferResult
    {
        /// <summary>
        /// Gets <see cref="TransferException"/>.
        /// </summary>
        public List<TransferException> NotLoaded { get; private set; }

        /// <summary>
        /// Get copied success items.
        /// </summary>
        public List<string> Loaded { get; private set; }

        /// <summary>
        /// Used to place an external object depending on the result.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TransferResult()
        {
            // Both lists start empty, never null, so callers can read Count without checking for
            // null.
            NotLoaded = new List<TransferException>();
            Loaded = new List<string>();
        }
    }
}
