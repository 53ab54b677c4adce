using System.Globalization;
using System.Resources;

namespace Evrefen.Registry
{
    /// <summary>
    /// Texts of the registry entry editor, read from the embedded strings resource.
    /// </summary>
    internal class strings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Evrefen.Registry.strings", typeof(strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string T10015
        {
            get { return ResourceManager.GetString("T10015", resourceCulture); }
        }

        internal static string T10017
        {
            get { return ResourceManager.GetString("T10017", resourceCulture); }
        }

        internal static string T10019
        {
            get { return ResourceManager.GetString("T10019", resourceCulture); }
        }

        internal static string T10021
        {
            get { return ResourceManager.GetString("T10021", resourceCulture); }
        }

        internal static string T10030
        {
            get { return ResourceManager.GetString("T10030", resourceCulture); }
        }

        internal static string T10031
        {
            get { return ResourceManager.GetString("T10031", resourceCulture); }
        }

        internal static string T10032
        {
            get { return ResourceManager.GetString("T10032", resourceCulture); }
        }

        internal static string T10090
        {
            get { return ResourceManager.GetString("T10090", resourceCulture); }
        }

        internal static string T10092
        {
            get { return ResourceManager.GetString("T10092", resourceCulture); }
        }

        internal static string T10093
        {
            get { return ResourceManager.GetString("T10093", resourceCulture); }
        }

        internal static string T10094
        {
            get { return ResourceManager.GetString("T10094", resourceCulture); }
        }

        internal static string T10095
        {
            get { return ResourceManager.GetString("T10095", resourceCulture); }
        }

        internal static string T10096
        {
            get { return ResourceManager.GetString("T10096", resourceCulture); }
        }

        internal static string T10097
        {
            get { return ResourceManager.GetString("T10097", resourceCulture); }
        }

        internal static string T10098
        {
            get { return ResourceManager.GetString("T10098", resourceCulture); }
        }

        internal static string T10099
        {
            get { return ResourceManager.GetString("T10099", resourceCulture); }
        }

        internal static string T10100
        {
            get { return ResourceManager.GetString("T10100", resourceCulture); }
        }

        internal static string T10101
        {
            get { return ResourceManager.GetString("T10101", resourceCulture); }
        }

        internal static string T10102
        {
            get { return ResourceManager.GetString("T10102", resourceCulture); }
        }

        internal static string T10103
        {
            get { return ResourceManager.GetString("T10103", resourceCulture); }
        }

        internal static string T10104
        {
            get { return ResourceManager.GetString("T10104", resourceCulture); }
        }

        internal static string T10105
        {
            get { return ResourceManager.GetString("T10105", resourceCulture); }
        }

        internal static string T10106
        {
            get { return ResourceManager.GetString("T10106", resourceCulture); }
        }

        internal static string T10107
        {
            get { return ResourceManager.GetString("T10107", resourceCulture); }
        }
    }
}
