namespace Evrefen.Net
{
    /// <summary>
    /// A user's rating of the app, posted as JSON by <see cref="RatingService"/>.
    /// </summary>
    public class RatingRequest
    {
        public byte Rating { get; set; }

        public string Review { get; set; }

        public string Publisher { get; set; }

        public string City { get; set; }
    }
}
