using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Evrefen.Common
{
	/// <summary>
	/// Writes an object to a file and reads it back, as XML (default) or binary.
	/// </summary>
	public static class XMLSerializer<T>
	{
		public static void Serialize(T obj, string fileName)
		{
			Serialize(obj, fileName, SerializedFormats.Xml);
		}

		public static void Serialize(T obj, string fileName, SerializedFormats serializedFormat)
		{
			// FileMode.Create truncates an existing file. A failure during serialization leaves a
			// partial file behind.
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				if (serializedFormat == SerializedFormats.Binary)
					new BinaryFormatter().Serialize(stream, obj);
				else
					new XmlSerializer(typeof(T)).Serialize(stream, obj);
			}
		}

		public static T Deserialize(string fileName)
		{
			return Deserialize(fileName, SerializedFormats.Xml);
		}

		/// <summary>
		/// The format is not detected; it has to be the one the file was written with.
		/// </summary>
		public static T Deserialize(string fileName, SerializedFormats serializedFormat)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				// The cast throws InvalidCastException when the stream holds an object of another
				// type.
				if (serializedFormat == SerializedFormats.Binary)
					return (T)new BinaryFormatter().Deserialize(stream);
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}
	}
}
