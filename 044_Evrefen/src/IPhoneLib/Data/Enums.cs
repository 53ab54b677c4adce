using System;
using System.Drawing;

namespace Evrefen.IPhoneLib.Data
{
    public enum Salutation : byte
    {
        Mrs,
        Mr,
        Company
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
        /// Each member's numeric value equals its star count, from 0 to 5.
        /// </summary>
        NonStars,
        OneStar,
        TwoStars,
        ThreeStars,
        FourStars,
        FiveStars
    }

    public enum SMSType
    {
        /// <summary>
        /// No member has the value 1, so casting 1 gives a value that matches no name.
        /// </summary>
        Unknown = 0,
        Received = 2,
        Sent = 3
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
        Video = 1
    }

    [Serializable]
    public enum PhotoMediaOrientation : byte
    {
        /// <summary>
        /// These numbers are fixed codes, not a sequence, so renumbering or sorting them would
        /// change what each stored value means.
        /// </summary>
        Exactly = 1,
        Turned90Clockwise = 6,
        Turned180 = 3,
        Turned90Anticlockwise = 8
    }

    public enum PhotoExtrasIdentifier : byte
    {
        /// <summary>
        /// Members named only by number still reserve their byte codes.
        /// </summary>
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
        Number13 = 13
    }
}
