/*
 * Dictionary that XmlSerializer can read and write by hand, as a series of Item elements each
 * holding a Key and a Value, with every key and value written by its own XmlSerializer for TKey or
 * TValue. GetXMLString and SetXMLString run a whole serialize or deserialize pass through a
 * string, and the XMLString property exposes both. Loading always clears the existing entries
 * first, so the result holds only what was parsed.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Text;

namespace Evrefen.Util
{
    /// <summary>
    /// XmlRoot supplies the Dictionary root element when the whole object is serialized, as
    /// GetXMLString does.
    /// </summary>
    [Serializable]
    [XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue>
            : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// 获取XmlSchema(为接口实现提供)
        /// </summary>
        /// <returns>null</returns>
        public XmlSchema GetSchema()
        { return null; }

        /// <summary>
        /// 从XmlReader中读取字典数据
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            Clear();
            // IsEmptyElement has to be read before Read moves past the start tag; for
            // <Dictionary/> the element is consumed and the dictionary stays empty.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
                return;

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // Each pass expects exactly Item, Key, Value in that order, and ReadStartElement
            // throws on any other element name.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("Item");

                reader.ReadStartElement("Key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("Value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadEndElement();

                // Skips whitespace between items so the loop test sees the next Item or the
                // closing wrapper tag.
                reader.MoveToContent();
                // Add throws ArgumentException when the XML holds the same key twice.
                base.Add(key, value);
            }
            // Consumes the wrapper end tag so an enclosing reader resumes after this element.
            reader.ReadEndElement();
        }


        /// <summary>
        /// 把字典数据输出到XmlWriter
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // No wrapper element is written here; the calling serializer writes the root start and
            // end tags.
            foreach (TKey key in Keys)
            {
                writer.WriteStartElement("Item");

                writer.WriteStartElement("Key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("Value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }


        /// <summary>
        /// 使字典数据可以通过XML字符串的形式访问
        /// </summary>
        public string XMLString
        {
            get
            { return GetXMLString(); }
            set
            { SetXMLString(value); }
        }

        /// <summary>
        /// 将字典以XML字符串的形式返回
        /// </summary>
        /// <returns></returns>
        public string GetXMLString()
        {
            // An empty dictionary gives null, not an empty element; SetXMLString clears on null,
            // so the round trip still ends empty.
            if (Count == 0)
                return null;

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // The empty prefix mapping keeps namespace declarations off the root, and the Replace
            // below strips the xsi/xsd pair that the inner key and value serializers add to each
            // of their elements.
            ns.Add(string.Empty, string.Empty);

            StringBuilder sb = new StringBuilder();
            XmlSerializer ser = new XmlSerializer(typeof(SerializableDictionary<TKey, TValue>));
            ser.Serialize(XmlWriter.Create(sb, settings), this, ns);
            return sb.ToString().Replace(
              " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\""
              + " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"",
              string.Empty);
        }


        /// <summary>
        /// 把XML字符串数据填充到字典中
        /// </summary>
        /// <param name="xmlString"></param>
        public void SetXMLString(string xmlString)
        {
            Clear();
            // Input rejected by IsNullOrTrimmedEmpty leaves the dictionary cleared and returns
            // without parsing.
            if (xmlString.IsNullOrTrimmedEmpty())
                return;

            XmlSerializer ser = new XmlSerializer(typeof(SerializableDictionary<TKey, TValue>));
            SerializableDictionary<TKey, TValue> dic = (SerializableDictionary<TKey, TValue>)ser.Deserialize(new StringReader(xmlString));
            // Copying through the indexer cannot hit duplicates, since the dictionary was cleared
            // and any duplicate in the XML already threw during Deserialize.
            foreach (TKey key in dic.Keys)
                this[key] = dic[key];
        }

        public SerializableDictionary() { }
        /// <summary>
        /// Dictionary implements ISerializable, so runtime binary deserialization needs this
        /// constructor to restore the entries.
        /// </summary>
        public SerializableDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
