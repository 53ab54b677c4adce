/*
 * Declares one parameterless method that implementers supply to set their controls' visibility.
 */
namespace Evrefen.RegistryCleanUP.Controls
{
    public interface IFreeware
    {
        void SetControlsVisibility();
    }
}
