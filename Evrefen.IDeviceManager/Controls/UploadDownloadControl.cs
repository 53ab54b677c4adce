/*
 * Shows a file name above a progress bar and repaints both at once whenever Update is called.
 */
using System;
using System.Windows.Forms;
using Evrefen.Common;

namespace Evrefen.IDeviceManager.Controls
{
   public partial class UploadDownloadControl : UserControl
   {
      public bool ProgressEnd { get; private set; }

      public UploadDownloadControl()
      {
         InitializeComponent();
      }

      public void Update(string fileName, ProgressEventArgs e)
      {
         this.FileNameLabel.Text = fileName;
         // Invalidate followed by Update paints the label at once, even while the calling thread
         // is busy.
         this.FileNameLabel.Invalidate(false);
         this.FileNameLabel.Update();

         // The range is set before Value because ProgressBar throws when Value lies outside
         // Minimum to Maximum.
         this.StatusProgressBar.Minimum = e.Minimum;
         this.StatusProgressBar.Maximum = e.Maximum;            
         this.StatusProgressBar.Value = e.Value;
         this.StatusProgressBar.Invalidate(true);
         this.StatusProgressBar.Update();

         // True only on an exact match: Maximum 100 with Value 100 ends, Value 99 does not.
         this.ProgressEnd = e.Maximum == e.Value;
      }



   }
}
