/*
 * Abstraction for converting any object graph to JSON text and back.
 */
namespace Evrefen.Shared
{
    public interface IJsonSerializer
    {
        string Serialize<T>(T graph);
        T Deserialize<T>(string json);
    }
}
