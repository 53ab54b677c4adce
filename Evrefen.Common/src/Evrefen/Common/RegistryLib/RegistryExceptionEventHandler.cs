/*
 * Handler signature that passes RegistryExceptionEventArgs along with the sender.
 */
namespace Evrefen.Common.RegistryLib
{
    public delegate void RegistryExceptionEventHandler(object sender, RegistryExceptionEventArgs e);
}
