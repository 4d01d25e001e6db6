/*
 * A user control that paints itself as a gray-bordered panel with a top-to-bottom two-color
 * gradient, whose top color becomes SelectedColor while the control is selected or focused. The
 * color and selection setters store the value and call Invalidate, so the next paint uses it; all
 * drawing is done in TaskBase_Paint, which the designer code attaches to Paint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalnoVan.Tasks.Controls
{
    public partial class TaskBase : UserControl
    {
        public TaskBase()
        {
            InitializeComponent();
            // Double buffering renders the gradient and borders off screen first, so the repaint
            // after each Invalidate does not flicker.
            this.DoubleBuffered = true;
        }

        Color m_Color2 = Color.FromArgb(247, 245, 241);
        [System.ComponentModel.Browsable(true)]
        public Color Color1
        {
            get { return m_Color1; }
            set { m_Color1 = value; this.Invalidate(); }
        }

        Color m_Color1 = Color.Linen;

        [System.ComponentModel.Browsable(true)]
        public Color Color2
        {
            get { return m_Color2; }
            set { m_Color2 = value; this.Invalidate(); }
        }

        Color m_SelectedColor = Color.FromArgb(200, 180, 255);

        [System.ComponentModel.Browsable(true)]
        public Color SelectedColor
        {
            get { return m_SelectedColor; }
            set { m_SelectedColor = value; this.Invalidate(); }
        }

        bool m_Selected;

        [System.ComponentModel.Browsable(false)]
        public virtual bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; this.Invalidate(); }
        }

        int m_Padding;

        [System.ComponentModel.Browsable(true)]
        public int Padding
        {
            get { return m_Padding; }
            set { m_Padding = value; this.Update(); }
        }

        private void TaskBase_Paint(object sender, PaintEventArgs e)
        {
            short h = (short)this.Height;
            short w = (short)this.Width;

            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, w - 1, h - 1); //border
            Rectangle rect = new Rectangle(0, 0, Width, Height);

            Graphics graph = e.Graphics;

            Color c1;
            Color c2 = Color2;

            //Draw color standart
            if(Selected)
                c1 = SelectedColor;
            else
                c1 = Color1;

            // Focus outranks the Selected flag: a focused control gets SelectedColor even when
            // Selected is false.
            if (Focused)
                c1 = SelectedColor;

            // At 90 degrees the gradient runs downward, from c1 at the top edge to Color2 at the
            // bottom.
            Brush backBrush = new LinearGradientBrush(rect, c1, c2, 90);

            // Rectangle is a struct, so newRect is a copy and rect keeps the full size for the
            // brush and the 3D border. With Width 100 the fill covers columns 1 to 99, so only the
            // top and left gray lines stay visible.
            Rectangle newRect = rect;
            newRect.X += 1;
            newRect.Y += 1;
            newRect.Width = newRect.Width - 1;
            newRect.Height = newRect.Height - 1;

            graph.FillRectangle(backBrush, newRect);

            // The raised bottom border goes over the fill, which reaches the last row.
            System.Windows.Forms.ControlPaint.DrawBorder3D(graph, rect, Border3DStyle.Raised, Border3DSide.Bottom);

            backBrush.Dispose();
        }
    }
}
