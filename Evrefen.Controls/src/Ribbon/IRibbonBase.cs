/*
 * Contract exposing a settable pressed state and a read-only group tooltip extender.
 */
namespace Evrefen.Controls.Ribbon
{
    public interface IRibbonBase
    {
        bool IsPressed { get; set; }
        RibbonGroupToolTipExtender ToolTipExtender { get; }
    }
}
