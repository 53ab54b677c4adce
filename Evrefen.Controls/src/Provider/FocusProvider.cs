using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.Controls.Provider
{
    /// <summary>
    /// Extender that draws a focus frame (Margin pixels around the control) on the parent while a
    /// control with ShowFocus set has the focus.
    /// </summary>
    [ProvideProperty("ShowFocus", typeof(Control))]
    [ProvideProperty("Margin", typeof(Control))]
    public class FocusProvider : Component, IExtenderProvider
    {
        private readonly Dictionary<Control, bool> _showFocus = new Dictionary<Control, bool>();
        private readonly Dictionary<Control, int> _margin = new Dictionary<Control, int>();
        private readonly HashSet<Control> _hookedParents = new HashSet<Control>();

        public FocusProvider()
        {
        }

        public FocusProvider(IContainer container)
        {
            container?.Add(this);
        }

        public bool CanExtend(object extendee) => extendee is Control && !(extendee is Form);

        public bool GetShowFocus(Control control) => _showFocus.TryGetValue(control, out bool v) && v;

        public void SetShowFocus(Control control, bool value)
        {
            if (!_showFocus.ContainsKey(control))
            {
                control.Enter += (s, e) => control.Parent?.Invalidate();
                control.Leave += (s, e) => control.Parent?.Invalidate();
                control.ParentChanged += (s, e) => HookParent(control.Parent);
                HookParent(control.Parent);
            }
            _showFocus[control] = value;
        }

        public int GetMargin(Control control) => _margin.TryGetValue(control, out int v) ? v : 0;

        public void SetMargin(Control control, int value)
        {
            _margin[control] = value;
        }

        private void HookParent(Control parent)
        {
            if (parent == null || !_hookedParents.Add(parent))
                return;
            parent.Paint += (s, e) =>
            {
                foreach (KeyValuePair<Control, bool> pair in _showFocus)
                {
                    Control c = pair.Key;
                    if (pair.Value && c.Parent == parent && c.Focused)
                    {
                        int m = GetMargin(c) + 1;
                        ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(c.Bounds, m, m));
                    }
                }
            };
        }
    }
}
