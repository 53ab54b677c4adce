using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.ObjectListView;
using Evrefen.Controls.Ribbon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControlsTests
{
    /// <summary>
    /// Starts behind the component licence: a design-time licence context grants it.
    /// </summary>
    public class LicenseFixture
    {
        /// <summary>
        /// xUnit builds this once per test class; the licence context is static, so it stays set
        /// for the tests that follow.
        /// </summary>
        public LicenseFixture()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }
    }

    public class ControlsTests : IClassFixture<LicenseFixture>
    {
        /// <summary>
        /// XplatUI and Msg are internal types of Mono's System.Windows.Forms, reached by
        /// reflection; GetType gives null where they do not exist.
        /// </summary>
        private static readonly Type XplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
        private static readonly Type Msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");

        /// <summary>Posts a window message to the control as the windowing system posts it, then lets it run.</summary>
        private static void Post(Control control, int message, int wParam, Point at)
        {
            // Looked up by its exact parameter list, because Msg can only be named through the
            // reflected type.
            var post = XplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(IntPtr), Msg, typeof(IntPtr), typeof(IntPtr) }, null);
            // lParam packs the client point as (y << 16) | x, the layout of mouse messages; (470,
            // 8) gives 0x000801D6.
            post.Invoke(null, new object[] { control.Handle, Enum.ToObject(Msg, message), (IntPtr)wParam, (IntPtr)((at.Y << 16) | at.X) });
            // Runs the posted message before Post returns, so the asserts see its effect.
            Application.DoEvents();
        }

        [Fact]
        public void GlassFormWithoutControlBoxStaysOpenWhenTheMouseIsReleasedAtItsTopRightCorner()
        {
            using (var form = new FormGlass { Size = new Size(500, 300), ControlBox = false })
            {
                form.Show();
                Application.DoEvents();

                // 30 pixels in from the right edge and 8 down, the top right corner of the
                // 500-wide form.
                var corner = new Point(form.Width - 30, 8);
                // 0x201 and 0x202 are left button down and up; wParam 1 marks the left button as
                // held during the press.
                Post(form, 0x201, 1, corner);
                Post(form, 0x202, 0, corner);

                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void GlassFormKeepsADisabledControlDisabledWhenItIsActivatedAgain()
        {
            using (var form = new FormGlass { Size = new Size(500, 300) })
            {
                var off = new Button { Text = "Off", Location = new Point(10, 40), Enabled = false };
                var on = new Button { Text = "On", Location = new Point(100, 40) };
                form.Controls.Add(off);
                form.Controls.Add(on);
                form.Show();
                Application.DoEvents();

                // 0x0006 is WM_ACTIVATE: wParam 0 deactivates the form and 1 activates it again,
                // which must not enable the button set disabled.
                Post(form, 0x0006, 0, Point.Empty);
                Post(form, 0x0006, 1, Point.Empty);

                Assert.False(off.Enabled);
                Assert.True(on.Enabled);
            }
        }

        [Fact]
        public void GlassButtonInRibbonOfGlassFormRaisesClick()
        {
            using (var form = new FormGlass { Size = new Size(500, 300) })
            {
                var ribbon = new RibbonControl { Dock = DockStyle.Top, Height = 120 };
                var tab = new RibbonTab { Text = "Start" };
                var group = new RibbonGroup { Text = "Tools", Dock = DockStyle.Left, Width = 150 };
                var button = new GlassButton { Text = "Run", Location = new Point(5, 5), Size = new Size(80, 30) };
                bool clicked = false;
                button.Click += (s, e) => clicked = true;
                group.Controls.Add(button);
                tab.Controls.Add(group);
                ribbon.Controls.Add(tab);
                form.Controls.Add(ribbon);
                form.Show();
                Application.DoEvents();

                button.PerformClick();

                Assert.True(clicked);
            }
        }

        [Fact]
        public void ListsLayOutTheirItems()
        {
            using (var form = new Form { Size = new Size(500, 400) })
            {
                var collapsible = new CollapsibleListView { Dock = DockStyle.Left, Width = 250 };
                var first = new CollapsibleListItem { Text = "first" };
                var second = new CollapsibleListItem { Text = "second" };
                // Only first gets a details container on click; the test then expects it expanded,
                // with second moved down but still touching it.
                first.ItemClicked += (s, e) => e.GroupListItem.DetailsContainer = new CollapsibleListViewContainer();
                collapsible.Items.Add(first);
                collapsible.Items.Add(second);

                var list = new ObjectListView { Dock = DockStyle.Fill };
                var name = new OLVColumn { Text = "Name" };
                var length = new OLVColumn { Text = "Length" };
                name.AspectGetter += row => (string)row;
                length.AspectGetter += row => ((string)row).Length;
                list.Columns.AddRange(new ColumnHeader[] { name, length });
                // The lengths are 5 and 2, so the second cell of row 1 reads "2".
                list.Objects = new[] { "alpha", "be" };

                form.Controls.Add(list);
                form.Controls.Add(collapsible);
                form.Show();
                Application.DoEvents();

                // Items stack without a gap: each top equals the bottom of the one above, before
                // and after the expansion.
                Assert.Equal(first.Bottom, second.Top);
                int collapsedTop = second.Top;
                first.PerformClick();
                Assert.True(first.IsExpanded);
                Assert.True(second.Top > collapsedTop);
                Assert.Equal(first.Bottom, second.Top);

                Assert.Equal(2, list.GetItemCount());
                Assert.Equal("2", list.Items[1].SubItems[1].Text);
                list.SelectObjects(new[] { "be" });
                Assert.Equal("be", list.SelectedObject);
            }
        }
    }
}
