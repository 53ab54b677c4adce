/*
 * Plain holder for a byte rating, review text, publisher and city, with no change notification.
 */
namespace Evrefen.iDeviceManager.Models
{
    public class RatingModel
    {
        public byte Rating { get; set; }
        
        public string Review { get; set; }
        
        public string Publisher { get; set; }

        public string City { get; set; }
    }
}
