using System.Globalization;
using System.Resources;

namespace Evrefen.Contacts.Resources
{
    /// <summary>
    /// The display texts of the <see cref="LabelType"/> names (LabelTypeTranslations.resx).
    /// </summary>
    public static class LabelTypeTranslations
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ??= new ResourceManager("Evrefen.Contacts.Resources.LabelTypeTranslations", typeof(LabelTypeTranslations).Assembly);

        public static CultureInfo Culture { get; set; }
    }
}
