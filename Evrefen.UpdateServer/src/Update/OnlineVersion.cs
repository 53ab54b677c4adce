namespace Evrefen.Common.Update
{
    using System;

    /// <summary>
    /// Compares an installed version with the version the update service offers.
    /// </summary>
    public class OnlineVersion
    {
        /// <summary>The installed version read from the search result.</summary>
        public Version Version { get; private set; }

        /// <summary>Reads the installed version the search was made for.</summary>
        public OnlineVersion Read(OnlineVersionData onlineVersionData)
        {
            this.Version = onlineVersionData.CurrentVersion ?? new Version(0, 0);
            return this;
        }

        /// <summary>Greater than 0 when the online version is newer than the one read.</summary>
        public int CompareVersion(OnlineVersionData onlineVersionData)
        {
            return onlineVersionData.OnlineVersion == null ? -1 : onlineVersionData.OnlineVersion.CompareTo(this.Version);
        }
    }
}
