/*
 * Serializable byte flag telling whether a media item is a photo or a video.
 */
using System;

namespace Evrefen.IPhoneLib.Data
{
    [Serializable]
    public enum PhotoMediaType : byte
    {
        Photo = 0,
        Video = 1
    }
}
