/*
 * Byte codes for how a photo is rotated; the values are not sequential.
 */
using System;

namespace Evrefen.IPhoneLib.Data
{
    [Serializable]
    public enum PhotoMediaOrientation : byte
    {
        Exactly = 1,
        Turned90Clockwise = 6,
        Turned180 = 3,
        Turned90Anticlockwise = 8
    }
}
