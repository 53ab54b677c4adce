namespace Evrefen.IDMLauncher.Resources
{
    /// <summary>
    /// The launcher's texts (Strings.resx).
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Evrefen.IDMLauncher.Resources.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ApplicationException
        {
            get { return ResourceManager.GetString("ApplicationException", resourceCulture); }
        }

        internal static string Start
        {
            get { return ResourceManager.GetString("Start", resourceCulture); }
        }

        internal static string Close
        {
            get { return ResourceManager.GetString("Close", resourceCulture); }
        }

        internal static string Description
        {
            get { return ResourceManager.GetString("Description", resourceCulture); }
        }

        internal static string DescriptionDeviceDetail
        {
            get { return ResourceManager.GetString("DescriptionDeviceDetail", resourceCulture); }
        }

        internal static string DisableLauncher
        {
            get { return ResourceManager.GetString("DisableLauncher", resourceCulture); }
        }

        internal static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }
    }
}
