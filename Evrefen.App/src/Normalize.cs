using System.Text;

namespace Evrefen.App
{
    /// <summary>
    /// Normalizes names read from the device (iOS stores decomposed Unicode) for display.
    /// </summary>
    public static class Normalize
    {
        public static string Name(string name)
        {
            return name?.Normalize(NormalizationForm.FormC);
        }
    }
}
