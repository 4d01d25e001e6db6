using System;
using System.Collections.Generic;

namespace JalnoVan.Tasks
{
    partial class ucBrowseDirMPEG2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbProfiles = new System.Windows.Forms.ComboBox();
            this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.txtFiles = new DevExpress.XtraEditors.TextEdit();
            this.btnFilesBrowser = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditProfile = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblChooseProfile = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtFiles.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbProfiles
            // 
            this.cmbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProfiles.FormattingEnabled = true;
            this.cmbProfiles.Items.AddRange(new object[] {
            "saved profiles here"});
            this.cmbProfiles.Location = new System.Drawing.Point(7, 66);
            this.cmbProfiles.Name = "cmbProfiles";
            this.cmbProfiles.Size = new System.Drawing.Size(210, 21);
            this.cmbProfiles.TabIndex = 32;
            // 
            // txtFiles
            // 
            this.txtFiles.Location = new System.Drawing.Point(7, 25);
            this.txtFiles.Name = "txtFiles";
            this.txtFiles.Size = new System.Drawing.Size(365, 20);
            this.txtFiles.TabIndex = 35;
            // 
            // btnFilesBrowser
            // 
            this.btnFilesBrowser.Location = new System.Drawing.Point(378, 24);
            this.btnFilesBrowser.Name = "btnFilesBrowser";
            this.btnFilesBrowser.Size = new System.Drawing.Size(25, 23);
            this.btnFilesBrowser.TabIndex = 36;
            this.btnFilesBrowser.Text = "...";
            this.btnFilesBrowser.Click += new System.EventHandler(this.btnFilesBrowser_Click);
            // 
            // btnEditProfile
            // 
            this.btnEditProfile.Location = new System.Drawing.Point(223, 66);
            this.btnEditProfile.Name = "btnEditProfile";
            this.btnEditProfile.Size = new System.Drawing.Size(25, 23);
            this.btnEditProfile.TabIndex = 37;
            this.btnEditProfile.Text = "...";
            this.btnEditProfile.Click += new System.EventHandler(this.btnEditProfile_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(121, 13);
            this.labelControl1.TabIndex = 38;
            this.labelControl1.Text = "Choose output directory:";
            // 
            // lblChooseProfile
            // 
            this.lblChooseProfile.Location = new System.Drawing.Point(7, 51);
            this.lblChooseProfile.Name = "lblChooseProfile";
            this.lblChooseProfile.Size = new System.Drawing.Size(73, 13);
            this.lblChooseProfile.TabIndex = 39;
            this.lblChooseProfile.Text = "Choose profile:";
            // 
            // ucBrowseDirMPEG2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.Controls.Add(this.lblChooseProfile);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnEditProfile);
            this.Controls.Add(this.btnFilesBrowser);
            this.Controls.Add(this.txtFiles);
            this.Controls.Add(this.cmbProfiles);
            this.Name = "ucBrowseDirMPEG2";
            this.Size = new System.Drawing.Size(406, 92);
            ((System.ComponentModel.ISupportInitialize)(this.txtFiles.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cmbProfiles;
        private System.Windows.Forms.FolderBrowserDialog folderDlg;
        private DevExpress.XtraEditors.TextEdit txtFiles;
        private DevExpress.XtraEditors.SimpleButton btnFilesBrowser;
        private DevExpress.XtraEditors.SimpleButton btnEditProfile;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblChooseProfile;

    }
}
