/*
 * Adds an MP3 conversion flag to the base save settings and appends it to the base summary, such
 * as "...; SelectedPath:x: ConvertToMP3:True".
 */
using System;

namespace Evrefen.iDeviceManager.Models
{
    public class RecordingSaveFilePatternModel : SaveFilePatternBaseModel
    {
        public bool ConvertToMP3
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public override string ToString()
        {
            return String.Format("{0}: ConvertToMP3:{1}", base.ToString(), ConvertToMP3);
        }
    }
}
