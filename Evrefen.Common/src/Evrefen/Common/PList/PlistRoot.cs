using System;
using System.IO;
using System.Linq;
using Claunia.PropertyList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;

namespace Evrefen.Common.PList
{
    /// <summary>
    /// A property list read from or written to a file, stream or bytes, in the XML or binary
    /// format (the format is recognised when reading). Root is the top element.
    /// </summary>
    public class PlistRoot
    {
        public PlistRoot()
        {
            // New lists are written as XML unless Format is changed.
            Format = PListFormat.Xml;
        }

        public IPListElement Root { get; set; }

        /// <summary>
        /// Format the list was read in; Save(Stream) writes this format.
        /// </summary>
        public PListFormat Format { get; set; }

        public static PlistRoot Load(string fileName)
        {
            return Load(File.ReadAllBytes(fileName));
        }

        public static PlistRoot Load(Stream stream)
        {
            // Reads the whole stream into memory; the caller keeps ownership of the stream.
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return Load(buffer.ToArray());
            }
        }

        public static PlistRoot Load(byte[] data)
        {
            // Format is Binary only when the data starts with the ASCII text "bplist". Anything
            // else the parser accepts is recorded as Xml.
            bool binary = data.Length >= 6 && System.Text.Encoding.ASCII.GetString(data, 0, 6) == "bplist";
            return new PlistRoot
            {
                Root = FromNative(PropertyListParser.Parse(data)),
                Format = binary ? PListFormat.Binary : PListFormat.Xml
            };
        }

        public void Save(string fileName, PListFormat format)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Save(stream, format);
            }
        }

        public void Save(Stream stream)
        {
            Save(stream, Format);
        }

        public void Save(Stream stream, PListFormat format)
        {
            NSObject root = ToNative(Root);
            if (format == PListFormat.Binary)
                PropertyListParser.SaveAsBinary(root, stream);
            else
                PropertyListParser.SaveAsXml(root, stream);
        }

        private static IPListElement FromNative(NSObject value)
        {
            if (value is NSDictionary dictionary)
            {
                PListDict dict = new PListDict();
                foreach (var pair in dictionary)
                    dict.Add(pair.Key, FromNative(pair.Value));
                return dict;
            }
            if (value is NSArray array)
            {
                PListArray list = new PListArray();
                list.AddRange(array.Select(FromNative));
                return list;
            }
            if (value is NSString text)
                return new PListString(text.Content);
            if (value is NSNumber number)
            {
                // Boolean is tested first so that true and false are not read as numbers.
                if (number.isBoolean())
                    return new PListBool(number.ToBool());
                if (number.isReal())
                    return new PListReal(number.ToDouble());
                return new PListInteger(number.ToLong());
            }
            if (value is NSDate date)
                return new PListDate(date.Date);
            if (value is NSData data)
                return new PListData(data.Bytes);
            if (value is UID uid)
            {
                // keyed-archive reference: kept as its number
                long id = 0;
                // Bytes are read big-endian: 01 02 gives 258. The element comes back as an
                // integer, so saving writes an integer, not a UID.
                foreach (byte b in uid.Bytes)
                    id = (id << 8) | b;
                return new PListInteger(id);
            }
            // Unrecognised types give null, which ToNative rejects when saving.
            return null;
        }

        private static NSObject ToNative(IPListElement element)
        {
            // A null element falls to the default case and throws.
            switch (element)
            {
                case PListDict dict:
                    NSDictionary dictionary = new NSDictionary();
                    foreach (var pair in dict)
                        dictionary.Add(pair.Key, ToNative(pair.Value));
                    return dictionary;
                case PListArray list:
                    return new NSArray(list.Select(ToNative).ToArray());
                case PListString text:
                    return new NSString(text.Value);
                case PListBool flag:
                    return new NSNumber(flag.Value);
                case PListReal real:
                    return new NSNumber(real.Value);
                case PListInteger integer:
                    return new NSNumber(integer.Value);
                case PListDate date:
                    return new NSDate(date.Value);
                case PListData data:
                    return new NSData(data.Value);
                default:
                    throw new NotSupportedException("Unknown plist element.");
            }
        }
    }
}
