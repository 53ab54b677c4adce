// Stand-in for ID3Lib.ID3Info: the ID3v1, ID3v2 and QuickTime tags of one file.
using System;
using ID3Lib.ID3.Quicktime;

namespace ID3Lib
{
    public partial class ID3Info : IDisposable
    {
        public ID3Info(string filePath, bool load) : this(null, filePath, load) { }

        public ID3Info(object owner, string filePath, bool load)
        {
            FilePath = filePath;
            ID3v1Info = new ID3v1Info(filePath, false);
            ID3v2Info = new ID3v2Info(filePath, false);
            QTReader = new QTReader(owner, filePath, false);
            if (load)
                Load();
        }

        public string FilePath { get; private set; }
        public ID3v1Info ID3v1Info { get; private set; }
        public ID3v2Info ID3v2Info { get; private set; }
        public QTReader QTReader { get; private set; }

        public void Load()
        {
            ID3v1Info.LoadData();
            ID3v2Info.LoadData();
            QTReader.LoadData();
        }

        public void Dispose()
        {
        }
    }
}
