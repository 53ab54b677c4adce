/*
 * Product request that adds a token identifying the PC.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class ProductLicenseRequest : ProductRequest
    {
        public string PCToken { get; set; }
    }
}
