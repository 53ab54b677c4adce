/*
 * Keeps the tones page's sorting, paths, save type, the order and widths of its grid columns, and
 * the player's volume and mute state under the "TonesPage" container, using the inherited GetValue
 * and SetValue helpers.
 */
using Evrefen.Core;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Evrefen.Configuration
{
	public class TonesPageSettings : BaseSettings
	{
		protected override string ContainerName => "TonesPage";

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

		public string OpenFilePath
		{
			get => GetValue<string>(null);
			set => SetValue(value, null);
		}

		public int SaveType
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// With nothing stored, indexes 0 to 4 put the columns in the order Title, Artist, Album,
		/// Duration, FileName.
		/// </summary>
		public int TitleColumnIndex
		{
			get => GetValue(0);
			set => SetValue(value);
		}

		public int ArtistColumnIndex
		{
			get => GetValue(1);
			set => SetValue(value);
		}

		public int AlbumColumnIndex
		{
			get => GetValue(2);
			set => SetValue(value);
		}

		public int DurationColumnIndex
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
		/// The width's unit is dropped when saved, and reads always build a pixel width from the
		/// stored number; the defaults for the five columns are 350, 150, 120, 80 and 100.
		/// </summary>
		public DataGridLength TitleColumnWidth
		{
			get => new DataGridLength(GetValue(350d));
			set => SetValue(value.Value);
		}

		public DataGridLength ArtistColumnWidth
		{
			get => new DataGridLength(GetValue(150d));
			set => SetValue(value.Value);
		}

		public DataGridLength AlbumColumnWidth
		{
			get => new DataGridLength(GetValue(120d));
			set => SetValue(value.Value);
		}

		public DataGridLength DurationColumnWidth
		{
			get => new DataGridLength(GetValue(80d));
			set => SetValue(value.Value);
		}

		public DataGridLength FileNameColumnWidth
		{
			get => new DataGridLength(GetValue(100d));
			set => SetValue(value.Value);
		}

		/// <summary>
		/// Reads give 1.0 until a volume is stored, and the setter stores whatever double it is
		/// given.
		/// </summary>
		public double Volume
		{
			get => GetValue(1.0d);
			set => SetValue(value);
		}

		public bool IsMuted
		{
			get => GetValue(false);
			set => SetValue(value);
		}

		/// <summary>
		/// Only the stored values are reset here; no files are deleted.
		/// </summary>
		public async Task ResetSettingsAsync()
		{
			await ResetAsync();
		}
	}
}
