/*
 * Wraps a key string as a System.ComponentModel License whose key is exposed read-only and cleared
 * to an empty string on Dispose.
 */
using System.ComponentModel;

namespace Evrefen.Common.GetLicense
{
    public class EvrefenLicense : License
    {
        private string licenseKey;

        public EvrefenLicense(ref string licKey)
        {
            licenseKey = licKey;
        }

        public override string LicenseKey
        {
            get { return licenseKey; }
        }

        public override void Dispose()
        {
            licenseKey = string.Empty;
        }
    }
}
