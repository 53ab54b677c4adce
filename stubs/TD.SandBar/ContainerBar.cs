// Stand-in for TD.SandBar.ContainerBar: a docked bar that hosts a client panel of controls.
using System;
using System.Windows.Forms;

namespace TD.SandBar
{
    public class ContainerBar : Panel
    {
        public ContainerBar()
        {
            Dock = DockStyle.Top;
        }

        public ToolBarLayout Flow { get; set; }

        public Guid Guid { get; set; }
    }
}
