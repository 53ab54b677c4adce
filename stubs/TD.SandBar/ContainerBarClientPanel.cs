// Stand-in for TD.SandBar.ContainerBarClientPanel: the content area of a ContainerBar.
using System.Windows.Forms;

namespace TD.SandBar
{
    public class ContainerBarClientPanel : Panel
    {
        public ContainerBarClientPanel()
        {
            Dock = DockStyle.Fill;
        }
    }
}
