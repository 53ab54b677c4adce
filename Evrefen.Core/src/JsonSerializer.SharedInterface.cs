namespace Evrefen.Core
{
    /// <summary>
    /// The same serializer serves Evrefen.Shared.IJsonSerializer (same Serialize/Deserialize
    /// members), the interface the web service, the phone transfer and the IoC container use.
    /// </summary>
    public partial class JsonSerializer : Evrefen.Shared.IJsonSerializer
    {
    }
}
