/*
 * Loads a version history RTF file from the frame's startup folder into a read-only rich text box
 * on Load, shows a localised not-found message when the file is absent, and retitles the control
 * when the frame's culture changes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
   public partial class VersionsHistory : UserControl
   {
      private readonly Frame _frame;

      private VersionsHistory()
      {
         InitializeComponent();
      }

      public VersionsHistory(Frame frame) : this()
      {
         // With a null frame nothing is subscribed, but the Load handler still reads _frame.
         if (frame == null) return;

         _frame = frame;
         _frame.CultureChanged += Frame_CultureChanged;
      }

      private void VersionHistory_Load(object sender, EventArgs e)
      {
         var helpHtmlFilePath = Path.Combine(_frame.StartupPath, "versionshistory.rtf");

         if(File.Exists(helpHtmlFilePath))
         {
            // The whole file goes through the Rtf setter, which throws if the text is not valid
            // RTF.
            using(TextReader tr = new StreamReader(helpHtmlFilePath))
            {
               WhatsNewTextBox.Rtf = tr.ReadToEnd();
            }
         }
         else
         {
            WhatsNewTextBox.Text = Strings.FileNotFound.FormatPlaceHolders(helpHtmlFilePath);
         }
      }

      private void Frame_CultureChanged(object sender, EventArgs e)
      {
         // Only the title is relocalised; the loaded history text is not reread.
         Text = Strings.VersionHistory;
      }
   }
}
