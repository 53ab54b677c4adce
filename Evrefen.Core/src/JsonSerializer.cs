/*
 * Implements IJsonSerializer with Newtonsoft Json.NET's JsonConvert defaults.
 */
using System.IO;
using Newtonsoft.Json;

namespace Evrefen.Core
{
    public partial class JsonSerializer : IJsonSerializer
    {
        public string Serialize<T>(T source)
        {
            return JsonConvert.SerializeObject(source);
        }

        public T Deserialize<T>(string source)
        {
            return JsonConvert.DeserializeObject<T>(source);
        }

        public T Deserialize<T>(Stream source)
        {
            // A null or unreadable stream yields default(T) instead of throwing.
            if (source?.CanRead == true)
            {
                if (source.CanSeek)
                {
                    // Rewinds so already-consumed stream content is read from the start.
                    source.Seek(0, SeekOrigin.Begin);
                }

                // Reads the whole stream as text, then deserializes it like the string overload.
                var sr = new StreamReader(source);
                var jsonText = sr.ReadToEnd();
                return JsonConvert.DeserializeObject<T>(jsonText);
            }

            return default(T);
        }
    }
}
