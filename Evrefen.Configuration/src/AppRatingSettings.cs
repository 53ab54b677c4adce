using System;

namespace Evrefen.Configuration
{
    /// <summary>
    /// The user's app rating and when to ask for one again, stored under the "AppRating" container.
    /// </summary>
    public class AppRatingSettings : BaseSettings
    {
        protected override string ContainerName => "AppRating";

        public byte Rating
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }

        public string Review
        {
            get => GetValue<string>(null);
            private set => SetValue(value, null);
        }

        public string Publisher
        {
            get => GetValue<string>(null);
            private set => SetValue(value, null);
        }

        public string City
        {
            get => GetValue<string>(null);
            private set => SetValue(value, null);
        }

        /// <summary>
        /// Not before this time is the user asked again.
        /// </summary>
        public DateTime NextRatingDate
        {
            get => GetValue(DateTime.MinValue);
            private set => SetValue(value);
        }

        public bool CanRate()
        {
            return DateTime.Now >= NextRatingDate;
        }

        /// <summary>
        /// Keeps the rating (0 when the user declined) and asks again after <paramref name="days"/> days.
        /// </summary>
        public void SetRating(byte rating, string review, string publisher, string city, int days)
        {
            Rating = rating;
            Review = review;
            Publisher = publisher;
            City = city;
            NextRatingDate = DateTime.Now.AddDays(days);
        }
    }
}
