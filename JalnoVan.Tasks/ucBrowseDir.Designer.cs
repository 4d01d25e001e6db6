namespace JalnoVan.Tasks
{
    partial class ucBrowseDir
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.txtFiles = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnFilesBrowser = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtFiles.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFiles
            // 
            this.txtFiles.Location = new System.Drawing.Point(7, 21);
            this.txtFiles.Name = "txtFiles";
            this.txtFiles.Size = new System.Drawing.Size(370, 20);
            this.txtFiles.TabIndex = 29;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(121, 13);
            this.labelControl1.TabIndex = 30;
            this.labelControl1.Text = "Choose output directory:";
            // 
            // btnFilesBrowser
            // 
            this.btnFilesBrowser.Location = new System.Drawing.Point(384, 20);
            this.btnFilesBrowser.Name = "btnFilesBrowser";
            this.btnFilesBrowser.Size = new System.Drawing.Size(25, 23);
            this.btnFilesBrowser.TabIndex = 31;
            this.btnFilesBrowser.Text = "...";
            this.btnFilesBrowser.Click += new System.EventHandler(this.btnFilesBrowser_Click);
            // 
            // ucBrowseDir
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.Controls.Add(this.btnFilesBrowser);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtFiles);
            this.Name = "ucBrowseDir";
            this.Size = new System.Drawing.Size(415, 98);
            ((System.ComponentModel.ISupportInitialize)(this.txtFiles.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderDlg;
        private DevExpress.XtraEditors.TextEdit txtFiles;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnFilesBrowser;
    }
}
