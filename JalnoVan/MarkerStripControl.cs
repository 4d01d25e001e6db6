/*
 * A WinForms control that lays out six borderless, unfocusable buttons in one 100 by 16 strip and
 * turns each click into a single time step sent to subscribers. InitializeComponent builds and
 * places the buttons and wires every Click to cmd_Click. The Load handler then paints them in the
 * control's back colour and stores each step in its Tag. cmd_Click reads the clicked button's Tag
 * and passes it to the handlers held in moveMarker, which the event accessors update.
 */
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

        /// <summary>
        /// Backing delegate for OnMoveMarker: the accessors combine and remove handlers here, and
        /// cmd_Click invokes it.
        /// </summary>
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

        private SimpleButton cmdBack5Minutes;
        private SimpleButton cmdBack1Minute;
        private SimpleButton cmdBack10Seconds;
        private SimpleButton cmdForward10Seconds;
        private SimpleButton cmdForward1Minute;
        private SimpleButton cmdForward5Minutes;
        private ToolTipController toolTipController;


        /// <summary>
        /// Disposing the container frees the image collection and tooltip controller created with
        /// it; the buttons are child controls and are disposed by the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons sit left to right at x = 0, 18, 34, 50, 66, 82. The outer two are 18 wide and
        /// the inner four 16, so together they fill the 100-pixel width exactly (18 + 4 × 16 + 18).
        /// ImageIndex 0 to 5 follows the same order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerStripControl));
            this.icons = new DevExpress.Utils.ImageCollection(this.components);
            this.cmdBack5Minutes = new DevExpress.XtraEditors.SimpleButton();
            this.cmdBack1Minute = new DevExpress.XtraEditors.SimpleButton();
            this.cmdBack10Seconds = new DevExpress.XtraEditors.SimpleButton();
            this.cmdForward10Seconds = new DevExpress.XtraEditors.SimpleButton();
            this.cmdForward1Minute = new DevExpress.XtraEditors.SimpleButton();
            this.cmdForward5Minutes = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.icons)).BeginInit();
            this.SuspendLayout();
            // 
            // icons
            // 
            this.icons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icons.ImageStream")));
            this.icons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // cmdBack5Minutes
            // 
            this.cmdBack5Minutes.AllowFocus = false;
            this.cmdBack5Minutes.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmdBack5Minutes.ImageIndex = 0;
            this.cmdBack5Minutes.ImageList = this.icons;
            this.cmdBack5Minutes.Location = new System.Drawing.Point(0, 0);
            this.cmdBack5Minutes.Name = "cmdBack5Minutes";
            this.cmdBack5Minutes.Size = new System.Drawing.Size(18, 16);
            this.cmdBack5Minutes.TabIndex = 0;
            this.cmdBack5Minutes.ToolTip = "back 5 minutes";
            this.cmdBack5Minutes.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmdBack1Minute
            // 
            this.cmdBack1Minute.AllowFocus = false;
            this.cmdBack1Minute.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmdBack1Minute.ImageIndex = 1;
            this.cmdBack1Minute.ImageList = this.icons;
            this.cmdBack1Minute.Location = new System.Drawing.Point(18, 0);
            this.cmdBack1Minute.Name = "cmdBack1Minute";
            this.cmdBack1Minute.Size = new System.Drawing.Size(16, 16);
            this.cmdBack1Minute.TabIndex = 1;
            this.cmdBack1Minute.ToolTip = "back 1 minute";
            this.cmdBack1Minute.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmdBack10Seconds
            // 
            this.cmdBack10Seconds.AllowFocus = false;
            this.cmdBack10Seconds.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmdBack10Seconds.ImageIndex = 2;
            this.cmdBack10Seconds.ImageList = this.icons;
            this.cmdBack10Seconds.Location = new System.Drawing.Point(34, 0);
            this.cmdBack10Seconds.Name = "cmdBack10Seconds";
            this.cmdBack10Seconds.Size = new System.Drawing.Size(16, 16);
            this.cmdBack10Seconds.TabIndex = 2;
            this.cmdBack10Seconds.ToolTip = "back 10 seconds";
            this.cmdBack10Seconds.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmdForward10Seconds
            // 
            this.cmdForward10Seconds.AllowFocus = false;
            this.cmdForward10Seconds.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmdForward10Seconds.ImageIndex = 3;
            this.cmdForward10Seconds.ImageList = this.icons;
            this.cmdForward10Seconds.Location = new System.Drawing.Point(50, 0);
            this.cmdForward10Seconds.Name = "cmdForward10Seconds";
            this.cmdForward10Seconds.Size = new System.Drawing.Size(16, 16);
            this.cmdForward10Seconds.TabIndex = 3;
            this.cmdForward10Seconds.ToolTip = "forward 10 seconds";
            this.cmdForward10Seconds.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmdForward1Minute
            // 
            this.cmdForward1Minute.AllowFocus = false;
            this.cmdForward1Minute.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmdForward1Minute.ImageIndex = 4;
            this.cmdForward1Minute.ImageList = this.icons;
            this.cmdForward1Minute.Location = new System.Drawing.Point(66, 0);
            this.cmdForward1Minute.Name = "cmdForward1Minute";
            this.cmdForward1Minute.Size = new System.Drawing.Size(16, 16);
            this.cmdForward1Minute.TabIndex = 4;
            this.cmdForward1Minute.ToolTip = "forward 1 minute";
            this.cmdForward1Minute.Click += new System.EventHandler(this.cmd_Click);
            // 
            // cmdForward5Minutes
            // 
            this.cmdForward5Minutes.AllowFocus = false;
            this.cmdForward5Minutes.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmdForward5Minutes.ImageAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cmdForward5Minutes.ImageIndex = 5;
            this.cmdForward5Minutes.ImageList = this.icons;
            this.cmdForward5Minutes.Location = new System.Drawing.Point(82, 0);
            this.cmdForward5Minutes.Name = "cmdForward5Minutes";
            this.cmdForward5Minutes.Size = new System.Drawing.Size(18, 16);
            this.cmdForward5Minutes.TabIndex = 5;
            this.cmdForward5Minutes.ToolTip = "forward 5 minutes";
            this.cmdForward5Minutes.Click += new System.EventHandler(this.cmd_Click);
            // 
            // MarkerStripControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmdForward5Minutes);
            this.Controls.Add(this.cmdForward1Minute);
            this.Controls.Add(this.cmdForward10Seconds);
            this.Controls.Add(this.cmdBack10Seconds);
            this.Controls.Add(this.cmdBack1Minute);
            this.Controls.Add(this.cmdBack5Minutes);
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
            // For example, cmdBack10Seconds gives -10 s and cmdForward5Minutes gives +5 min.
            cmdBack5Minutes.Tag = new TimeSpan(0, -5, 0);
            cmdBack1Minute.Tag = new TimeSpan(0, -1, 0);
            cmdBack10Seconds.Tag = new TimeSpan(0, 0, -10);
            cmdForward10Seconds.Tag = new TimeSpan(0, 0, 10);
            cmdForward1Minute.Tag = new TimeSpan(0, 1, 0);
            cmdForward5Minutes.Tag = new TimeSpan(0, 5, 0);
        }

        private void cmd_Click(System.Object sender, System.EventArgs e)
        {
            // With no handler attached, a click does nothing.
            MarkerStripControl.MoveMarker handler = moveMarker;
            // The delegate was read into a local first, so a handler removed on another thread
            // after that read cannot make it null between this check and the call.
            if (handler != null)
            {
                // Every handler in the chain receives the same step, for example minus one minute
                // from cmdBack1Minute.
                handler((TimeSpan)((SimpleButton)sender).Tag);
            }
        }
    }


}
