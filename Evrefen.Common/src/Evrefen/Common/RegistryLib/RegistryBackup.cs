/*
 * Handler signature that passes RegistryBackupEventArgs along with the sender.
 */
namespace Evrefen.Common.RegistryLib
{
    public delegate void RegistryBackupEventHandler(object sender, RegistryBackupEventArgs e);
}
