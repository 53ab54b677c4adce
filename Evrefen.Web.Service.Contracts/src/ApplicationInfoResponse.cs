/*
 * Response to an update check, carrying the application name, the user's version, the online
 * version and a file length and download URL. The constructors fill only the name and versions,
 * and success comes from the inherited ErrorReason rule.
 */
namespace Evrefen.Web.Service.Contracts
{
    using System;

    public class ApplicationInfoResponse : SimpleResponse
    {
        public VersionRequest UsersVersion { get; set; }
        public VersionRequest OnlineVersion { get; set; }
        public string Name { get; set; }
        public long? FileLength { get; set; }
        public string DownloadUrl { get; set; }

        public ApplicationInfoResponse()
        {
        }

        /// <summary>
        /// Leaves OnlineVersion null. A null usersVersion still gives a VersionRequest, with every
        /// number zero.
        /// </summary>
        public ApplicationInfoResponse(string applicationName, System.Version usersVersion)
        {
            this.Name = applicationName;
            this.UsersVersion = new VersionRequest(usersVersion);
        }

        /// <summary>
        /// OnlineVersion and UsersVersion point to the same object here, so a change made through
        /// one shows through the other.
        /// </summary>
        public ApplicationInfoResponse(string applicationName, VersionRequest usersVersion)
        {
            this.Name = applicationName;
            this.UsersVersion = usersVersion;
            this.OnlineVersion = usersVersion;
        }
    }
}
