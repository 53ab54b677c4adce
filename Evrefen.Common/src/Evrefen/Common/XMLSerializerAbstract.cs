using System;

namespace Evrefen.Common
{
	/// <summary>
	/// Base of classes that save themselves to a file and load from it (XML by default).
	/// </summary>
	[Serializable]
	public abstract class XMLSerializerAbstract<T> where T : XMLSerializerAbstract<T>
	{
		public void Serialize(string fileName)
		{
			XMLSerializer<T>.Serialize((T)this, fileName);
		}

		public void Serialize(string fileName, SerializedFormats serializedFormat)
		{
			XMLSerializer<T>.Serialize((T)this, fileName, serializedFormat);
		}

		public static T Deserialize(string fileName)
		{
			return XMLSerializer<T>.Deserialize(fileName);
		}

		public static T Deserialize(string fileName, SerializedFormats serializedFormat)
		{
			return XMLSerializer<T>.Deserialize(fileName, serializedFormat);
		}
	}
}
