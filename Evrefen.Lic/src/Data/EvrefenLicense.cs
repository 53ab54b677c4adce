/*
 * License object that holds a key string and replaces it with an empty string when disposed.
 */
using System.ComponentModel;

namespace Evrefen.Lic.Data
{
    public sealed class EvrefenLicense : License
    {
        private string licenseKey;

        public EvrefenLicense(ref string licKey)
        {
            licenseKey = licKey;
        }

        public override string LicenseKey => licenseKey;

        public override void Dispose()
        {
            licenseKey = string.Empty;
        }
    }
}
