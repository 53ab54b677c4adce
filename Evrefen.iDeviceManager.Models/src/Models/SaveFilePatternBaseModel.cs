/*
 * Defines the ways a saved file can be named or placed, and a settings object that holds the
 * chosen way, its text pattern and the target folder, summarised on one line by ToString.
 */
namespace Evrefen.iDeviceManager.Models
{
    /// <summary>
    /// Members take the values 0 to 7 in declaration order, so UseDefaultName is
    /// default(FileSaveType), and inserting a member shifts every later number.
    /// </summary>
    public enum FileSaveType
    {
        UseDefaultName,
        DateAsFolder,
        InAlbum,
        FileNamePattern,
        Title,
        // Used by the photos page (PhotosViewModel file names and folders).
        DateTimeAsFileName,
        FormattedDateTime,
        SourceFileName
    }
    
    public class SaveFilePatternBaseModel : App.NotifyPropertyChanged
    {
        public bool ShowDirectoryPicker
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsOpen
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public FileSaveType SaveType
        {
            get => GetValue<FileSaveType>();
            set => SetValue(value);
        }

        public string Pattern
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string SelectedPath
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public override string ToString()
        {
            // A null Pattern or SelectedPath prints as empty, for example "SaveType:Title;
            // Pattern:; SelectedPath:".
            return string.Format("SaveType:{0}; Pattern:{1}; SelectedPath:{2}", SaveType, Pattern, SelectedPath);
        }
    }
}
