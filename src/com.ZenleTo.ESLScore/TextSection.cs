/*
 * Draws one piece of text inside a rectangle placed at a given origin, with an optional gray fill
 * and a thin or wide border. It returns the rectangle's height so that callers can stack sections.
 * The text is centred vertically by measuring it, and its horizontal place follows the alignment.
 * Callers pass empty text when they want only a shaded or boxed frame.
 */
using System.Drawing;

namespace com.ZenleTo.ESLScore
{
    class TextSection : GraphicsSection
    {
        public enum Alignment { Left, Right, Center };
        public enum Outline { None, Box, WideBox };
        public enum Shading { None, Light, Dark };
        Font font;
        string text;
        Alignment alignment;
        RectangleF bounds;
        Shading shading;
        Outline outline;

        public TextSection(Font font, string text, Alignment alignment, RectangleF bounds, Shading shading, Outline outline)
        {
            this.font = font;
            this.text = text;
            this.alignment = alignment;
            this.bounds = bounds;
            this.shading = shading;
            this.outline = outline;
        }

        /// <summary>
        /// Draws the shading, then the text, then the outline.
        /// </summary>
        public override float drawSection(Graphics graphics, float originX, float originY)
        {
            using StringFormat strFormat = new StringFormat();
            SizeF size = new SizeF(graphics.MeasureString(text, font, new PointF(0, 0), strFormat));
            // For example, bounds 33 high and text 27 high give a 3-unit margin above the text.
            // Text taller than the bounds gives a negative margin, which moves the text above the
            // origin.
            float verticalMarginSpacing = (bounds.Height - size.Height) / 2;

            // The fill is drawn first, so the text and the outline stay on top of it. It is inset
            // by 3 on each side of the bounds.
            switch (shading)
            {
                // Each brush is disposed right after the fill. Light uses gray 212, and Dark uses
                // the darker gray 160.
                case Shading.Light:
                    using (Brush brush = new SolidBrush(Color.FromArgb(212, 212, 212)))
                        graphics.FillRectangle(brush, new RectangleF(originX + bounds.Left + 3, originY + bounds.Top + 3, bounds.Width - 6, bounds.Height - 6));
                    break;
                case Shading.Dark:
                    using (Brush brush = new SolidBrush(Color.FromArgb(160, 160, 160)))
                        graphics.FillRectangle(brush, new RectangleF(originX + bounds.Left + 3, originY + bounds.Top + 3, bounds.Width - 6, bounds.Height - 6));
                    break;
            }

            switch (alignment)
            {
                case Alignment.Left:
                    graphics.DrawString(text, font, Brushes.Black, originX + bounds.Left, originY + verticalMarginSpacing, strFormat);
                    break;
                case Alignment.Right:
                    // The measured width is subtracted so that the text ends at the right edge of
                    // the bounds.
                    graphics.DrawString(text, font, Brushes.Black, originX + bounds.Right - size.Width, originY + verticalMarginSpacing, strFormat);
                    break;
                case Alignment.Center:
                    // For example, bounds 100 wide and text 40 wide give x = origin + 0 + 50 - 20,
                    // which is origin + 30.
                    graphics.DrawString(text, font, Brushes.Black, originX + bounds.Left + bounds.Width / 2 - size.Width / 2, originY + verticalMarginSpacing, strFormat);
                    break;
            }

            switch (outline)
            {
                case Outline.Box:
                    graphics.DrawRectangle(ReportParms.blackPen, originX + bounds.Left, originY + bounds.Top, bounds.Width, bounds.Height);
                    break;
                case Outline.WideBox:
                    // GDI+ centres the 6-wide pen on the edges, so 3 units of it fall inside the
                    // bounds, the same amount the fill is inset.
                    graphics.DrawRectangle(ReportParms.wideBlackPen, originX + bounds.Left, originY + bounds.Top, bounds.Width, bounds.Height);
                    break;
            }

            // The bounds height is returned, not the measured text height, so stacking depends
            // only on the rectangles the callers pass.
            return bounds.Height;
        }
    }
}
