/*
 * Shows an image button: a PictureBox fills the control and shows one of eight images, chosen by
 * mouse state, by Enabled, and by whether the alternate set is in use. The property setters store
 * the images. Only BasicBitmap, AltBasicBitmap and UseAlternatePicture change the shown image at
 * once. The mouse and EnabledChanged handlers swap the image on later events, and clicks on the
 * picture are passed on as the control's own Click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace talrizo.common
{
	public class ImageButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Docked to fill the control, so it receives every mouse event on the button's surface;
		/// the handlers below only ever change its Image.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImageButton()
		{
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);		
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // ImageButton
            // 
            this.Controls.Add(this.pictureBox1);
            this.Name = "ImageButton";
            this.Size = new System.Drawing.Size(80, 32);
            this.EnabledChanged += new System.EventHandler(this.ImageButton_EnabledChanged);
            this.ResumeLayout(false);

        }
		#endregion
		private System.Drawing.Image _BasicBitmap;
		private System.Drawing.Image _HoverBitmap;
		private System.Drawing.Image _ClickBitmap;
		private System.Drawing.Image _DisabledBitmap;
		private System.Drawing.Image _AltBasicBitmap;
		private System.Drawing.Image _AltHoverBitmap;
		private System.Drawing.Image _AltClickBitmap;
		private System.Drawing.Image _AltDisabledBitmap;
		private bool _UseAlternate;
		/// <summary>
		/// Also shows the image and resizes the control to it, for example to 120x40 for a 120x40
		/// image; the docked picture box follows.
		/// </summary>
		public Image BasicBitmap
		{
			get {return _BasicBitmap;}
			set
			{
				_BasicBitmap = value;
                pictureBox1.Image = _BasicBitmap;				
				this.Height = _BasicBitmap.Height;
				this.Width = _BasicBitmap.Width;
			}
		}
		public Image HoverBitmap
		{
			get {return _HoverBitmap;}
			set
			{
				_HoverBitmap = value;
			}
		}
		public Image ClickBitmap
		{
			get {return _ClickBitmap;}
			set
			{
				_ClickBitmap = value;
			}
		}
		public Image DisabledBitmap
		{
			get {return _DisabledBitmap;}
			set
			{
				_DisabledBitmap = value;
			}
		}
		/// <summary>
		/// Shows this image at once even if UseAlternatePicture is false, and unlike BasicBitmap
		/// does not resize the control.
		/// </summary>
		public Image AltBasicBitmap
		{
			get {return _AltBasicBitmap;}
			set
			{
				_AltBasicBitmap = value;
				pictureBox1.Image = _AltBasicBitmap;
			}
		}
		public Image AltHoverBitmap
		{
			get {return _AltHoverBitmap;}
			set
			{
				_AltHoverBitmap = value;
			}
		}
		public Image AltClickBitmap
		{
			get {return _AltClickBitmap;}
			set
			{
				_AltClickBitmap = value;
			}
		}
		public Image AltDisabledBitmap
		{
			get {return _AltDisabledBitmap;}
			set
			{
				_AltDisabledBitmap = value;
			}
		}
		/// <summary>
		/// Shows the basic image of the chosen set; that set's hover, click and disabled images
		/// appear only on the next mouse or EnabledChanged event.
		/// </summary>
		public bool UseAlternatePicture
		{
			get {return _UseAlternate;}
			set
			{
				_UseAlternate = value;
				pictureBox1.Image = _UseAlternate ? _AltBasicBitmap : _BasicBitmap;
			}
		}

		/// <summary>
		/// Each mouse handler returns early while disabled, so the disabled image set in
		/// ImageButton_EnabledChanged stays shown.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!Enabled)
				return;
			pictureBox1.Image = _UseAlternate ? _AltClickBitmap : _ClickBitmap;
		}
		private void pictureBox1_MouseEnter(object sender, System.EventArgs e)
		{
			if (!Enabled)
				return;
			pictureBox1.Image = _UseAlternate ? _AltHoverBitmap : _HoverBitmap;
		}
		private void pictureBox1_MouseLeave(object sender, System.EventArgs e)
		{
			if (!Enabled)
				return;
			pictureBox1.Image = _UseAlternate ? _AltBasicBitmap : _BasicBitmap;

		}
		/// <summary>
		/// Release goes back to the hover image, matching MouseEnter, rather than to the basic
		/// image.
		/// </summary>
		private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!Enabled)
				return;
			pictureBox1.Image = _UseAlternate ? _AltHoverBitmap : _HoverBitmap;
		}
		/// <summary>
		/// Picks the basic or the disabled image of the current set, so re-enabling always restores
		/// the basic image.
		/// </summary>
		private void ImageButton_EnabledChanged(object sender, System.EventArgs e)
		{
			if (Enabled)
				pictureBox1.Image = _UseAlternate ? _AltBasicBitmap : _BasicBitmap;
			else
                pictureBox1.Image = _UseAlternate ? _AltDisabledBitmap : _DisabledBitmap;
		}

		/// <summary>
		/// The picture box covers the whole control, so its click is forwarded through OnClick to
		/// raise Click for subscribers of ImageButton.
		/// </summary>
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			base.OnClick (e);
		}
	}
}
