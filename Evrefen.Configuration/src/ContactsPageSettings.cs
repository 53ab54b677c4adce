/*
 * Keeps the contacts page's saved options under the "ContactsPage" container, each property
 * reading and writing one value through the inherited GetValue and SetValue helpers.
 * ResetSettingsAsync clears those stored values and then deletes the Google auth token files from
 * the roaming folder.
 */
using Evrefen.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Evrefen.Configuration
{
    public class ContactsPageSettings : BaseSettings
    {
		public const double DefaultImageHeightAndWidth = 96;

		/// <summary>
		/// Prefix of the roaming-folder files that ResetSettingsAsync deletes; the "*" added there
		/// matches any file name starting with it.
		/// </summary>
		private const string GoogleAuthTokenFileName = "Google.Apis";

		protected override string ContainerName => "ContactsPage";

		public string SortingValue
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public bool IsDescendingSorting
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		public string SelectedPath
		{
			get { return GetValue<string>(null); }
			set { SetValue(value, null); }
		}

		public int SaveType
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}

		public string Pattern
		{
			get { return GetValue<string>(null); }
			set { SetValue(value); }
		}

		public double ImageSize
		{
			// When no size is stored, reads fall back on DefaultImageHeightAndWidth, which is 96.
			get { return GetValue(DefaultImageHeightAndWidth); }
			set { SetValue(value, 0D); }
		}

        public bool FirstLaunch
        {
            get { return GetValue(true); }
            set { SetValue(value); }
        }

        public byte LastContactServiceType
        {
            get { return GetValue<byte>(); }
            set { SetValue(value); }
        }

        public string OpenFilePath
        {
            get { return GetValue<string>(null); }
            set { SetValue(value, null); }
        }

        public int PhotoLoadMaxOfParallelism
        {
            get { return GetValue(2); }
            set { SetValue(value, 2); }            
        }

        public bool SkypeForCalls
        {
            get { return GetValue(true); }
            set { SetValue(value); }
        }

        public bool ReuseLastSource
        {
            get { return GetValue(true); }
            set { SetValue(value); }
        }

        public async Task ResetSettingsAsync()
        {
			await ResetAsync();

			// ResetAsync has finished before any file is touched, and only the top level of the
			// roaming folder is searched.
			foreach (var file in Directory.GetFiles(SystemConfiguration.RoamingFolder.Path, GoogleAuthTokenFileName + "*"))
			{
				try
				{
					File.Delete(file);
				}
				catch (IOException e)
				{
					// An IOException on one file is logged and the loop goes on to the next file;
					// other exception types, such as UnauthorizedAccessException, leave the
					// method.
					Trace.TraceError("Could no delete file '" + file + "'. Error: " + e.Message);
				}
			}
		}
	}
}
