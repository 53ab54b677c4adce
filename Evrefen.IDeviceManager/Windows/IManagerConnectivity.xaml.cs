/*
 * Connectivity window that hands the DeviceInfo chosen in its view model to ClosingWithArgs
 * listeners when it closes.
 */
using System;
using System.Windows;
using Evrefen.iDeviceManager.ViewModels;
using Evrefen.Shared.Data;

namespace Evrefen.iDeviceManager.Windows
{
    /// <summary>
    /// Interaction logic for IManagerConnectivity.xaml
    /// </summary>
    public partial class IManagerConnectivity
    {
        /// <summary>
        /// Null until the view model raises CloseWindow, so closing the window any other way
        /// reports null to listeners.
        /// </summary>
        private DeviceInfo _deviceInfo;

        public event EventHandler<DeviceInfo> ClosingWithArgs;

        public IManagerConnectivity()
        {
            _deviceInfo = null;

            // The view model in DataContext exists only after InitializeComponent, so the
            // CloseWindow subscription must follow it.
            InitializeComponent();

            ((IManagerConnectivityViewModel) DataContext).CloseWindow += args =>
                                                                         {
                                                                             _deviceInfo = args;
                                                                             Close();
                                                                         };

            Closing += (sender, args) => { ClosingWithArgs?.Invoke(this, _deviceInfo); };
        }
    }
}
