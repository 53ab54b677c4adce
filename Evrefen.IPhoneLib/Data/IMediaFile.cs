using System;
using System.Linq;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface for metadata about the file of the ITunesLibrary
    /// </summary>
    public interface IMediaFile : ISerialize
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        long? ID { get; set; }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <value>The extension.</value>
        string Extension { get; }

        /// <summary>
        /// Gets or sets the sub ID.
        /// </summary>
        /// <value>The sub ID. (unk_7" hexstring => int32 </value>
        int? SubID { get; set; }

        /// <summary>
        /// Gets or sets the file location type.
        /// </summary>
        /// <value>The location type.</value>
        long BaseLocationID { get; set; }


        /// <summary>
        /// Gets or sets the FILE LOCATION TYPE.
        /// Decr. from iTunes Library Bundle
        /// unk_9 => hexstring
        /// c026 = a 2-byte int value of 26 (38) representing a file reference of one container down.
        /// c04e = a 2-byte int value of 78 (72 + 6) representing a file reference of two containers down.
        /// c03f = a 2-byte int value of 6B (3F + 2C) representing a file reference of two containers down. c4f5993d
        /// c02d = a 2-byte int value of 45 (2D + 18) representing a file reference of two containers down. Found where the Part_of_Gapless_Album is ON.
        /// c028 = a 2-byte int value of 40 (28 + 18) representing a file reference of two containers down. Found where the Part_of_Gapless_Album is OFF.
        /// 2-byte int (0000-FFFF)
        /// locationType
        /// .. if (0 == (_locationType & 0x8))
        ///	..	aDatabaseTraceStream << L"Yeah, another actual file path, eh?" << endl;
        /// .. else
        ///	..	aDatabaseTraceStream << L"Ew: No file path for this track" << endl;
        /// .. if(0xE == (_locationType & 0xE))
        ///	..	aDatabaseTraceStream << L"Your GLBlock 16 => 0x10 (count 'em up) contains a file location path leaf!" << endl;
        /// .. if (0xC == (_locationType & 0xC))
        ///	..	aDatabaseTraceStream << L"Your GLBlock 16 => 0x08 (count 'em up) contains a file location... and more!" << endl;
        /// .. if (0xA == (_locationType & 0xA))
        ///	..	aDatabaseTraceStream << L"This identity string has an iTML node" << endl;
        /// 
        /// </summary>
        /// <value>The location type.</value>
        int LocationType { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        string Location { get; set; }

        /// <summary>
        /// Gets or sets the media file format.
        /// (File Type, Bit Rate, etc.)
        /// </summary>
        /// <value>The media file format.</value>
        MediaFileFormat MediaFileFormat { get; set; }

        /// <summary>
        /// ExtensionType can be set, while Extension has only a getter. Values come from
        /// FileExtensionType, where 0 means Unknown.
        /// </summary>
        FileExtensionType ExtensionType { get; set; }

        /// <summary>
        /// Gets or sets the sise.
        /// </summary>
        /// <value>The sise.</value>
        long? Size { get; set; }

        /// <summary>
        /// Gets the creator nr.
        /// Wird von PLIST benötigt, die sich im Verzeichnis befinden müssen...
        /// </summary>
        /// <value>The creator nr.</value>
        int? CreatorNr { get; }

        /// <summary>
        /// Gets the full file path.
        /// </summary>
        /// <value>The full file path.</value>
        string FullFilePath { get; }


        /// <summary>
        /// An overload next to the parameterless ISerialize.Serialize. The flag says whether the
        /// file is new, which the parameterless form cannot express.
        /// </summary>
        void Serialize(bool newFile);


        /// <summary>
        /// Destroy is declared separately from Serialize, and IMediaData declares its own Destroy
        /// as well.
        /// </summary>
        void Destroy();
    }
}
