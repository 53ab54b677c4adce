/*
 * Declares named constants for salutations, property kinds, star ratings, message kinds and photo
 * media attributes. Several members are alias names that share one value, and the byte-backed
 * enums hold values from 0 to 255.
 */
using System;
using System.Drawing;

namespace Evrefen.IPhoneLib.Data
{
    public enum Salutation : byte
    {
        Mrs,
        Mr,
        Company,
        /// <summary>
        /// Aliases share the underlying value, so Woman == Mrs (both 0). Switch labels on both
        /// would collide, and Enum.ToString may return either name.
        /// </summary>
        Woman = Mrs,
        Man = Mr,
        Mister = Mr,
        /// <summary>
        /// Company implicitly takes 2, so Miss continues at 3.
        /// </summary>
        Miss = 3,
        Dr = 4
    }

    public enum PropertyType : byte
    {
        PhoneFax = 3,
        Email = 4,
        Unknown = 5,
        System = 16,
        Website = 22
    }

    public enum Star : byte
    {
        /// <summary>
        /// Uninitialized members count up from 0, so FiveStars is 5. One through Five reuse 1 to 5.
        /// </summary>
        NonStars,
        OneStar,
        TwoStars,
        ThreeStars,
        FourStars,
        FiveStars,
        One = OneStar,
        Two = TwoStars,
        Three = ThreeStars,
        Four = FourStars,
        Five = FiveStars
    }

    public enum SMSType
    {
        Unknown = 0,
        Received = 2,
        Sent = 3,
        Out = Sent
    }

    public enum SMSContentType
    {
        Text = 0,
        Image = 4,
        Unknown = 5
    }

    [Serializable]
    public enum PhotoMediaType : byte
    {
        Photo = 0,
        Video = 1,
        Image = Photo
    }

    [Serializable]
    public enum PhotoMediaOrientation : byte
    {
        Exactly = 1,
        Turned90Clockwise = 6,
        Turned180 = 3,
        Turned90Anticlockwise = 8,
        Up = Exactly,
        Top = Exactly,
        Left = Turned90Clockwise
    }

    public enum PhotoExtrasIdentifier : byte
    {
        Directory = 1,
        FileName = 2,
        FileSize = 3,
        Number4 = 4,
        Number5 = 5,
        Number6 = 6,
        Number7 = 7,
        Number8 = 8,
        Number9 = 9,
        Orientation = 10,
        Number11 = 11,
        Number12 = 12,
        Number13 = 13,
        /// <summary>
        /// Differs from FileName only by case and has the same value, 2.
        /// </summary>
        Filename = FileName,
        ObjectSize = FileSize,
        Title = 14,
        Thumbnail = 15
    }
}
