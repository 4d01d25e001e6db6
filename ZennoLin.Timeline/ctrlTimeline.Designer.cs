namespace ZennoLin.Timeline
{
    partial class ctrlTimeline
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (TimelineTrack track in m_Tracks)
                    track.Release();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.hScroll = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // hScroll
            // 
            this.hScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScroll.Location = new System.Drawing.Point(0, 113);
            this.hScroll.Name = "hScroll";
            this.hScroll.Size = new System.Drawing.Size(620, 17);
            this.hScroll.TabIndex = 0;
            this.hScroll.ValueChanged += new System.EventHandler(this.hScroll_ValueChanged);
            // 
            // ctrlTimeline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.hScroll);
            this.DoubleBuffered = true;
            this.Name = "ctrlTimeline";
            this.Size = new System.Drawing.Size(620, 130);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.HScrollBar hScroll;
    }
}
