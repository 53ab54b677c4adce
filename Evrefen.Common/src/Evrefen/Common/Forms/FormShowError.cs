using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Common.Forms
{
    /// <summary>
    /// Dialog that shows an error message or an exception with its details. The window is built
    /// only when it is shown, so creating this object (Trace does so once) needs no display.
    /// </summary>
    public class FormShowError
    {
        public DialogResult ShowDialog(IWin32Window owner, Exception ex)
        {
            return ShowDialog(owner, ex == null ? string.Empty : ex.ToString());
        }

        public DialogResult ShowDialog(IWin32Window owner, string message)
        {
            using (Form form = new Form())
            {
                form.Text = "Error";
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(480, 260);
                form.ShowInTaskbar = false;
                TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = message };
                Button close = new Button { Text = strings.Close, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(text);
                form.Controls.Add(close);
                form.AcceptButton = close;
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }
    }
}
