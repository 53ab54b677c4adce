/*
 * Keeps the recordings page's sort order, selected path, save type, MP3 conversion flag, and the
 * order and widths of its grid columns under the "RecordingsPage" container, using the inherited
 * GetValue and SetValue helpers.
 */
using System.Threading.Tasks;
using System.Windows.Controls;
using Evrefen.Core;

namespace Evrefen.Configuration
{
	public class RecordingsPageSettings : BaseSettings
	{
		protected override string ContainerName => "RecordingsPage";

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

		public bool ConvertToMP3
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// With nothing stored, indexes 0 to 4 put the columns in the order Player, Title,
		/// Duration, FileCreateDate, FileName.
		/// </summary>
		public int PlayerColumnIndex
		{
			get => GetValue(0);
			set => SetValue(value);
		}

		public int TitleColumnIndex
		{
			get => GetValue(1);
			set => SetValue(value);
		}

		public int DurationColumnIndex
		{
			get => GetValue(2);
			set => SetValue(value);
		}

		public int FileCreateDateColumnIndex
		{
			get => GetValue(3);
			set => SetValue(value);
		}

		public int FileNameColumnIndex
		{
			get => GetValue(4);
			set => SetValue(value);
		}

		/// <summary>
		/// Only the number is stored, and the getter rebuilds it as a pixel width, so a star width
		/// of 2* is saved as 2 and read back as 2 pixels.
		/// </summary>
		public DataGridLength TitleColumnWidth
		{
			get => new DataGridLength(GetValue(350d));
			set => SetValue(value.Value);
		}

		public DataGridLength DurationColumnWidth
		{
			get => new DataGridLength(GetValue(100d));
			set => SetValue(value.Value);
		}

		public DataGridLength FileNameColumnWidth
		{
			get => new DataGridLength(GetValue(150d));
			set => SetValue(value.Value);
		}

		public DataGridLength FileCreateDateColumnWidth
		{
			get => new DataGridLength(GetValue(150d));
			set => SetValue(value.Value);
		}

		/// <summary>
		/// Clears the stored values through the base class's ResetAsync.
		/// </summary>
		public async Task ResetSettingsAsync()
		{
			await ResetAsync();
		}
	}
}
