namespace JalnoVan
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The channel event is static: a closed window must leave it.
                ZennoLin.Data.PlayerState.OnChannelChanged -= new ZennoLin.Data.PlayerState.ChannelChanged(PlayerState_OnChannelChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChannelSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOutputSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.thumbnailsViewer = new ZennoLin.Player.UI.ThumbnailsViewerControl();
            this.pnlCalendar = new System.Windows.Forms.Panel();
            this.lstHours = new System.Windows.Forms.ListBox();
            this.calDate = new System.Windows.Forms.MonthCalendar();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlClipList = new System.Windows.Forms.Panel();
            this.pnlTaskQueue = new System.Windows.Forms.Panel();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.pnlPlayer = new System.Windows.Forms.Panel();
            this.pnlTimeline = new System.Windows.Forms.Panel();
            this.pnlTimeRange = new System.Windows.Forms.Panel();
            this.player = new ContinuousPlayerControl.ucPlayer();
            this.timeline = new ZennoLin.Timeline.ctrlTimeline();
            this.timeRange = new JalnoVan.TimeRangeControl();
            this.clipList = new JalnoVan.ClipListControl();
            this.taskList = new JalnoVan.Tasks.Controls.ExportTaskListControl();
            this.mnuMain.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.pnlCalendar.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlCenter.SuspendLayout();
            this.pnlPlayer.SuspendLayout();
            this.pnlTimeline.SuspendLayout();
            this.pnlTimeRange.SuspendLayout();
            this.pnlClipList.SuspendLayout();
            this.pnlTaskQueue.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuChannel,
            this.mnuOutputSettings});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(1264, 24);
            this.mnuMain.TabIndex = 0;
            // 
            // mnuChannel
            // 
            this.mnuChannel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuChannels,
            this.mnuChannelSeparator});
            this.mnuChannel.Name = "mnuChannel";
            this.mnuChannel.Text = "&Channel";
            // 
            // mnuChannels
            // 
            this.mnuChannels.Name = "mnuChannels";
            this.mnuChannels.Text = "C&hannels...";
            this.mnuChannels.Click += new System.EventHandler(this.mnuChannels_Click);
            // 
            // mnuChannelSeparator
            // 
            this.mnuChannelSeparator.Name = "mnuChannelSeparator";
            // 
            // mnuOutputSettings
            // 
            this.mnuOutputSettings.Name = "mnuOutputSettings";
            this.mnuOutputSettings.Text = "&Output settings";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.thumbnailsViewer);
            this.pnlLeft.Controls.Add(this.pnlCalendar);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 24);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(310, 776);
            this.pnlLeft.TabIndex = 1;
            // 
            // thumbnailsViewer
            // 
            this.thumbnailsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbnailsViewer.Location = new System.Drawing.Point(0, 170);
            this.thumbnailsViewer.Name = "thumbnailsViewer";
            this.thumbnailsViewer.Size = new System.Drawing.Size(310, 606);
            this.thumbnailsViewer.TabIndex = 1;
            // 
            // pnlCalendar
            // 
            this.pnlCalendar.Controls.Add(this.lstHours);
            this.pnlCalendar.Controls.Add(this.calDate);
            this.pnlCalendar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCalendar.Location = new System.Drawing.Point(0, 0);
            this.pnlCalendar.Name = "pnlCalendar";
            this.pnlCalendar.Size = new System.Drawing.Size(310, 170);
            this.pnlCalendar.TabIndex = 0;
            // 
            // lstHours
            // 
            this.lstHours.Location = new System.Drawing.Point(240, 4);
            this.lstHours.Name = "lstHours";
            this.lstHours.Size = new System.Drawing.Size(64, 160);
            this.lstHours.TabIndex = 1;
            // 
            // calDate
            // 
            this.calDate.Font = new System.Drawing.Font("Tahoma", 8F);
            this.calDate.Location = new System.Drawing.Point(4, 4);
            this.calDate.Name = "calDate";
            this.calDate.TabIndex = 0;
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.pnlClipList);
            this.pnlRight.Controls.Add(this.pnlTaskQueue);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(904, 24);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(360, 776);
            this.pnlRight.TabIndex = 3;
            // 
            // pnlClipList
            // 
            this.pnlClipList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlClipList.Controls.Add(this.clipList);
            this.pnlClipList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClipList.Location = new System.Drawing.Point(0, 0);
            this.pnlClipList.Name = "pnlClipList";
            this.pnlClipList.Size = new System.Drawing.Size(360, 526);
            this.pnlClipList.TabIndex = 0;
            // 
            // pnlTaskQueue
            // 
            this.pnlTaskQueue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTaskQueue.Controls.Add(this.taskList);
            this.pnlTaskQueue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTaskQueue.Location = new System.Drawing.Point(0, 526);
            this.pnlTaskQueue.Name = "pnlTaskQueue";
            this.pnlTaskQueue.Size = new System.Drawing.Size(360, 250);
            this.pnlTaskQueue.TabIndex = 1;
            // 
            // pnlCenter
            // 
            this.pnlCenter.Controls.Add(this.pnlPlayer);
            this.pnlCenter.Controls.Add(this.pnlTimeline);
            this.pnlCenter.Controls.Add(this.pnlTimeRange);
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(310, 24);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(594, 776);
            this.pnlCenter.TabIndex = 2;
            // 
            // pnlPlayer
            // 
            this.pnlPlayer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPlayer.Controls.Add(this.player);
            this.pnlPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPlayer.Location = new System.Drawing.Point(0, 0);
            this.pnlPlayer.Name = "pnlPlayer";
            this.pnlPlayer.Size = new System.Drawing.Size(594, 539);
            this.pnlPlayer.TabIndex = 0;
            // 
            // pnlTimeline
            // 
            this.pnlTimeline.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTimeline.Controls.Add(this.timeline);
            this.pnlTimeline.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTimeline.Location = new System.Drawing.Point(0, 539);
            this.pnlTimeline.Name = "pnlTimeline";
            this.pnlTimeline.Size = new System.Drawing.Size(594, 130);
            this.pnlTimeline.TabIndex = 1;
            // 
            // pnlTimeRange
            // 
            this.pnlTimeRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTimeRange.Controls.Add(this.timeRange);
            this.pnlTimeRange.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTimeRange.Location = new System.Drawing.Point(0, 669);
            this.pnlTimeRange.Name = "pnlTimeRange";
            this.pnlTimeRange.Size = new System.Drawing.Size(594, 107);
            this.pnlTimeRange.TabIndex = 2;
            // 
            // player
            // 
            this.player.Dock = System.Windows.Forms.DockStyle.Fill;
            this.player.Location = new System.Drawing.Point(0, 0);
            this.player.Name = "player";
            this.player.Size = new System.Drawing.Size(592, 537);
            this.player.TabIndex = 0;
            // 
            // timeline
            // 
            this.timeline.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeline.Location = new System.Drawing.Point(0, 0);
            this.timeline.Name = "timeline";
            this.timeline.Size = new System.Drawing.Size(592, 128);
            this.timeline.TabIndex = 0;
            // 
            // timeRange
            // 
            this.timeRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeRange.Location = new System.Drawing.Point(0, 0);
            this.timeRange.Name = "timeRange";
            this.timeRange.Size = new System.Drawing.Size(592, 105);
            this.timeRange.TabIndex = 0;
            // 
            // clipList
            // 
            this.clipList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clipList.Location = new System.Drawing.Point(0, 0);
            this.clipList.Name = "clipList";
            this.clipList.Size = new System.Drawing.Size(358, 524);
            this.clipList.TabIndex = 0;
            // 
            // taskList
            // 
            this.taskList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskList.Location = new System.Drawing.Point(0, 0);
            this.taskList.Name = "taskList";
            this.taskList.Size = new System.Drawing.Size(358, 248);
            this.taskList.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The parts' layouts are measured for a 6 x 13 font; Mono's default family gives that at 7.5 pt.
            this.Font = new System.Drawing.Font(this.Font.FontFamily, 7.5F);
            this.ClientSize = new System.Drawing.Size(1264, 800);
            this.KeyPreview = true;
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZennoLin Player";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.pnlLeft.ResumeLayout(false);
            this.pnlCalendar.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlCenter.ResumeLayout(false);
            this.pnlPlayer.ResumeLayout(false);
            this.pnlTimeline.ResumeLayout(false);
            this.pnlTimeRange.ResumeLayout(false);
            this.pnlClipList.ResumeLayout(false);
            this.pnlTaskQueue.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuChannel;
        private System.Windows.Forms.ToolStripMenuItem mnuChannels;
        private System.Windows.Forms.ToolStripSeparator mnuChannelSeparator;
        private System.Windows.Forms.ToolStripMenuItem mnuOutputSettings;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlCalendar;
        private System.Windows.Forms.MonthCalendar calDate;
        private System.Windows.Forms.ListBox lstHours;
        private ZennoLin.Player.UI.ThumbnailsViewerControl thumbnailsViewer;
        private System.Windows.Forms.Panel pnlCenter;
        private System.Windows.Forms.Panel pnlPlayer;
        private System.Windows.Forms.Panel pnlTimeline;
        private System.Windows.Forms.Panel pnlTimeRange;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlClipList;
        private System.Windows.Forms.Panel pnlTaskQueue;
        private ContinuousPlayerControl.ucPlayer player;
        private ZennoLin.Timeline.ctrlTimeline timeline;
        private JalnoVan.TimeRangeControl timeRange;
        private JalnoVan.ClipListControl clipList;
        private JalnoVan.Tasks.Controls.ExportTaskListControl taskList;
    }
}
