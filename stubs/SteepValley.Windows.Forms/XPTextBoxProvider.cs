// Stand-in for SteepValley.Windows.Forms.XPTextBoxProvider: gave text boxes an XP border; here a
// component that only joins its container.
using System.ComponentModel;

namespace SteepValley.Windows.Forms
{
    public class XPTextBoxProvider : Component
    {
        public XPTextBoxProvider()
        {
        }

        public XPTextBoxProvider(IContainer container)
        {
            container?.Add(this);
        }
    }
}
