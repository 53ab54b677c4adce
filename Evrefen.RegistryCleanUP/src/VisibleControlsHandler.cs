namespace Evrefen.RegistryCleanUP
{
    /// <summary>
    /// Signature of the VisibleControlsHandler delegate
    /// </summary>
    internal delegate void VisibleControlsHandler();
}
