using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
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
        public LicenseFixture()
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
        }
    }

    public class ControlsTests : IClassFixture<LicenseFixture>
    {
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
                first.ItemClicked += (s, e) => e.GroupListItem.DetailsContainer = new CollapsibleListViewContainer();
                collapsible.Items.Add(first);
                collapsible.Items.Add(second);

                var list = new ObjectListView { Dock = DockStyle.Fill };
                var name = new OLVColumn { Text = "Name" };
                var length = new OLVColumn { Text = "Length" };
                name.AspectGetter += row => (string)row;
                length.AspectGetter += row => ((string)row).Length;
                list.Columns.AddRange(new ColumnHeader[] { name, length });
                list.Objects = new[] { "alpha", "be" };

                form.Controls.Add(list);
                form.Controls.Add(collapsible);
                form.Show();
                Application.DoEvents();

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
