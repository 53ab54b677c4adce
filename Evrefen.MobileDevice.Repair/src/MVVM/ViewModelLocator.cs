/*
 * Gives XAML bindings the main view model from the shared container; each read resolves it again,
 * which returns the registered singleton.
 */
using Evrefen.MobileDevice.Repair.ViewModels;
using Unity;

namespace Evrefen.MobileDevice.Repair.MVVM
{
    public class ViewModelLocator
    {
        public MainViewModel MainViewModel => UnityContainer.Resolve<MainViewModel>();

        internal static readonly IUnityContainer UnityContainer = DependencyController.IoC.UnityContainer;
    }
}
