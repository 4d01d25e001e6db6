namespace JalnoVan
{
    partial class TimeRangeControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dateStart = new DevExpress.XtraEditors.DateEdit();
            this.timeStart = new DevExpress.XtraEditors.TimeEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.cmdSetEnd = new DevExpress.XtraEditors.SimpleButton();
            this.timeDuration = new DevExpress.XtraEditors.TimeEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.cmbDuration = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateEnd = new DevExpress.XtraEditors.DateEdit();
            this.timeEnd = new DevExpress.XtraEditors.TimeEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.cmdExport = new DevExpress.XtraEditors.SimpleButton();
            this.cmdFromCalendar = new DevExpress.XtraEditors.SimpleButton();
            this.cmdLoadRange = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cmdExportSegments = new DevExpress.XtraEditors.SimpleButton();
            this.markerStripStart = new MarkerStripControl();
            this.markerStripEnd = new MarkerStripControl();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateStart
            // 
            this.dateStart.EditValue = null;
            this.dateStart.Location = new System.Drawing.Point(5, 23);
            this.dateStart.Name = "dateStart";
            this.dateStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateStart.Size = new System.Drawing.Size(100, 20);
            this.dateStart.TabIndex = 31;
            this.dateStart.EditValueChanged += new System.EventHandler(this.dateStart_EditValueChanged);
            // 
            // timeStart
            // 
            this.timeStart.EditValue = System.TimeSpan.Parse("00:00:00");
            this.timeStart.Location = new System.Drawing.Point(5, 49);
            this.timeStart.Name = "timeStart";
            this.timeStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "fetch current position from player")});
            this.timeStart.Properties.Mask.EditMask = "HH:mm:ss";
            this.timeStart.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.timeStart.Size = new System.Drawing.Size(100, 20);
            this.timeStart.TabIndex = 32;
            this.timeStart.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.timeStart_ButtonClick);
            this.timeStart.EditValueChanged += new System.EventHandler(this.timeStart_EditValueChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.dateStart);
            this.groupControl1.Controls.Add(this.timeStart);
            this.groupControl1.Controls.Add(this.markerStripStart);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.MaximumSize = new System.Drawing.Size(110, 100);
            this.groupControl1.MinimumSize = new System.Drawing.Size(110, 100);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(110, 100);
            this.groupControl1.TabIndex = 34;
            this.groupControl1.Text = "Start date and time";
            // 
            // cmdSetEnd
            // 
            this.cmdSetEnd.Location = new System.Drawing.Point(5, 46);
            this.cmdSetEnd.Name = "cmdSetEnd";
            this.cmdSetEnd.Size = new System.Drawing.Size(100, 23);
            this.cmdSetEnd.TabIndex = 34;
            this.cmdSetEnd.Text = "Set end";
            this.cmdSetEnd.Click += new System.EventHandler(this.cmdSetEnd_Click);
            // 
            // timeDuration
            // 
            this.timeDuration.EditValue = new System.DateTime(2009, 5, 31, 0, 0, 0, 0);
            this.timeDuration.Location = new System.Drawing.Point(5, 23);
            this.timeDuration.Name = "timeDuration";
            this.timeDuration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeDuration.Properties.Mask.EditMask = "HH:mm:ss";
            this.timeDuration.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.timeDuration.Size = new System.Drawing.Size(100, 20);
            this.timeDuration.TabIndex = 33;
            this.timeDuration.EditValueChanged += new System.EventHandler(this.timeDuration_EditValueChanged);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.cmbDuration);
            this.groupControl2.Controls.Add(this.cmdSetEnd);
            this.groupControl2.Controls.Add(this.timeDuration);
            this.groupControl2.Location = new System.Drawing.Point(119, 3);
            this.groupControl2.MaximumSize = new System.Drawing.Size(110, 100);
            this.groupControl2.MinimumSize = new System.Drawing.Size(110, 100);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(110, 100);
            this.groupControl2.TabIndex = 35;
            this.groupControl2.Text = "Duration";
            // 
            // cmbDuration
            // 
            this.cmbDuration.EditValue = "pick duration";
            this.cmbDuration.Location = new System.Drawing.Point(5, 72);
            this.cmbDuration.Name = "cmbDuration";
            this.cmbDuration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDuration.Properties.Items.AddRange(new object[] {
            "pick duration",
            "5 min",
            "10 min",
            "15 min",
            "30 min",
            "45 min",
            "1 hour"});
            this.cmbDuration.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbDuration.Size = new System.Drawing.Size(100, 20);
            this.cmbDuration.TabIndex = 1;
            this.cmbDuration.SelectedIndexChanged += new System.EventHandler(this.cmbDuration_SelectedIndexChanged);
            // 
            // dateEnd
            // 
            this.dateEnd.EditValue = null;
            this.dateEnd.Location = new System.Drawing.Point(5, 23);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEnd.Size = new System.Drawing.Size(100, 20);
            this.dateEnd.TabIndex = 31;
            this.dateEnd.EditValueChanged += new System.EventHandler(this.dateEnd_EditValueChanged);
            // 
            // timeEnd
            // 
            this.timeEnd.EditValue = System.TimeSpan.Parse("00:00:00");
            this.timeEnd.Location = new System.Drawing.Point(5, 49);
            this.timeEnd.Name = "timeEnd";
            this.timeEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "fetch current position from player")});
            this.timeEnd.Properties.Mask.EditMask = "HH:mm:ss";
            this.timeEnd.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.timeEnd.Size = new System.Drawing.Size(100, 20);
            this.timeEnd.TabIndex = 32;
            this.timeEnd.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.timeEnd_ButtonClick);
            this.timeEnd.EditValueChanged += new System.EventHandler(this.timeEnd_EditValueChanged);
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.dateEnd);
            this.groupControl3.Controls.Add(this.timeEnd);
            this.groupControl3.Controls.Add(this.markerStripEnd);
            this.groupControl3.Location = new System.Drawing.Point(235, 3);
            this.groupControl3.MaximumSize = new System.Drawing.Size(110, 100);
            this.groupControl3.MinimumSize = new System.Drawing.Size(110, 100);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(110, 100);
            this.groupControl3.TabIndex = 34;
            this.groupControl3.Text = "End date and time";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupControl1);
            this.flowLayoutPanel1.Controls.Add(this.groupControl2);
            this.flowLayoutPanel1.Controls.Add(this.groupControl3);
            this.flowLayoutPanel1.Controls.Add(this.panelControl2);
            this.flowLayoutPanel1.Controls.Add(this.panelControl1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(582, 107);
            this.flowLayoutPanel1.TabIndex = 40;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.cmdFromCalendar);
            this.panelControl2.Controls.Add(this.cmdLoadRange);
            this.panelControl2.Location = new System.Drawing.Point(351, 3);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(111, 100);
            this.panelControl2.TabIndex = 37;
            // 
            // cmdExport
            // 
            this.cmdExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExport.Enabled = false;
            this.cmdExport.Location = new System.Drawing.Point(5, 5);
            this.cmdExport.Name = "cmdExport";
            this.cmdExport.Size = new System.Drawing.Size(100, 23);
            this.cmdExport.TabIndex = 4;
            this.cmdExport.Text = "Export Clip";
            this.cmdExport.Click += new System.EventHandler(this.cmdExport_Click);
            // 
            // cmdFromCalendar
            // 
            this.cmdFromCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFromCalendar.Location = new System.Drawing.Point(5, 34);
            this.cmdFromCalendar.Name = "cmdFromCalendar";
            this.cmdFromCalendar.Size = new System.Drawing.Size(100, 23);
            this.cmdFromCalendar.TabIndex = 3;
            this.cmdFromCalendar.Text = "From Calendar";
            this.cmdFromCalendar.Click += new System.EventHandler(this.cmdFromCalendar_Click);
            // 
            // cmdLoadRange
            // 
            this.cmdLoadRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdLoadRange.Location = new System.Drawing.Point(5, 5);
            this.cmdLoadRange.Name = "cmdLoadRange";
            this.cmdLoadRange.Size = new System.Drawing.Size(100, 23);
            this.cmdLoadRange.TabIndex = 2;
            this.cmdLoadRange.Text = "Load range";
            this.cmdLoadRange.Click += new System.EventHandler(this.cmdLoadRange_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.cmdExportSegments);
            this.panelControl1.Controls.Add(this.cmdExport);
            this.panelControl1.Location = new System.Drawing.Point(468, 3);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(111, 100);
            this.panelControl1.TabIndex = 38;
            // 
            // cmdExportSegments
            // 
            this.cmdExportSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExportSegments.Enabled = false;
            this.cmdExportSegments.Location = new System.Drawing.Point(5, 34);
            this.cmdExportSegments.Name = "cmdExportSegments";
            this.cmdExportSegments.Size = new System.Drawing.Size(100, 23);
            this.cmdExportSegments.TabIndex = 5;
            this.cmdExportSegments.Text = "Export Segments";
            this.cmdExportSegments.Click += new System.EventHandler(this.cmdExportSegments_Click);
            // 
            // markerStripStart
            // 
            this.markerStripStart.Location = new System.Drawing.Point(5, 75);
            this.markerStripStart.Name = "markerStripStart";
            this.markerStripStart.Size = new System.Drawing.Size(100, 16);
            this.markerStripStart.TabIndex = 37;
            this.markerStripStart.OnMoveMarker += new MarkerStripControl.MoveMarker(this.markerStripStart_OnMoveMarker);
            // 
            // markerStripEnd
            // 
            this.markerStripEnd.Location = new System.Drawing.Point(5, 75);
            this.markerStripEnd.Name = "markerStripEnd";
            this.markerStripEnd.Size = new System.Drawing.Size(100, 16);
            this.markerStripEnd.TabIndex = 37;
            this.markerStripEnd.OnMoveMarker += new MarkerStripControl.MoveMarker(this.markerStripEnd_OnMoveMarker);
            // 
            // TimeRangeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "TimeRangeControl";
            this.Size = new System.Drawing.Size(582, 107);
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.DateEdit dateStart;
        private DevExpress.XtraEditors.TimeEdit timeStart;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton cmdSetEnd;
        private DevExpress.XtraEditors.TimeEdit timeDuration;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.DateEdit dateEnd;
        private DevExpress.XtraEditors.TimeEdit timeEnd;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDuration;
        private MarkerStripControl markerStripStart;
        private MarkerStripControl markerStripEnd;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton cmdExport;
        private DevExpress.XtraEditors.SimpleButton cmdFromCalendar;
        private DevExpress.XtraEditors.SimpleButton cmdLoadRange;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton cmdExportSegments;
    }
}
