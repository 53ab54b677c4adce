using System.Threading.Tasks;
using System.Windows.Controls;

namespace Evrefen.Configuration
{
    /// <summary>
    /// Settings of the device file explorer page, stored under the "FileExplorerPage" container.
    /// </summary>
    public class FileExplorerPageSettings : BaseSettings
    {
        protected override string ContainerName => "FileExplorerPage";

        public string SortingValue
        {
            get => GetValue<string>(null);
            set => SetValue(value, null);
        }

        public bool IsDescendingSorting
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// How many files are copied from the device at the same time.
        /// </summary>
        public int MaxDegreeOfParallelism
        {
            get => GetValue(4);
            set => SetValue(value);
        }

        /// <summary>
        /// Default display order: Name 0, Type 1, Size 2, Created 3.
        /// </summary>
        public int FileNameColumnIndex
        {
            get => GetValue(0);
            set => SetValue(value);
        }

        public int FileTypeColumnIndex
        {
            get => GetValue(1);
            set => SetValue(value);
        }

        public int FileSizeColumnIndex
        {
            get => GetValue(2);
            set => SetValue(value);
        }

        public int FileCreatedColumnIndex
        {
            get => GetValue(3);
            set => SetValue(value);
        }

        public DataGridLength FileNameColumnWidth
        {
            // Only the pixel width is stored.
            get => new DataGridLength(GetValue(350d));
            set => SetValue(value.Value);
        }

        public DataGridLength FileTypeColumnWidth
        {
            get => new DataGridLength(GetValue(120d));
            set => SetValue(value.Value);
        }

        public DataGridLength FileSizeColumnWidth
        {
            get => new DataGridLength(GetValue(100d));
            set => SetValue(value.Value);
        }

        public DataGridLength FileCreatedColumnWidth
        {
            get => new DataGridLength(GetValue(150d));
            set => SetValue(value.Value);
        }

        public async Task ResetSettingsAsync()
        {
            await ResetAsync();
        }
    }
}
