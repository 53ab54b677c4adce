namespace Evrefen.RegistryScan.Controls
{
    /// <summary>
    /// The result box of a scan category (header and details text): the category description control that the
    /// Office plug-ins share under the name "ScanCategoryResult".
    /// </summary>
    internal class ScanCategoryResult : Evrefen.Onenote.Controls.CatDescription
    {
    }
}
