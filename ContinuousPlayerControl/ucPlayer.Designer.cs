namespace ContinuousPlayerControl
{
    partial class ucPlayer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (m_Player != null))
            {
                m_Player.Stop();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnlVideo = new System.Windows.Forms.Panel();
            this.pnlControls = new System.Windows.Forms.Panel();
            this.sldPosition = new talrizo.common.ImageSlider();
            this.btnStop = new talrizo.common.ImageButton();
            this.btnPause = new talrizo.common.ImageButton();
            this.btnPlay = new talrizo.common.ImageButton();
            this.pnlControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlVideo
            // 
            this.pnlVideo.BackColor = System.Drawing.Color.Black;
            this.pnlVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlVideo.Location = new System.Drawing.Point(0, 0);
            this.pnlVideo.Name = "pnlVideo";
            this.pnlVideo.Size = new System.Drawing.Size(320, 240);
            this.pnlVideo.TabIndex = 0;
            this.pnlVideo.Resize += new System.EventHandler(this.pnlVideo_Resize);
            // 
            // pnlControls
            // 
            this.pnlControls.BackColor = System.Drawing.Color.FromArgb(48, 48, 48);
            this.pnlControls.Controls.Add(this.sldPosition);
            this.pnlControls.Controls.Add(this.btnStop);
            this.pnlControls.Controls.Add(this.btnPause);
            this.pnlControls.Controls.Add(this.btnPlay);
            this.pnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlControls.Location = new System.Drawing.Point(0, 240);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(320, 32);
            this.pnlControls.TabIndex = 1;
            // 
            // sldPosition
            // 
            this.sldPosition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sldPosition.Location = new System.Drawing.Point(96, 0);
            this.sldPosition.Name = "sldPosition";
            this.sldPosition.Size = new System.Drawing.Size(224, 32);
            this.sldPosition.TabIndex = 3;
            this.sldPosition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sldPosition_MouseUp);
            this.sldPosition.OnValueChanged += new talrizo.common.ImageSlider.ValueChanged(this.sldPosition_OnValueChanged);
            // 
            // btnStop
            // 
            this.btnStop.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnStop.Location = new System.Drawing.Point(64, 0);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(32, 32);
            this.btnStop.TabIndex = 2;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPause.Location = new System.Drawing.Point(32, 0);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(32, 32);
            this.btnPause.TabIndex = 1;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPlay.Location = new System.Drawing.Point(0, 0);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(32, 32);
            this.btnPlay.TabIndex = 0;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // ucPlayer
            // 
            this.Controls.Add(this.pnlVideo);
            this.Controls.Add(this.pnlControls);
            this.Name = "ucPlayer";
            this.Size = new System.Drawing.Size(320, 272);
            this.pnlControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlVideo;
        private System.Windows.Forms.Panel pnlControls;
        private talrizo.common.ImageSlider sldPosition;
        private talrizo.common.ImageButton btnStop;
        private talrizo.common.ImageButton btnPause;
        private talrizo.common.ImageButton btnPlay;
    }
}
