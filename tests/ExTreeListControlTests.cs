/*
 * Tests that an ExTreeListControl keeps a vertical scroll bar in step with its tree list, hides
 * the bar for short lists, and runs its empty action from a link. Each test uses Shown to build a
 * one-column control with a given number of rows, show it in a form, and pass the control and its
 * scroll bar to a check. Protected handlers are called by reflection through Invoke, which
 * PreferencesTests also uses.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melnotro.Controls.Tree;
using Xunit;

namespace Backend.Tests
{
    public class ExTreeListControlTests
    {
        [Fact]
        public void ManyNodesShowTheBarWhichScrollsWithTheTree()
        {
            Shown(50, (control, bar) =>
            {
                Assert.True(bar.Visible);
                // Maximum 49 for 50 nodes is the index of the last node, so bar values count
                // nodes, not pixels, and a page is the number of visible rows.
                Assert.Equal(49, bar.Maximum);
                Assert.Equal(control.TreeList.ViewInfo.VisibleRowCount, bar.LargeChange);
                Assert.Equal(control.Width - bar.Width - 1, control.TreeList.Width);

                // Scrolling the bar to 12 must move the tree's top row to node 12; setting the top
                // row to 20 must move the bar back to 20, so the sync runs both ways.
                Invoke(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbTrack, 12));
                Assert.Equal(12, control.TreeList.TopVisibleNodeIndex);
                control.TreeList.TopVisibleNodeIndex = 20;
                Assert.Equal(20, bar.Value);
            });
        }

        [Fact]
        public void FewNodesHideTheBarAndTheTreeTakesTheWidth()
        {
            Shown(3, (control, bar) =>
            {
                Assert.False(bar.Visible);
                Assert.Equal(control.Width, control.TreeList.Width);
            });
        }

        [Fact]
        public void EmptiedTreeRunsEmptyActionFromItsLink()
        {
            Shown(3, (control, bar) =>
            {
                var runs = 0;
                control.EmptyText = "Nothing here";
                control.EmptyActionText = "Add";
                control.EmptyAction = () => runs++;
                control.ClearNodes();
                Assert.Empty(control.Nodes);

                var tree = control.TreeList;
                // The click at (5, 5) falls away from the empty text and must not run the action.
                // The second click aims at the tree's horizontal middle and half a font height
                // below its vertical middle (height 200 and font 14 give y = 107), where the
                // action link is expected, so runs ends at 1.
                Invoke(tree, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Invoke(tree, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, tree.Width / 2, (tree.Height + tree.EmptyTextFont.Height) / 2, 0));
                Assert.Equal(1, runs);
            });
        }

        /// <summary>
        /// The form's client area matches the control's size. DoEvents lets the shown form create
        /// handles and lay out, and Refresh repaints the tree before the check reads values such as
        /// ViewInfo.VisibleRowCount. Single throws unless the control holds exactly one VScrollBar.
        /// </summary>
        private static void Shown(int nodes, Action<ExTreeListControl, VScrollBar> check)
        {
            var control = new ExTreeListControl();
            control.Columns.Add();
            for (var i = 0; i < nodes; i++)
            {
                control.TreeList.AppendNode(new object[] { "Node " + i }, null);
            }

            using (var form = new Form { ClientSize = control.Size })
            {
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                control.TreeList.Refresh();
                check(control, control.Controls.OfType<VScrollBar>().Single());
            }
        }

        /// <summary>
        /// GetMethod finds the non-public instance method by name; Invoke passes e as its only
        /// argument.
        /// </summary>
        internal static void Invoke(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }
    }
}
