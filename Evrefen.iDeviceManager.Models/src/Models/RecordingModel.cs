/*
 * Holds one recording's details as properties read and written through the inherited GetValue and
 * SetValue helpers, and orders recordings by their numeric Id alone.
 */
using System;

namespace Evrefen.iDeviceManager.Models
{
    public class RecordingModel : App.NotifyPropertyChanged, IComparable<RecordingModel>
    {
        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string Label
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string FilePath
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Path
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string FileName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string DisplayName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The Duration text and the numeric DurationTime are set independently, and neither is
        /// derived from the other.
        /// </summary>
        public string Duration
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public double DurationTime
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        /// <summary>
        /// CreateDate and CreateDateTime are likewise stored separately, so both must be set to
        /// keep them in step.
        /// </summary>
        public string CreateDate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DateTime CreateDateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public bool IsPlaying
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Equal Ids compare as 0 whatever the other fields hold; for example, Id 3 against Id 7
        /// gives a negative result.
        /// </summary>
        public int CompareTo(RecordingModel other)
        {
            // Any recording sorts after null, so a null entry comes first in an ascending sort.
            if(other == null)
            {
                return 1;
            }

            return Id.CompareTo(other.Id);
        }
    }
}
