/*
 * Shows one transfer's file name above a progress bar, and each Update call replaces the label
 * text and the bar's range and value from a ProgressEventArgs.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;

namespace Evrefen.IPhoneExplorer.Controls
{
  public partial class UploadDownloadControl : UserControl
  {
    public UploadDownloadControl()
    {
      InitializeComponent();
    }

    public void Update(string fileName, ProgressEventArgs e)
    {
      FileNameLabel.Text = fileName;
      StatusProgressBar.Minimum = e.Minimum;
      StatusProgressBar.Maximum = e.Maximum;
      StatusProgressBar.Value = e.Value;
      // Marks the transfer as finished only when Value equals Maximum, for example 100 of 100.
      ProgressEnd = e.Maximum == e.Value;
    }

    public bool ProgressEnd { get; private set; }
  }
}
