namespace Evrefen.Net
{
    /// <summary>
    /// Exposes the service contract type in the Evrefen.Net namespace without adding members.
    /// </summary>
    public class ApplicationInfoResponse : Evrefen.Web.Service.Contracts.ApplicationInfoResponse
    {
    }
}
