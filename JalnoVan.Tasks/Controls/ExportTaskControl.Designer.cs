namespace JalnoVan.Tasks.Controls {
    partial class ExportTaskControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // If components were null, DeregisterEvents would be skipped and the task would keep
            // references to this control through its event subscriptions.
            if (disposing && (components != null)) {
                // Event handlers are detached only when the container exists and managed disposal
                // is requested; the designer always creates components, so this branch runs on
                // every explicit Dispose.
                this.DeregisterEvents();

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Progress = new talrizo.common.XpProgressBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.btnAbort = new DevExpress.XtraEditors.SimpleButton();
            this.btnFolder = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfig = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.lblDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Progress
            // 
            this.Progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Progress.ColorBackGround = System.Drawing.Color.White;
            this.Progress.ColorBarBorder = System.Drawing.Color.FromArgb( ((int)(((byte)(170)))), ((int)(((byte)(240)))), ((int)(((byte)(170))))
                        );
            this.Progress.ColorBarCenter = System.Drawing.Color.DarkSeaGreen;
            this.Progress.ColorText = System.Drawing.Color.Black;
            this.Progress.Location = new System.Drawing.Point( 6, 69 );
            this.Progress.Name = "Progress";
            this.Progress.Position = 0;
            this.Progress.PositionMax = 100;
            this.Progress.PositionMin = 0;
            this.Progress.Size = new System.Drawing.Size( 244, 17 );
            this.Progress.SteepDistance = ((byte)(0));
            this.Progress.SteepWidth = ((byte)(1));
            this.Progress.TabIndex = 2;
            this.Progress.Text = "Waiting for start";
            this.Progress.TextShadow = false;
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAbort.Location = new System.Drawing.Point( 9, 40 );
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size( 53, 23 );
            this.btnAbort.TabIndex = 7;
            this.btnAbort.Text = "Abort";
            this.btnAbort.Click += new System.EventHandler( this.btnAbort_Click );
            // 
            // btnFolder
            // 
            this.btnFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFolder.Location = new System.Drawing.Point( 68, 40 );
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size( 53, 23 );
            this.btnFolder.TabIndex = 8;
            this.btnFolder.Text = "Folder";
            this.btnFolder.Click += new System.EventHandler( this.btnFolder_Click );
            // 
            // btnConfig
            // 
            this.btnConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnConfig.Location = new System.Drawing.Point( 127, 40 );
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size( 53, 23 );
            this.btnConfig.TabIndex = 9;
            this.btnConfig.Text = "Config";
            this.btnConfig.Click += new System.EventHandler( this.btnConfig_Click );
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(186, 40);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(53, 23);
            this.btnRemove.TabIndex = 10;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler( this.btnRemove_Click );
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point( 9, 4 );
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size( 243, 33 );
            this.lblDescription.TabIndex = 11;
            // 
            // ExportTaskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Color1 = System.Drawing.Color.FromArgb( ((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))) );
            this.Color2 = System.Drawing.Color.Bisque;
            this.Controls.Add( this.lblDescription );
            this.Controls.Add( this.btnRemove );
            this.Controls.Add( this.btnConfig );
            this.Controls.Add( this.btnFolder );
            this.Controls.Add( this.btnAbort );
            this.Controls.Add( this.Progress );
            this.Name = "ExportTaskControl";
            this.SelectedColor = System.Drawing.Color.PaleTurquoise;
            this.Size = new System.Drawing.Size(258, 92);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.ExportTaskControl_MouseMove );
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Child controls are wired to the shared focus, key and click handlers in RegisterEvents,
        /// which runs right after InitializeComponent, so only controls added there receive those
        /// handlers.
        /// </summary>
        private talrizo.common.XpProgressBar Progress;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.XtraEditors.SimpleButton btnAbort;
        private DevExpress.XtraEditors.SimpleButton btnFolder;
        private DevExpress.XtraEditors.SimpleButton btnConfig;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private System.Windows.Forms.Label lblDescription;
    }
}
