/*
 * Builds the window from XAML and lets its MainViewModel close it through CloseWindow. Setup
 * exceptions are traced and swallowed.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows;
using Evrefen.MobileDevice.Repair.ViewModels;

namespace Evrefen.MobileDevice.Repair
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		public MainWindow()
		{
			try
			{
				InitializeComponent();

				// The cast throws if the XAML data context is not a MainViewModel. That exception
				// is caught below.
				var viewModel = (MainViewModel)DataContext;
				viewModel.CloseWindow += Close;
			}
			catch (ApplicationException ex)
			{
				Trace.TraceError(ex.ToString());
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex.ToString());
			}
		}
	}
}
