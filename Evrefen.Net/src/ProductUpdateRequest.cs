namespace Evrefen.Net
{
    /// <summary>
    /// Exposes the service contract type in the Evrefen.Net namespace without adding members.
    /// </summary>
    public class ProductUpdateRequest : Evrefen.Web.Service.Contracts.ProductUpdateRequest
    {
    }
}
