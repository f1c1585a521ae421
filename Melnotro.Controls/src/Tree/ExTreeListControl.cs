/*
 * Wraps an ExTreeList in a user control and replaces the tree's own vertical scroll bar with a
 * separate VScrollBar that is kept in step with it. Moving the tree's top row sets the bar's
 * value, and scrolling the bar sets the tree's top row. RefreshScroll decides whether the bar is
 * needed and lays out both children; it runs on every resize and on each tree paint. Most public
 * members only forward to the inner tree, so the settings they change belong to ExTreeList and not
 * to this control. A custom border is painted by two Paint handlers, attached in the constructor
 * and detachable through DisableCustomDraw.
 */
namespace Melnotro.Controls.Tree {
    using Melnotro.Controls;
    using Melnotro.Controls.Skins;
    using Melnotro.Controls.Interfaces;
    using DevExpress.Data.Filtering;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.StyleFormatConditions;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ExTreeListControl : XtraUserControl, ISupportInitialize, IMelnotroCustomControl {
        /// <summary>
        /// Created in InitializeComponent and reached by every forwarding member through the
        /// TreeList property.
        /// </summary>
        private ExTreeList exTreeList;
        private DevExpress.XtraEditors.VScrollBar vScrollBar;

        public ExTreeListControl() {
            InitializeComponent();

            // Handlers are attached only after InitializeComponent, because the child fields are
            // null before it runs.
            exTreeList.TopVisibleNodeIndexChanged += TreeListTopVisibleNodeIndexChanged;
            vScrollBar.Scroll += VScrollBarScroll;
            Resize += ExTreeListControlResize;
            // Hides the tree's built-in bar so that only vScrollBar is ever shown, not two bars
            // side by side.
            exTreeList.VertScrollVisibility = ScrollVisibility.Never;
            // Attaches both Paint handlers. Each further call adds another copy, so the border
            // would then be drawn more than once.
            EnableCustomDraw();

            DoubleBuffered = true;
        }

        /// <summary>
        /// Draws a one-pixel border around this control. Width and Height are reduced by 1 because
        /// DrawRectangle covers one extra pixel, so a 729x355 client gets a rectangle of
        /// 0,0,728,354.
        /// </summary>
        private void ExTreeListControlPaint(object sender, PaintEventArgs e) {

            var clientRect = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

            e.Graphics.DrawRectangle(Style.DefaultBorderPen, clientRect);
        }

        #region Properties

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            public TreeListNode FocusedNode {
                get { return TreeList.FocusedNode; }
                set { TreeList.FocusedNode = value; }
            }
            /// <summary>
            /// Converts to the inner tree's coordinates, not this control's, so the result can go
            /// straight into CalcHitInfo.
            /// </summary>
            public Point PointToClient(Point point) {
                return TreeList.PointToClient(point);
            }
            public string EmptyText {
                get { return TreeList.EmptyText; }
                set { TreeList.EmptyText = value; }
            }
            /// <summary>
            /// Forwards to the tree without calling base. The tree accepts drops, so drag-and-drop
            /// handling belongs on TreeList.
            /// </summary>
            public override bool AllowDrop {
                get { return TreeList.AllowDrop; }
                set { TreeList.AllowDrop = value; }
            }
            /// <summary>
            /// The tree's own border is set to NoBorder in InitializeComponent, because the border
            /// is painted by the Paint handlers instead.
            /// </summary>
            [XtraSerializableProperty, DefaultValue(BorderStyles.Default), Category("Appearance")]
            public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle {
                get { return TreeList.BorderStyle; }
                set { TreeList.BorderStyle = value; }
            }
            [XtraSerializablePropertyId(1), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public TreeListAppearanceCollection Appearance {
                get { return TreeList.Appearance; }
            }
            [Category("Appearance"), DefaultValue(-1), XtraSerializableProperty, Localizable(true)]
            public int ColumnPanelRowHeight {
                get { return TreeList.ColumnPanelRowHeight; }
                set { TreeList.ColumnPanelRowHeight = value; }
            }
            [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(true, true, true)]
            public TreeListColumnCollection Columns {
                get { return TreeList.Columns; }
            }
            [Category("Behavior"), DefaultValue(TreeListDragNodesMode.Standard)]
            public TreeListDragNodesMode DragNodesMode {
                get { return TreeList.DragNodesMode; }
                set { TreeList.DragNodesMode = value; }
            }
            /// <summary>
            /// The Empty* members only forward to ExTreeList; their effect is defined there.
            /// </summary>
            public Action EmptyAction {
                get { return TreeList.EmptyAction; }
                set { TreeList.EmptyAction = value; }
            }
            public Font EmptyActionFont {
                get { return TreeList.EmptyActionFont; }
                set { TreeList.EmptyActionFont = value; }
            }
            public string EmptyActionText {
                get { return TreeList.EmptyActionText; }
                set { TreeList.EmptyActionText = value; }
            }
            public Color EmptyColor {
                get { return TreeList.EmptyColor; }
                set { TreeList.EmptyColor = value; }
            }
            public Color EmptyTextColor {
                get { return TreeList.EmptyTextColor; }
                set { TreeList.EmptyTextColor = value; }
            }
            public Font EmptyTextFont {
                get { return TreeList.EmptyTextFont; }
                set { TreeList.EmptyTextFont = value; }
            }
            [Category("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public OptionsLayoutTreeList OptionsLayout {
                get { return TreeList.OptionsLayout; }
            }
            [Category("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
            public TreeListOptionsMenu OptionsMenu {
                get { return TreeList.OptionsMenu; }
            }
            [Category("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
            public TreeListOptionsSelection OptionsSelection {
                get { return TreeList.OptionsSelection; }
            }
            [Category("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
            public TreeListOptionsView OptionsView {
                get { return TreeList.OptionsView; }
            }
            [Category("Options"), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            public TreeListOptionsBehavior OptionsBehavior {
                get { return this.TreeList.OptionsBehavior; }
            }
            [Category("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
            public TreeListOptionsCustomization OptionsCustomization {
                get { return TreeList.OptionsCustomization; }
            }
            /// <summary>
            /// ParentFieldName and KeyFieldName only matter when the tree is data-bound; both go
            /// straight to the tree.
            /// </summary>
            [Category("Data"), DefaultValue("ParentID"), XtraSerializableProperty, TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList.v14.2.Design")]
            public string ParentFieldName {
                get { return TreeList.ParentFieldName; }
                set { TreeList.ParentFieldName = value; }
            }
            [Category("Appearance"), Localizable(true), XtraSerializableProperty, DefaultValue(ShowButtonModeEnum.Default)]
            public ShowButtonModeEnum ShowButtonMode {
                get { return TreeList.ShowButtonMode; }
                set { TreeList.ShowButtonMode = value; }
            }
            [Category("Appearance"), DefaultValue(LineStyle.Solid), XtraSerializableProperty]
            public LineStyle TreeLineStyle {
                get { return TreeList.TreeLineStyle; }
                set { TreeList.TreeLineStyle = value; }
            }
            /// <summary>
            /// Declared without override, so this hides the base Font. Code holding this control as
            /// a Control sets the user control's font, not the tree's.
            /// </summary>
            public Font Font {
                get { return TreeList.Font; }
                set { TreeList.Font = value; }
            }
            [Category("Data"), DefaultValue("ID"), XtraSerializableProperty, TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList.v14.2.Design")]
            public string KeyFieldName {
                get { return TreeList.KeyFieldName; }
                set { TreeList.KeyFieldName = value; }
            }
        #endregion

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DevExpress.Utils.Design.InheritableCollection, Browsable(false)]
            public RepositoryItemCollection RepositoryItems {
                get { return TreeList.RepositoryItems; }
            }
            [Category("Appearance"), TypeConverter(typeof(DevExpress.Utils.Design.ImageCollectionImagesConverter))]
            [DefaultValue(null)]
            public object SelectImageList {
                get { return TreeList.SelectImageList; }
                set { TreeList.SelectImageList = value; }
            }
            [DefaultValue(null), Category("Appearance"), TypeConverter(typeof(DevExpress.Utils.Design.ImageCollectionImagesConverter))]
            public object StateImageList {
                get { return TreeList.StateImageList; }
                set { TreeList.StateImageList = value; }
            }

            public void UpdateStyle() {
                TreeList.UpdateStyle();
            }

            /// <summary>
            /// On a resize, the bar may appear or disappear, and the widths of the bar and the tree
            /// are recomputed.
            /// </summary>
            private void ExTreeListControlResize(object sender, EventArgs e) {
                RefreshScroll();
            }

        [Editor("DevExpress.XtraTreeList.Design.NodesEditor, DevExpress.XtraTreeList.v14.2.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Data")]
        public TreeListNodes Nodes {
            get { return TreeList.Nodes; }
        }

        /// <summary>
        /// Runs on the tree's Paint but measures with this control's ClientSize. With the bar
        /// showing, it draws only the left, top and bottom lines, because the bar covers the right
        /// side. For a client height of 355, the bottom line is at y = 354.
        /// </summary>
        private void ExTreeListPaint(object sender, PaintEventArgs e) {
            if (vScrollBar.Visible) {
                // рисуем границы грида, минус полоска скроллбара
                e.Graphics.DrawLine(Style.DefaultBorderPen, new Point(0, 0), new Point(0, ClientSize.Height - 1)); // левая
                e.Graphics.DrawLine(Style.DefaultBorderPen, new Point(0, 0), new Point(ClientSize.Width - 1, 0)); // верх
                e.Graphics.DrawLine(Style.DefaultBorderPen, new Point(0, ClientSize.Height - 1), new Point(ClientSize.Width - 1, ClientSize.Height - 1)); //низ
            } else {
                // просто рисуем границу
                var clientRect = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                e.Graphics.DrawRectangle(Style.DefaultBorderPen, clientRect);
            }
            // Refreshing on every paint lets the bar follow node expansion and collapse, which no
            // other handler here reacts to.
            RefreshScroll();
        }

        private void TreeListTopVisibleNodeIndexChanged(object sender, EventArgs e) {
            // Moves the bar when the tree scrolls itself, for example by keyboard or mouse wheel.
            vScrollBar.Value = exTreeList.TopVisibleNodeIndex;
        }

        void VScrollBarScroll(object sender, ScrollEventArgs e) {
            // Moves the tree so that the node at the bar's new position becomes the top visible
            // row.
            exTreeList.TopVisibleNodeIndex = e.NewValue;
        }

        private void RefreshScroll(){
            // VisibleNodesCount counts the rows the tree could show, while VisibleRowCount counts
            // the rows that fit on screen. The bar is needed only when the first is larger.
            int visibleNodesCount = exTreeList.VisibleNodesCount;
            int visibleRowCount = exTreeList.ViewInfo.VisibleRowCount;

            if (visibleNodesCount > visibleRowCount) {
                vScrollBar.Show();
                // Dock is cleared so that the manual Left, Top and Height take effect. It is never
                // set back to Right, even after the bar is hidden.
                vScrollBar.Dock = DockStyle.None;
                // The bar is inset by one pixel on the right, top and bottom so the border stays
                // visible. With Width 729 and Height 355: Left = 711, Height = 353, and the tree's
                // width becomes 711.
                vScrollBar.Left = Width - vScrollBar.Width - 1;
                vScrollBar.Top = 1;
                vScrollBar.Height = Height - 2;
                exTreeList.Width = Width - vScrollBar.Width - 1;

                // The range is set only once rows have a measured height. Until then, the bar
                // keeps its previous range.
                if (exTreeList.ViewInfo.RowHeight != 0) {
                    // With 50 nodes and 20 fitting rows: Maximum = 49, and a page step
                    // (LargeChange) is 20 rows.
                    vScrollBar.Maximum = visibleNodesCount - 1;
                    vScrollBar.LargeChange = visibleRowCount;
                    vScrollBar.SmallChange = 1;

                }
            } else {
                vScrollBar.Hide();
                // Without the bar, the tree takes the full width of the control.
                exTreeList.Width = Width;
            }
        }

        /// <summary>
        /// The point must be in tree coordinates, as returned by PointToClient.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point point) {
            return exTreeList.CalcHitInfo(point);
        }

        #region ISupportInitialize Members

        /// <summary>
        /// BeginInit and EndInit do nothing; the tree's own initialization bracket is called inside
        /// InitializeComponent.
        /// </summary>
        public void BeginInit() {
        }

        public void EndInit() {
        }

        #endregion

        #region IMelnotroCustomControl Members

        /// <summary>
        /// Removing a handler that is not attached has no effect, so repeated calls are harmless.
        /// While custom drawing is off, RefreshScroll runs only on resize, not on paints.
        /// </summary>
        public void DisableCustomDraw() {
            exTreeList.Paint -= ExTreeListPaint;
            Paint -= ExTreeListControlPaint;
        }

        /// <summary>
        /// Pairs with DisableCustomDraw; it is already called once by the constructor.
        /// </summary>
        public void EnableCustomDraw() {
            exTreeList.Paint += ExTreeListPaint;
            Paint += ExTreeListControlPaint;
        }

        #endregion
    }
}
