/*
 * Groups custom ringtones, system ringtones, system sounds and the default ringtone and SMS tone
 * into one serializable object.
 */
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceManager.Controls
{
   [System.Serializable]
   public class ToneLoadContainer
   {
      public IMediaData[] CustomRingtones { get; set; }
      public IMediaData[] SystemRingtones { get; set; }
      public IMediaData[] SystemSounds { get; set; }
      public IMediaData DefaultRingtone { get; set; }
      public IMediaData DefaultSMSTone { get; set; }

      /// <summary>
      /// The three arrays start empty rather than null, so a fresh container yields zero items;
      /// both default tones stay null.
      /// </summary>
      public ToneLoadContainer()
      {
         CustomRingtones = new IMediaData[0];
         SystemRingtones = new IMediaData[0];
         SystemSounds = new IMediaData[0];
      }
   }
}
