/*
 * Dialog window that either just closes, or starts the repair through LauncherService and then
 * broadcasts a restart notification to the app.
 */
using System.Windows;
using Evrefen.Configuration;
using Evrefen.App.Messaging;
using Evrefen.iDeviceManager.MVVM;
using Unity;

namespace Evrefen.iDeviceManager.Windows;

/// <summary>
/// Interaction logic for LockdownRepair.xaml
/// </summary>
public partial class LockdownRepair : Window
{
    public LockdownRepair()
    {
        InitializeComponent();
    }

    private void Close_OnClick(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void StartRepair_OnClick(object sender, RoutedEventArgs e)
    {
        LauncherService.StartAmdRepair();
        var msgService = ViewModelLocator.UnityContainer.Resolve<IMessagingService>();
        // The window is closed before sending, so whatever handles the restart notification runs
        // with this dialog already gone.
        Close();
        msgService.Send(new NotificationMessage(Notification.RestartApp));
    }
}
