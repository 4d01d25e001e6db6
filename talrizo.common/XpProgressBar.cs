/*
 * Paints the whole control in OnPaint, in this order: the background, a bar of separate gradient
 * blocks, a one-pixel border, and then centred text with an optional gray shadow. Each property
 * setter only stores its value and calls Invalidate, so the change appears at the next paint. No
 * setter checks its value; Position is clamped to the limits only while painting, and a
 * zero-or-negative range draws no bar.
 */
namespace talrizo.common
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary>
	/// A progress bar drawn in steps of SteepWidth pixels, SteepDistance apart, shaded from
	/// ColorBarBorder at the edges to ColorBarCenter in the middle, with Text written over it.
	/// </summary>
	public class XpProgressBar : System.Windows.Forms.Control
	{
		private int _position = 0;
		private int _positionMin = 0;
		private int _positionMax = 100;
		private Color _colorBackGround = Color.White;
		private Color _colorBarBorder = Color.FromArgb(170, 240, 170);
		private Color _colorBarCenter = Color.DarkSeaGreen;
		private Color _colorText = Color.Black;
		private byte _steepDistance = 2;
		private byte _steepWidth = 6;
		private bool _textShadow = true;

		public XpProgressBar()
		{
			// UserPaint with AllPaintingInWmPaint makes OnPaint draw everything, background
			// included, and DoubleBuffer draws it off-screen to avoid flicker. ResizeRedraw is
			// needed because the bar length is computed from Width.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.Size = new Size(150, 17);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics G = e.Graphics;
			using (SolidBrush back = new SolidBrush(_colorBackGround))
				G.FillRectangle(back, ClientRectangle);

			// Example: Width 102, limits 0 to 100, Position 50 gives a bar 50 pixels wide.
			int inner = Width - 2;
			int bar = 0;
			if (_positionMax > _positionMin)
				bar = (int)((long)(Math.Max(_positionMin, Math.Min(_positionMax, _position)) - _positionMin) * inner / (_positionMax - _positionMin));

			if (bar > 0 && Height > 2)
			{
				Rectangle barRect = new Rectangle(1, 1, inner, Height - 2);
				// The brush spans the full inner rectangle and not just the filled part, so the
				// vertical shading is the same for any bar length. The ColorBlend below replaces
				// the brush's two end colours with border, centre, border.
				using (LinearGradientBrush brush = new LinearGradientBrush(barRect, _colorBarBorder, _colorBarBorder, LinearGradientMode.Vertical))
				{
					ColorBlend blend = new ColorBlend();
					blend.Colors = new Color[] { _colorBarBorder, _colorBarCenter, _colorBarBorder };
					blend.Positions = new float[] { 0f, 0.5f, 1f };
					brush.InterpolationColors = blend;

					// Math.Max keeps the loop moving when SteepWidth is 0. Example: width 6,
					// distance 2 and a bar of 20 give blocks at x = 0, 8 and 16, the last clipped
					// to 4 pixels by Math.Min.
					int step = Math.Max(1, (int)_steepWidth);
					for (int x = 0; x < bar; x += step + _steepDistance)
						G.FillRectangle(brush, 1 + x, 1, Math.Min(step, bar - x), Height - 2);
				}
			}

			using (Pen border = new Pen(SystemColors.ControlDark))
				G.DrawRectangle(border, 0, 0, Width - 1, Height - 1);

			if (!String.IsNullOrEmpty(Text))
			{
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				RectangleF textRect = new RectangleF(0, 0, Width, Height);
				if (_textShadow)
				{
					// The shadow is drawn in gray one pixel down and right, and the text is then
					// drawn over it at the original place.
					textRect.Offset(1, 1);
					G.DrawString(Text, Font, Brushes.Gray, textRect, format);
					textRect.Offset(-1, -1);
				}
				using (SolidBrush textBrush = new SolidBrush(_colorText))
					G.DrawString(Text, Font, textBrush, textRect, format);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Text is drawn only in OnPaint, so a text change must queue a repaint.
			Invalidate();
			base.OnTextChanged(e);
		}

		public int Position
		{
			get {return _position;}
			// The value is stored unchecked; OnPaint clamps it to the limits.
			set {_position = value; Invalidate();}
		}
		public int PositionMin
		{
			get {return _positionMin;}
			set {_positionMin = value; Invalidate();}
		}
		public int PositionMax
		{
			get {return _positionMax;}
			set {_positionMax = value; Invalidate();}
		}
		public Color ColorBackGround
		{
			get {return _colorBackGround;}
			set {_colorBackGround = value; Invalidate();}
		}
		public Color ColorBarBorder
		{
			get {return _colorBarBorder;}
			set {_colorBarBorder = value; Invalidate();}
		}
		public Color ColorBarCenter
		{
			get {return _colorBarCenter;}
			set {_colorBarCenter = value; Invalidate();}
		}
		public Color ColorText
		{
			get {return _colorText;}
			set {_colorText = value; Invalidate();}
		}
		public byte SteepDistance
		{
			get {return _steepDistance;}
			// A distance of 0 draws the blocks edge to edge as one solid bar.
			set {_steepDistance = value; Invalidate();}
		}
		public byte SteepWidth
		{
			get {return _steepWidth;}
			set {_steepWidth = value; Invalidate();}
		}
		public bool TextShadow
		{
			get {return _textShadow;}
			set {_textShadow = value; Invalidate();}
		}
	}
}
