/*
 * Decompresses the gzip data stored for a note and pulls readable text out of it. GetAll loads
 * every row of the note data table. GetContent looks for the first ten or fewer characters of the
 * note's title in the decoded text and returns the text from that point up to the first 0x1A byte,
 * with trailing whitespace removed. If the data cannot be decompressed or the title prefix is not
 * found, it returns the title instead.
 */
using System;
using System.Collections.Generic;
using Evrefen.Serialization;
using System.Text;
using System.IO;
using System.IO.Compression;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;


namespace Evrefen.IDeviceLib.Data.iOS11_1
{
    /// <summary>
    /// Represents note content data structure.
    /// </summary>
    [Serializable]
    [Table(TableName = "ZICNOTEDATA")]
    internal class NoteContent : DataBase, INoteContent
    {
        /// <summary>
        /// Gets the id of the content.
        /// </summary>
        [MappingField(FieldName = "Z_PK", IsIdentity = true, IsPrimaryKey = true)]
        public uint Id { get; set; }

        /// <summary>
        /// Raw gzzipped content.
        /// </summary>
        [MappingField(FieldName = "ZDATA")]
        private byte[] Data { get; set; }




        internal NoteContent(IDataAccess access)
            : base(access)
        {
        }




        internal static NoteContent[] GetAll(IDataAccess access)
        {
            return access.Serializer.DeserializeArray<NoteContent>();
        }

        public string GetContent(INote note)
        {
            // A null note, a blank title or missing data returns an empty string before any
            // decompression is tried.
            if(string.IsNullOrWhiteSpace(note?.Title) || Data == null)
                return string.Empty;

            var byteData = new byte[0];
            using (var fStream = new MemoryStream(Data))
            {
                // A decompression failure is only logged. byteData stays empty, so the title
                // search below fails and the title is returned.
                try
                {
                    using (var outputStream = new MemoryStream())
                    {
                        using (var stream = new GZipStream(fStream, CompressionMode.Decompress))
                        {
                            stream.CopyTo(outputStream);
                            byteData = outputStream.ToArray();
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            var str = Encoding.UTF8.GetString(byteData);
            // Only a prefix of at most ten title characters is searched for. For the title
            // "Shopping list" the search string is "Shopping l".
            var titleLength = 10;
            if (note.Title.Length < titleLength)
                titleLength = note.Title.Length;

            if(titleLength == 0)
                return string.Empty;

            var title = note.Title.Substring(0, titleLength);
            var index = str.IndexOf(title, StringComparison.Ordinal);

            // A match at position zero is handled the same as no match, so both return the plain
            // title.
            if (index <= 0)
            {
                return note.Title;
            }

            var subData = str.Remove(0, index);

            var newData = new List<byte>();
            // The text is encoded back to UTF-8 bytes and cut at the first 0x1A byte, so
            // everything after it is dropped.
            foreach (var data in Encoding.UTF8.GetBytes(subData))
            {
                if (data == 0x1a)
                    break;
                newData.Add(data);
            }

            var finalString = Encoding.UTF8.GetString(newData.ToArray()).TrimEnd();

            return finalString;
        }
    }
}
