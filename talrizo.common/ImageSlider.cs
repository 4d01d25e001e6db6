/*
 * Draws a horizontal slider from four bitmaps: left and right caps, a center piece tiled between
 * them, and a tracker image placed according to Value. Setters copy each bitmap at pixel size and
 * repaint. Dragging with the mouse maps the x coordinate to a value, rounds it to the nearest
 * Step, and clamps it to the limits. Listeners are told through OnValueChanged, which is raised
 * only from dragging inside the limits. While any bitmap is missing, or the minimum equals the
 * maximum, the control paints solid magenta.
 */
namespace talrizo.common
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ImageSlider : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		private Bitmap _left;
		private Bitmap _center;
		private Bitmap _right;
		private Bitmap _track;

		private int _min = 0;
		private int _max;
		private int _step;
		private int _value = 0;
		private int _trackerYoff;

		/// <summary>
		/// Kept private and exposed through the OnValueChanged accessors; setting Value never
		/// raises it.
		/// </summary>
		private event ValueChanged OnChange = null;

		public ImageSlider()
		{
			InitializeComponent();
			
			// Painting is done entirely in OnPaint, with background erasing skipped and drawing
			// double buffered, which avoids flicker while dragging.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{ 
			// 
			// ImageSlider
			// 
			this.Name = "UserControl1";
			this.Size = new System.Drawing.Size(232, 76);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (ParametersValid())
			{
				PaintBackground(e.Graphics);
				PaintTracker(e.Graphics);
			}
			else
			{
				e.Graphics.FillRectangle(Brushes.Magenta, 0, 0, Width, Height);
			}

		}
		protected override void OnResize(EventArgs e)
		{
			// Repaints right away so the tiled center matches the new width.
			Refresh();
			base.OnResize (e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Capture stays true while a mouse button pressed on the control is held, so only
			// dragging updates the value.
			if (Capture && ParametersValid() && _step != 0)
			{
				// Runs only while the mouse is captured and the pictures and a step are set. A value
				// outside the limits is clamped and stored without raising OnChange.
				_value = CalculateValue(ToControl(e.X));
				if (_value < _min)
					_value = _min;
				else if (_value > _max)
					_value = _max;
				else if (OnChange != null)
					OnChange(_value);
				Refresh();
			}
		}
		private void PaintBackground(Graphics G)
		{
			// Paint the left and right icons
			G.DrawImage(_left, 0, 0);
			G.DrawImage(_right, Width - _right.Width, 0);
			// Paint the center
			int x = _left.Width;
			// Tiles the center piece and clips the last copy; with Width 110, caps 10 wide and
			// center 40, copies go at x=10, x=50 and x=90, the last one cut to 10 pixels.
			while (x < Width - _right.Width)
			{
				int wid = Math.Min(_center.Width, Width - _right.Width - x);
				G.DrawImage(_center, x, 0, new Rectangle(0, 0, wid, _center.Height), GraphicsUnit.Pixel);
				x += _center.Width;
			}
		}
		private void PaintTracker(Graphics G)
		{
			int pos = CalculateTrackerPosition();
			// The tracker is centered on pos, and TrackerYOffset is passed as the y coordinate.
			G.DrawImage(_track, pos - _track.Width/2, _trackerYoff);
		}

		private Bitmap OriginalSizeBitmap(Bitmap SizedBitmap)
		{
			if (SizedBitmap == null)
				return null;

			// The 24bppRgb format has no alpha channel, so transparency in the source is lost.
			Bitmap RetVal = new Bitmap(SizedBitmap.Width, SizedBitmap.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			using (Graphics G = Graphics.FromImage(RetVal))
			{
				// Setting the source to the target's DPI makes DrawImage copy pixel for pixel
				// instead of scaling; this changes the passed bitmap too.
				SizedBitmap.SetResolution(G.DpiX, G.DpiY);		
				G.DrawImage(SizedBitmap, 0, 0);
			}

			return RetVal;
		}

		private bool ParametersValid()
		{
			// Returns False if any of the bitmaps hasn't been set.
			if (_left == null || _right == null || _center == null || _track == null)
				return false;
			// Returns False if both option MaxValue and MinValue are the same.
			if (_min == _max)
				return false;
			// Otherwise return True
			return true;
		}
		private int CalculateTrackerPosition()
		{
			// Maps Value linearly onto the strip between the caps: with min 0, max 100, Width 110
			// and caps 10 wide, Value 50 gives 10 + 50*90/100 = 55.
			return _left.Width + (_value - _min)*(Width - _left.Width - _right.Width)/(_max - _min);
		}
		private int CalculateValue(int X)
		{
			// Inverse of CalculateTrackerPosition: with the numbers above, X=60 gives 0 +
			// 50*100/90 = 55.
			int RetVal = _min + (X - _left.Width) * (_max - _min)/(Width - _left.Width - _right.Width); 

			// Adds half a step before truncating division so the result rounds to the nearest
			// step: with Step 10, 55 becomes 60, then 6, then 60.
			RetVal -= _min - _step/2;
			RetVal /= _step;
			RetVal *= _step;
			RetVal += _min;

			return RetVal;
		}
		private int ToControl(int X)
		{
			// Returns X unchanged, so mouse coordinates are used directly as control coordinates.
			return X;
		}

		public Bitmap LeftBitmap
		{
			get {return _left;}
			set {_left = OriginalSizeBitmap(value); Refresh();}
		}
		public Bitmap RightBitmap
		{
			get {return _right;}
			// Also sizes the control to exactly one copy of each piece, which assumes LeftBitmap
			// and CenterBitmap are already set.
			set {_right = OriginalSizeBitmap(value); Width = _left.Width + _center.Width + _right.Width; Refresh();}
		}
		public Bitmap CenterBitmap
		{
			get {return _center;}
			// The control's height follows the center piece.
			set {_center = OriginalSizeBitmap(value); Height = _center.Height; Refresh();}
		}
		public Bitmap TrackerBitmap
		{
			get {return _track;}
			set {_track = OriginalSizeBitmap(value); Refresh();}
		}
		public int MinimumValue
		{
			get {return _min;}
			set {_min = value; Refresh();}
		}
		public int MaximumValue
		{
			get {return _max;}
			set {_max = value; Refresh();}
		}
		public int Step
		{
			get {return _step;}
			set {_step = value; Refresh();}
		}
		public int Value
		{
			get {return _value;}
			set {_value = value; Refresh();}
		}
		public int TrackerYOffset
		{
			get {return _trackerYoff;}
			set {_trackerYoff = value; Refresh();}
		}
		public event ValueChanged OnValueChanged
		{
			add {OnChange += value;}
			remove {OnChange -= value;}
		}

		public delegate void ValueChanged(int value);
	}
}
