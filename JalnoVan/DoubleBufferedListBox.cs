/*
 * Draws each list item into an offscreen bitmap the size of the item, then copies that bitmap onto
 * the control's surface in one step, so the item appears at once instead of being painted piece by
 * piece.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JalnoVan
{

    public sealed class DoubleBufferedListBox : ListBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {

            // A bitmap cannot be created with zero width or height, so such items are passed
            // straight to the base drawing on the real surface.
            if ((e.Bounds.Height == 0) || (e.Bounds.Width == 0))
            {
                base.OnDrawItem(new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds,
                    e.Index, e.State, e.ForeColor, e.BackColor));
                return;
            }

            // Create offscreen bitmap
            Rectangle rec = new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height);
            Bitmap bmap = new Bitmap(e.Bounds.Width, e.Bounds.Height);

            using (Graphics GR = Graphics.FromImage(bmap))
            {
                // Draw offscreen
                DrawItemEventArgs newargs = new DrawItemEventArgs(GR, e.Font, rec,
                    e.Index, e.State, e.ForeColor, e.BackColor);
                // The base call raises DrawItem, so handlers paint into the bitmap, with bounds
                // starting at 0,0 instead of the item's real position.
                base.OnDrawItem(newargs);

                // Copy to target
                e.Graphics.DrawImageUnscaled(bmap, e.Bounds.X, e.Bounds.Y);
            }
            bmap.Dispose(); bmap = null;
        }//end onDrawItem        

    }//end class

}
