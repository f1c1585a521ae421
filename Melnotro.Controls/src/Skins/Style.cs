namespace Melnotro.Controls.Skins {
    using System.Drawing;

    /// <summary>
    /// Drawing resources shared by the controls.
    /// </summary>
    public static class Style {
        /// <summary>
        /// The pen the controls' borders are drawn with.
        /// </summary>
        public static readonly Pen DefaultBorderPen = new Pen(Color.FromArgb(160, 160, 160));
    }
}
