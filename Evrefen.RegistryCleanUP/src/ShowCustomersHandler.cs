namespace Evrefen.RegistryCleanUP
{
    /// <summary>
    /// Signature of the ShowCustomersHandler delegate
    /// </summary>
    public delegate int ShowCustomersHandler();
}
