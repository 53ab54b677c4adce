/*
 * Price lookup keyed by product id and language code.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class PriceRequest
    {
        public int ProductId { get; set; }
        public string LanguageISOa2 { get; set; }
    }
}
