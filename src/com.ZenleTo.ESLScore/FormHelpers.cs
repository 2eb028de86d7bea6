/*
 * Moves formToMove so that its centre lands on formTarget's centre in screen coordinates, using
 * integer halves of both forms' widths and heights.
 */
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    class FormHelpers
    {
        public static void CenterFormUsingScreenCoordinates(Form formToMove, Form formTarget)
        {
            System.Drawing.Point location = formTarget.Location;
            System.Drawing.Rectangle b = formTarget.Bounds;
            location.X += b.Width / 2;
            location.Y += b.Height / 2;
            b = formToMove.Bounds;
            location.X -= b.Width / 2;
            location.Y -= b.Height / 2;
            formToMove.Location = location;
        }
    }
}
