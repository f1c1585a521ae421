// Stand-in for the DevExpress TreeList, built on System.Windows.Forms. A plain control, not a renderer: it paints a
// column header and rows of node text, scrolls by TopVisibleNodeIndex (wheel and keys too) and draws no scrollbar
// of its own. Only the members the project calls, plus AppendNode and Columns.Add to fill it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public TreeListColumn()
        {
            this.Width = 150;
        }

        public string Caption { get; set; }
        public int Width { get; set; }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public TreeListColumn Add()
        {
            var column = new TreeListColumn();
            this.Add(column);
            return column;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeList tree;
        private bool expanded;

        internal TreeListNode(TreeList tree, TreeListNode parentNode, object[] data)
        {
            this.tree = tree;
            this.ParentNode = parentNode;
            this.Data = data;
            this.Nodes = new TreeListNodes(tree);
        }

        public TreeListNode ParentNode { get; private set; }
        public TreeListNodes Nodes { get; private set; }

        public int Level
        {
            get { return this.ParentNode == null ? 0 : this.ParentNode.Level + 1; }
        }

        public bool Expanded
        {
            get
            {
                return this.expanded;
            }
            set
            {
                this.expanded = value;
                this.tree.OnNodesChanged();
            }
        }

        internal object[] Data { get; private set; }
    }

    public class TreeListNodes : Collection<TreeListNode>
    {
        private readonly TreeList tree;

        internal TreeListNodes(TreeList tree)
        {
            this.tree = tree;
        }

        protected override void InsertItem(int index, TreeListNode item)
        {
            base.InsertItem(index, item);
            this.tree.OnNodesChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.tree.OnNodesChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.tree.OnNodesChanged();
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public enum ScrollVisibility
    {
        Never,
        Auto
    }

    public enum TreeListDragNodesMode
    {
        None,
        Standard
    }

    public enum ShowButtonModeEnum
    {
        Default
    }

    public enum LineStyle
    {
        None,
        Solid
    }

    public enum DrawFocusRectStyle
    {
        None,
        RowFullFocus
    }

    public class TreeListAppearanceCollection
    {
        public TreeListAppearanceCollection()
        {
            this.Row = new AppearanceObject();
            this.FocusedRow = new AppearanceObject();
            this.SelectedRow = new AppearanceObject();
            this.HideSelectionRow = new AppearanceObject();
        }

        public AppearanceObject Row { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class TreeListOptionsView
    {
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        /// <summary>
        /// Never read: no focus rectangle is drawn here, only the focused row's appearance colours,
        /// whereas DevExpress draws one around the whole row with RowFullFocus.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }
    }

    public class TreeListOptionsMenu
    {
    }

    public class TreeListOptionsBehavior
    {
    }

    public class TreeListOptionsCustomization
    {
    }

    public class OptionsLayoutTreeList
    {
    }

    public class TreeListMultiSelection : Collection<TreeListNode>
    {
    }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
    }

    public class TreeListViewInfo
    {
        private readonly TreeList tree;

        internal TreeListViewInfo(TreeList tree)
        {
            this.tree = tree;
        }

        public int RowHeight
        {
            get { return this.tree.Font.Height + 4; }
        }

        /// <summary>Rows that fit whole below the column header.</summary>
        public int VisibleRowCount
        {
            get { return Math.Max(0, (this.tree.ClientSize.Height - this.HeaderHeight) / this.RowHeight); }
        }

        internal int HeaderHeight
        {
            get { return this.tree.ColumnPanelRowHeight > 0 ? this.tree.ColumnPanelRowHeight : this.RowHeight; }
        }
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeListAppearanceCollection appearance = new TreeListAppearanceCollection();
        private readonly TreeListColumnCollection columns = new TreeListColumnCollection();
        /// <summary>
        /// Never read: the rows and header are painted in system colours whatever skin is set,
        /// while the DevExpress TreeList paints with its LookAndFeel.
        /// </summary>
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private readonly TreeListOptionsSelection optionsSelection = new TreeListOptionsSelection();
        private readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        private readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
        private readonly TreeListOptionsBehavior optionsBehavior = new TreeListOptionsBehavior();
        private readonly TreeListOptionsCustomization optionsCustomization = new TreeListOptionsCustomization();
        private readonly OptionsLayoutTreeList optionsLayout = new OptionsLayoutTreeList();
        private readonly TreeListMultiSelection selection = new TreeListMultiSelection();
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly TreeListNodes nodes;
        private readonly TreeListViewInfo viewInfo;
        private TreeListNode focusedNode;
        private int topVisibleNodeIndex;
        private int updateLock;

        public TreeList()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.BackColor = SystemColors.Window;
            this.nodes = new TreeListNodes(this);
            this.viewInfo = new TreeListViewInfo(this);
            this.ColumnPanelRowHeight = -1;
            this.ParentFieldName = "ParentID";
            this.KeyFieldName = "ID";
            this.DragNodesMode = TreeListDragNodesMode.Standard;
            this.TreeLineStyle = LineStyle.Solid;
        }

        public event EventHandler TopVisibleNodeIndexChanged;

        public TreeListAppearanceCollection Appearance { get { return this.appearance; } }
        public TreeListColumnCollection Columns { get { return this.columns; } }
        public UserLookAndFeel LookAndFeel { get { return this.lookAndFeel; } }
        public TreeListOptionsSelection OptionsSelection { get { return this.optionsSelection; } }
        public TreeListOptionsView OptionsView { get { return this.optionsView; } }
        public TreeListOptionsMenu OptionsMenu { get { return this.optionsMenu; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return this.optionsBehavior; } }
        public TreeListOptionsCustomization OptionsCustomization { get { return this.optionsCustomization; } }
        public OptionsLayoutTreeList OptionsLayout { get { return this.optionsLayout; } }
        public TreeListMultiSelection Selection { get { return this.selection; } }
        public RepositoryItemCollection RepositoryItems { get { return this.repositoryItems; } }
        public TreeListNodes Nodes { get { return this.nodes; } }
        public TreeListViewInfo ViewInfo { get { return this.viewInfo; } }
        /// <summary>
        /// Stored only; no border is drawn for any value, whereas DevExpress draws one unless the
        /// value is NoBorder.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public int ColumnPanelRowHeight { get; set; }
        /// <summary>
        /// Ignored, including Auto, whereas DevExpress shows its vertical scrollbar with Auto when
        /// the rows overflow.
        /// </summary>
        public ScrollVisibility VertScrollVisibility { get; set; }
        /// <summary>
        /// Stored only; nodes cannot be dragged here whatever the mode, while Standard lets the
        /// user drag nodes in DevExpress.
        /// </summary>
        public TreeListDragNodesMode DragNodesMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>
        /// Never read; no tree lines are drawn, while DevExpress draws them for any style but None.
        /// </summary>
        public LineStyle TreeLineStyle { get; set; }
        public string ParentFieldName { get; set; }
        public string KeyFieldName { get; set; }
        /// <summary>
        /// These image lists are stored, but no node images are drawn, unlike in DevExpress.
        /// </summary>
        public object SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>Nodes shown when their parents are expanded, in the order they are drawn.</summary>
        public int VisibleNodesCount
        {
            get { return this.GetVisibleNodes().Count; }
        }

        /// <summary>The first row drawn; kept between 0 and the last index that still fills the rows.</summary>
        public int TopVisibleNodeIndex
        {
            get
            {
                return this.topVisibleNodeIndex;
            }
            set
            {
                value = Math.Max(0, Math.Min(value, this.VisibleNodesCount - this.viewInfo.VisibleRowCount));
                if (value == this.topVisibleNodeIndex)
                {
                    return;
                }

                this.topVisibleNodeIndex = value;
                this.Invalidate();
                if (this.TopVisibleNodeIndexChanged != null)
                {
                    this.TopVisibleNodeIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Setting it selects the node and scrolls it into view.</summary>
        public TreeListNode FocusedNode
        {
            get
            {
                return this.focusedNode;
            }
            set
            {
                this.focusedNode = value;
                this.selection.Clear();
                if (value != null)
                {
                    this.selection.Add(value);
                    var index = this.GetVisibleNodes().IndexOf(value);
                    if (index >= 0 && index < this.topVisibleNodeIndex)
                    {
                        this.TopVisibleNodeIndex = index;
                    }
                    else if (index >= this.topVisibleNodeIndex + this.viewInfo.VisibleRowCount)
                    {
                        this.TopVisibleNodeIndex = index - this.viewInfo.VisibleRowCount + 1;
                    }
                }

                this.Invalidate();
            }
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, parentNode, nodeData as object[] ?? new[] { nodeData });
            (parentNode == null ? this.nodes : parentNode.Nodes).Add(node);
            return node;
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hitInfo = new TreeListHitInfo();
            var visibleNodes = this.GetVisibleNodes();
            var row = point.Y - this.viewInfo.HeaderHeight;
            var index = this.topVisibleNodeIndex + row / this.viewInfo.RowHeight;
            if (row >= 0 && index < visibleNodes.Count)
            {
                hitInfo.Node = visibleNodes[index];
            }

            return hitInfo;
        }

        public void BeginUpdate()
        {
            this.updateLock++;
        }

        public void EndUpdate()
        {
            if (--this.updateLock == 0)
            {
                this.OnNodesChanged();
            }
        }

        public void RefreshCell(TreeListNode node, TreeListColumn column)
        {
            this.Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void OnNodesChanged()
        {
            if (this.updateLock > 0)
            {
                return;
            }

            this.TopVisibleNodeIndex = this.topVisibleNodeIndex;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var headerHeight = this.viewInfo.HeaderHeight;
            var rowHeight = this.viewInfo.RowHeight;
            var width = this.ClientSize.Width;
            if (this.columns.Count > 0)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, 0, 0, width, headerHeight);
                this.DrawCells(e.Graphics, new Rectangle(0, 0, width, headerHeight), 0, i => this.columns[i].Caption, SystemColors.ControlText);
            }

            var visibleNodes = this.GetVisibleNodes();
            for (int index = this.topVisibleNodeIndex, y = headerHeight; index < visibleNodes.Count && y < this.ClientSize.Height; index++, y += rowHeight)
            {
                var node = visibleNodes[index];
                var row = new Rectangle(0, y, width, rowHeight);
                var look = node == this.focusedNode ? (this.Focused ? this.appearance.FocusedRow : this.appearance.HideSelectionRow)
                    : this.selection.Contains(node) ? this.appearance.SelectedRow : this.appearance.Row;
                if (!look.BackColor.IsEmpty)
                {
                    using (var brush = new SolidBrush(look.BackColor))
                    {
                        e.Graphics.FillRectangle(brush, row);
                    }
                }

                var indent = 16 * node.Level;
                if (node.Nodes.Count > 0)
                {
                    e.Graphics.DrawRectangle(SystemPens.GrayText, indent + 4, y + (rowHeight - 8) / 2, 8, 8);
                    e.Graphics.DrawLine(SystemPens.ControlText, indent + 6, y + rowHeight / 2, indent + 10, y + rowHeight / 2);
                    if (!node.Expanded)
                    {
                        e.Graphics.DrawLine(SystemPens.ControlText, indent + 8, y + rowHeight / 2 - 2, indent + 8, y + rowHeight / 2 + 2);
                    }
                }

                this.DrawCells(e.Graphics, row, indent + 16, i => i < node.Data.Length ? Convert.ToString(node.Data[i]) : null, look.ForeColor.IsEmpty ? this.ForeColor : look.ForeColor);
            }

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            var node = this.CalcHitInfo(e.Location).Node;
            if (node != null)
            {
                this.FocusedNode = node;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            var node = this.CalcHitInfo(e.Location).Node;
            if (node != null)
            {
                node.Expanded = !node.Expanded;
            }

            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.TopVisibleNodeIndex -= e.Delta / 120 * SystemInformation.MouseWheelScrollLines;
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.PageUp || keyData == Keys.PageDown || base.IsInputKey(keyData);
        }

        /// <summary>Up, Down, PageUp and PageDown move the focused node, which scrolls into view; Left and Right collapse and expand it.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var visibleNodes = this.GetVisibleNodes();
            var step = e.KeyCode == Keys.Up ? -1 : e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.PageUp ? -this.viewInfo.VisibleRowCount : e.KeyCode == Keys.PageDown ? this.viewInfo.VisibleRowCount : 0;
            if (step != 0 && visibleNodes.Count > 0)
            {
                var index = visibleNodes.IndexOf(this.focusedNode) + step;
                this.FocusedNode = visibleNodes[Math.Max(0, Math.Min(index, visibleNodes.Count - 1))];
            }
            else if (this.focusedNode != null && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right))
            {
                this.focusedNode.Expanded = e.KeyCode == Keys.Right;
            }

            base.OnKeyDown(e);
        }

        private void DrawCells(Graphics graphics, Rectangle bounds, int indent, Func<int, string> text, Color color)
        {
            for (int i = 0, x = 0; i < this.columns.Count; x += this.columns[i].Width, i++)
            {
                var left = x + (i == 0 ? indent : 0) + 2;
                var right = i == this.columns.Count - 1 ? bounds.Right : x + this.columns[i].Width;
                TextRenderer.DrawText(graphics, text(i), this.Font, new Rectangle(left, bounds.Y, right - left, bounds.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        private List<TreeListNode> GetVisibleNodes()
        {
            var list = new List<TreeListNode>();
            this.AddVisibleNodes(this.nodes, list);
            return list;
        }

        private void AddVisibleNodes(IEnumerable<TreeListNode> level, List<TreeListNode> list)
        {
            foreach (var node in level)
            {
                list.Add(node);
                if (node.Expanded)
                {
                    this.AddVisibleNodes(node.Nodes, list);
                }
            }
        }
    }
}
