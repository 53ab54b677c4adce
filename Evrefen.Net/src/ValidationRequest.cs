namespace Evrefen.Net
{
    /// <summary>
    /// The product fields of the contract plus the licence key; the PC token is kept as bytes and
    /// sent Base64 encoded.
    /// </summary>
    public class ValidationRequest : Evrefen.Web.Service.Contracts.ProductRequest
    {
        public string LicenseKey { get; set; }

        public byte[] PCToken { get; set; }
    }
}
