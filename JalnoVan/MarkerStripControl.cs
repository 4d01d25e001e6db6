using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using System.Drawing;

namespace JalnoVan
{
    /// <summary>
    /// A row of six buttons. Each click raises OnMoveMarker with the signed step held in that
    /// button's Tag; negative steps move back.
    /// </summary>
    public class MarkerStripControl : XtraUserControl
    {
        private IContainer components;

        public delegate void MoveMarker(TimeSpan HowMuch);

        private MarkerStripControl.MoveMarker moveMarker;

        /// <summary>
        /// Add and remove lock on the instance, so handlers can be attached or removed from other
        /// threads.
        /// </summary>
        public event MarkerStripControl.MoveMarker OnMoveMarker
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.moveMarker += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.moveMarker -= value;
            }
        }

        private ImageCollection icons;

        private SimpleButton cmd1;
        private SimpleButton cmd2;
        private SimpleButton cmd3;
        private SimpleButton cmd4;
        private SimpleButton cmd5;
        private SimpleButton cmd6;
        private ToolTipController toolTipController;


        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerStripControl));
            this.icons = new DevExpress.Utils.ImageCollection(this.components);
            this.cmd1 = new DevExpress.XtraEditors.SimpleButton();
            this.cmd2 = new DevExpress.XtraEditors.SimpleButton();
            this.cmd3 = new DevExpress.XtraEditors.SimpleButton();
            this.cmd4 = new DevExpress.XtraEditors.SimpleButton();
            this.cmd5 = new DevExpress.XtraEditors.SimpleButton();
            this.cmd6 = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.icons)).BeginInit();
            this.SuspendLayout();
            // 
            // icons
            // 
            this.icons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icons.ImageStream")));
            this.icons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // cmd1
            // 
            this.cmd1.AllowFocus = false;
            this.cmd1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmd1.ImageIndex = 0;
            this.cmd1.ImageList = this.icons;
            this.cmd1.Location = new System.Drawing.Point(0, 0);
            this.cmd1.Name = "cmd1";
            this.cmd1.Size = new System.Drawing.Size(18, 16);
            this.cmd1.TabIndex = 0;
            this.cmd1.ToolTip = "back 5 minutes";
            this.cmd1.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmd2
            // 
            this.cmd2.AllowFocus = false;
            this.cmd2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmd2.ImageIndex = 1;
            this.cmd2.ImageList = this.icons;
            this.cmd2.Location = new System.Drawing.Point(18, 0);
            this.cmd2.Name = "cmd2";
            this.cmd2.Size = new System.Drawing.Size(16, 16);
            this.cmd2.TabIndex = 1;
            this.cmd2.ToolTip = "back 1 minute";
            this.cmd2.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmd3
            // 
            this.cmd3.AllowFocus = false;
            this.cmd3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmd3.ImageIndex = 2;
            this.cmd3.ImageList = this.icons;
            this.cmd3.Location = new System.Drawing.Point(34, 0);
            this.cmd3.Name = "cmd3";
            this.cmd3.Size = new System.Drawing.Size(16, 16);
            this.cmd3.TabIndex = 2;
            this.cmd3.ToolTip = "back 10 seconds";
            this.cmd3.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmd4
            // 
            this.cmd4.AllowFocus = false;
            this.cmd4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmd4.ImageIndex = 3;
            this.cmd4.ImageList = this.icons;
            this.cmd4.Location = new System.Drawing.Point(50, 0);
            this.cmd4.Name = "cmd4";
            this.cmd4.Size = new System.Drawing.Size(16, 16);
            this.cmd4.TabIndex = 3;
            this.cmd4.ToolTip = "forward 10 seconds";
            this.cmd4.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmd5
            // 
            this.cmd5.AllowFocus = false;
            this.cmd5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmd5.ImageIndex = 4;
            this.cmd5.ImageList = this.icons;
            this.cmd5.Location = new System.Drawing.Point(66, 0);
            this.cmd5.Name = "cmd5";
            this.cmd5.Size = new System.Drawing.Size(16, 16);
            this.cmd5.TabIndex = 4;
            this.cmd5.ToolTip = "forward 1 minute";
            this.cmd5.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmd6
            // 
            this.cmd6.AllowFocus = false;
            this.cmd6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmd6.ImageAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cmd6.ImageIndex = 5;
            this.cmd6.ImageList = this.icons;
            this.cmd6.Location = new System.Drawing.Point(82, 0);
            this.cmd6.Name = "cmd6";
            this.cmd6.Size = new System.Drawing.Size(18, 16);
            this.cmd6.TabIndex = 5;
            this.cmd6.ToolTip = "forward 5 minutes";
            this.cmd6.Click += new System.EventHandler(this.cmd_Click);
            // 
            // MarkerStripControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmd6);
            this.Controls.Add(this.cmd5);
            this.Controls.Add(this.cmd4);
            this.Controls.Add(this.cmd3);
            this.Controls.Add(this.cmd2);
            this.Controls.Add(this.cmd1);
            this.Name = "MarkerStripControl";
            this.Size = new System.Drawing.Size(100, 16);
            this.toolTipController.SetSuperTip(this, null);
            this.Load += new System.EventHandler(this.MarkerStripControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.icons)).EndInit();
            this.ResumeLayout(false);

        }


        public MarkerStripControl()
        {
            this.InitializeComponent();
        }

        private void MarkerStripControl_Load(object sender, System.EventArgs e)
        {
            // Buttons take the control's back colour so their face and border blend in. This is
            // copied once at Load, so later BackColor changes do not reach them.
            foreach (Control control in this.Controls)
            {
                if (control is SimpleButton)
                {
                    ((SimpleButton)control).Appearance.BackColor = this.BackColor;
                    ((SimpleButton)control).Appearance.BorderColor = this.BackColor;
                }
            }

            // cmd_Click casts Tag to TimeSpan, so every button wired to it needs a TimeSpan here.
            // For example, cmd3 gives -10 s and cmd6 gives +5 min.
            cmd1.Tag = new TimeSpan(0, -5, 0);
            cmd2.Tag = new TimeSpan(0, -1, 0);
            cmd3.Tag = new TimeSpan(0, 0, -10);
            cmd4.Tag = new TimeSpan(0, 0, 10);
            cmd5.Tag = new TimeSpan(0, 1, 0);
            cmd6.Tag = new TimeSpan(0, 5, 0);
        }

        private void cmd_Click(System.Object sender, System.EventArgs e)
        {
            // With no handler attached, a click does nothing.
            MarkerStripControl.MoveMarker handler = moveMarker;
            if (handler != null)
            {
                handler((TimeSpan)((SimpleButton)sender).Tag);
            }
        }
    }


}
