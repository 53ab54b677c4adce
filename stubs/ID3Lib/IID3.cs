// Stand-in for ID3Lib.IID3 (ID3Lib is not served): the tag fields the code reads and writes.
using System;

namespace ID3Lib
{
    public interface IID3
    {
        string Title { get; set; }
        string Artist { get; set; }
        string AlbumArtist { get; set; }
        string Album { get; set; }
        string Genre { get; set; }
        string Comment { get; set; }
        Byte? TrackNumber { get; set; }
        int? Year { get; set; }
        TimeSpan? TotalTime_Milliseconds { get; set; }
    }
}
