/*
 * Version request that also names the application being checked.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class ProductUpdateRequest : VersionRequest
    {
        public string ApplicationName { get; set; }
    }
}
