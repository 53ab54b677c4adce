using System.Windows.Forms.Design;

namespace Evrefen.Controls.Designers
{
    /// <summary>
    /// Design-time support for VerlaufPanel: a container designer, so controls can be dropped on it.
    /// </summary>
    public class VerlaufPanelDesigner : ScrollableControlDesigner
    {
    }
}
