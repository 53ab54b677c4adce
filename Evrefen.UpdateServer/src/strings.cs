/*
 * Returns texts from the embedded strings resources, in the culture held by Culture.
 */
namespace Evrefen.UpdateServer
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Texts of the update server (strings.resx).
    /// </summary>
    internal class strings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and reused afterwards.
                return resourceMan ?? (resourceMan = new ResourceManager("Evrefen.UpdateServer.strings", typeof(strings).Assembly));
            }
        }

        /// <summary>
        /// When null, lookups use the current thread's UI culture; a key missing from the resources
        /// gives null.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string EndInstallTitle
        {
            get { return ResourceManager.GetString("EndInstallTitle", Culture); }
        }

        internal static string EndInstall
        {
            get { return ResourceManager.GetString("EndInstall", Culture); }
        }
    }
}
