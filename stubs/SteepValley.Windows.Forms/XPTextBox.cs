// Stand-in for SteepValley.Windows.Forms.XPTextBox: a TextBox; PasswortChar is its password character.
using System.Windows.Forms;

namespace SteepValley.Windows.Forms
{
    public class XPTextBox : TextBox
    {
        public char PasswortChar
        {
            get { return PasswordChar; }
            set { PasswordChar = value; }
        }
    }
}
