/*
 * Holds per-app settings: versions, rating dates, sender addresses, history options and a push
 * token. Rating dates start at 2000-01-01, and AppRated never reports a year earlier than 2000.
 */
using System;
using System.Collections.Generic;
namespace Evrefen.IDeviceLib.Data.iManager
{
    public class AppInfo
    {
        private static DateTime AppleDateTimeMin = new DateTime(2000, 1, 1);
        public string UniqueIdentifier { get; set; }
        public string Version { get; set; }
        public string PreviousVersion { get; set; }

        private DateTime _appRated;
        public DateTime AppRated
        {
            get
            {
                // Only the year is compared, so any date in 2000 or later is kept. Example:
                // default(DateTime) has year 1, so it is replaced by 2000-01-01 and stored back.
                if (_appRated.Year < AppleDateTimeMin.Year)
                {
                    _appRated = AppleDateTimeMin;
                }
                return _appRated;
            }
            set {_appRated = value; }
        }

        /// <summary>
        /// Unlike AppRated, this date is not clamped when read.
        /// </summary>
        public DateTime AppRatingLater { get; set; }

        /// <summary>
        /// Getter-only; the list is created once in the constructor, and callers change its
        /// contents, not the reference.
        /// </summary>
        public List<CommunicationAddress> SenderCommunicationAddresses { get; }

        public bool NoHistory { get; set; }

        public string HistorySorting {get; set;}

        public string PushNotificationToken { get; set; }

        public AppInfo()
        {
            this.AppRated = AppleDateTimeMin;
            this.AppRatingLater = AppleDateTimeMin;
            this.SenderCommunicationAddresses = new List<CommunicationAddress>();
        }
    }

    public class CommunicationAddress
    {
        public String IPAddress { get; set; }
        public int Port { get; set; }
        public override string ToString()
        {
            return string.Format("{0}:{1}",this.IPAddress, this.Port);
        }
    }
}
