/*
 * Contract for any type that reports a read-only ThemeStyle through its Theme property.
 */
using System.Windows.Forms;

namespace Evrefen.Controls.ThemedControls
{
    public interface IThemed
    {
        ThemeStyle Theme { get; }
    }
}
