using System.Collections.Generic;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceLib
{
    public partial class DeviceMedia
    {
        /// <summary>
        /// Adds the tone library of one language (a .lproj directory of the tone library): the
        /// system sounds, each named as the settings name it (texttone:Name) and pointing at its
        /// sound file.
        /// </summary>
        private void CreateTone(string languageDirectory, string language)
        {
            var tones = new List<IMediaData>();
            foreach (var sound in Helpers.SystemSoundToFile)
            {
                IMediaData mediadata = CreateMediaDataFromSystemRingtone(System.IO.Path.GetFileName(sound.Value));
                mediadata.Title = sound.Key;
                mediadata.File = new Data.iOS5.SystemRingtoneFile
                {
                    Name = sound.Key,
                    FullFilePath = sound.Value,
                    Location = System.IO.Path.GetDirectoryName(sound.Value).Replace('\\', '/'),
                    ExtensionType = FileExtensionType.CAF,
                    Tag = sound.Key,
                };
                tones.Add(mediadata);
            }
            ToneLibraries[language.ToLower()] = tones;
        }
    }
}
