namespace JalnoVan.Tasks
{
    partial class ucBrowseFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.saveDlg = new System.Windows.Forms.SaveFileDialog();
            this.btnFilesBrowser = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtFiles = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFiles.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFilesBrowser
            // 
            this.btnFilesBrowser.Location = new System.Drawing.Point(383, 25);
            this.btnFilesBrowser.Name = "btnFilesBrowser";
            this.btnFilesBrowser.Size = new System.Drawing.Size(25, 23);
            this.btnFilesBrowser.TabIndex = 34;
            this.btnFilesBrowser.Text = "...";
            this.btnFilesBrowser.Click += new System.EventHandler(this.btnFilesBrowser_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(92, 13);
            this.labelControl1.TabIndex = 33;
            this.labelControl1.Text = "Choose output file:";
            // 
            // txtFiles
            // 
            this.txtFiles.Location = new System.Drawing.Point(6, 26);
            this.txtFiles.Name = "txtFiles";
            this.txtFiles.Size = new System.Drawing.Size(370, 20);
            this.txtFiles.TabIndex = 32;
            // 
            // ucBrowseFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.Controls.Add(this.btnFilesBrowser);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtFiles);
            this.Name = "ucBrowseFile";
            this.Size = new System.Drawing.Size(415, 98);
            ((System.ComponentModel.ISupportInitialize)(this.txtFiles.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SaveFileDialog saveDlg;
        private DevExpress.XtraEditors.SimpleButton btnFilesBrowser;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtFiles;
    }
}
