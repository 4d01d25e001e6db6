/*
 * Wraps a profile-selection control in a fixed tool-window dialog titled Output Settings, passing
 * the profile selection in and out through that control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZennoLin.Data
{
    public class frmProfiles : DevExpress.XtraEditors.XtraForm
    {
        public frmProfiles(CompressionTypes CompressionType)
            : base()
        {
            // Must run first, as it creates ucProfiles1, which the next line sets up with the
            // compression type.
            InitializeComponent();
            ucProfiles1.InitControl(CompressionType, false);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucProfiles1 = new ZennoLin.Data.ucProfiles();
            this.SuspendLayout();
            // 
            // ucProfiles1
            // 
            this.ucProfiles1.Location = new System.Drawing.Point(-2, -1);
            this.ucProfiles1.Name = "ucProfiles1";
            this.ucProfiles1.Size = new System.Drawing.Size(360, 270);
            this.ucProfiles1.TabIndex = 0;
            // 
            // frmProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 256);
            this.Controls.Add(this.ucProfiles1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmProfiles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Output Settings";
            this.ResumeLayout(false);

        }

        #endregion

        private ucProfiles ucProfiles1;

        public void SelectProfile(VideoExportProfile Profile)
        {
            ucProfiles1.SelectProfile(Profile);
        }

        /// <summary>
        /// Read from the hosted control on each call, so it gives that control's current selection.
        /// </summary>
        public VideoExportProfile SelectedProfile
        {
            get
            {
                return ucProfiles1.SelectedProfile;
            }
        }
    }
}
