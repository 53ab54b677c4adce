/*
 * Contract for JSON serialization, deserializing from a string or a stream.
 */
using System.IO;

namespace Evrefen.Core
{
    public interface IJsonSerializer
    {
        string Serialize<T>(T source);
        T Deserialize<T>(string source);
        T Deserialize<T>(Stream source);
    }
}
