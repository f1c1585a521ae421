/*
 * Adds an empty-list view and an optional one-pixel frame to TreeList. While Nodes is empty, the
 * background shows EmptyText over an underlined link, and both are centred horizontally.
 * GetEmptyActionBounds is the one place that positions the link, so painting, the hand cursor and
 * the click test all use the same rectangle. Fonts that are not set fall back to the control's
 * Font.
 */
namespace Melnotro.Controls.Tree {
    using Melnotro.Controls.Skins;
    using DevExpress.XtraTreeList;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The TreeList that ExTreeListControl wraps. With no nodes it shows EmptyText and, under it,
    /// EmptyActionText as a link whose click runs EmptyAction; the two lines are centred in the
    /// control, so the link's middle lies EmptyTextFont.Height / 2 below the centre.
    /// </summary>
    public class ExTreeList : TreeList {
        public bool DrawSingleBorder { get; set; }
        public Action EmptyAction { get; set; }
        public Font EmptyActionFont { get; set; }
        public string EmptyActionText { get; set; }
        public Color EmptyColor { get; set; }
        public string EmptyText { get; set; }
        public Color EmptyTextColor { get; set; }
        public Font EmptyTextFont { get; set; }

        public void ClearNodes() {
            Nodes.Clear();
        }

        public void ClearFocusedColumn() {
            FocusedColumn = null;
        }

        public void UpdateStyle() {
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            if (Nodes.Count > 0) {
                base.OnPaintBackground(e);
                return;
            }
            e.Graphics.Clear(EmptyColor);
            var textFont = EmptyTextFont ?? Font;
            var textWidth = TextRenderer.MeasureText(EmptyText ?? string.Empty, textFont).Width;
            var actionBounds = GetEmptyActionBounds();
            // The text's top is one text-font height above the link's top, so the text line sits
            // directly on the link line.
            TextRenderer.DrawText(e.Graphics, EmptyText, textFont, new Point((ClientSize.Width - textWidth) / 2, actionBounds.Top - textFont.Height), EmptyTextColor);
            using (var linkFont = new Font(EmptyActionFont ?? Font, FontStyle.Underline)) {
                TextRenderer.DrawText(e.Graphics, EmptyActionText, linkFont, actionBounds.Location, SystemColors.HotTrack);
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (DrawSingleBorder) {
                // Subtracting one keeps the right and bottom edges inside the client area, because
                // a one-pixel pen covers one pixel past the rectangle's width and height.
                e.Graphics.DrawRectangle(Style.DefaultBorderPen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            Cursor = IsOnEmptyAction(e.Location) ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            if (IsOnEmptyAction(e.Location) && EmptyAction != null) {
                EmptyAction();
            }
        }

        private bool IsOnEmptyAction(Point point) {
            // With any node present, or with an empty EmptyActionText, there is no link to hit, so
            // there is no hand cursor and EmptyAction never runs.
            return Nodes.Count == 0 && !string.IsNullOrEmpty(EmptyActionText) && GetEmptyActionBounds().Contains(point);
        }

        private Rectangle GetEmptyActionBounds() {
            var textHeight = (EmptyTextFont ?? Font).Height;
            var actionFont = EmptyActionFont ?? Font;
            var width = TextRenderer.MeasureText(EmptyActionText ?? string.Empty, actionFont).Width;
            // Centres the two-line block vertically and returns the second line. For example, with
            // a client height of 300, a text font 16 high and a link font 14 high, top = (300 - 16
            // - 14) / 2 + 16 = 151, and the text above it starts at 135.
            var top = (ClientSize.Height - textHeight - actionFont.Height) / 2 + textHeight;
            return new Rectangle((ClientSize.Width - width) / 2, top, width, actionFont.Height);
        }
    }
}
