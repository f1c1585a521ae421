// One short example of Melnotro.Controls: a window with an ExTreeListControl filling it.
//   TreeListDemo.exe [NODES]   (default 50; 0 shows the empty text and its action, which adds nodes)
namespace TreeListDemo {
    using Melnotro.Controls.Tree;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal static class Program {
        [STAThread]
        private static void Main(string[] args) {
            var control = new ExTreeListControl { Dock = DockStyle.Fill };
            control.Columns.Add().Caption = "Part";
            control.EmptyText = "The list is empty.";
            control.EmptyActionText = "Add 50 parts";
            control.EmptyAction = () => AddNodes(control, 50);
            AddNodes(control, args.Length > 0 ? int.Parse(args[0]) : 50);

            var form = new Form { Text = "ExTreeListControl", ClientSize = new Size(729, 355) };
            form.Controls.Add(control);
            Application.Run(form);
        }

        /// <summary>
        /// Adds count nodes; every fifth one gets three child nodes.
        /// </summary>
        private static void AddNodes(ExTreeListControl control, int count) {
            control.BeginUpdate();
            for (var i = 1; i <= count; i++) {
                var node = control.TreeList.AppendNode(new object[] { "Part " + i }, null);
                for (var j = 1; i % 5 == 0 && j <= 3; j++) {
                    control.TreeList.AppendNode(new object[] { "Part " + i + "." + j }, node);
                }
            }
            control.EndUpdate();
        }
    }
}
