/*
 * A settings page for an export task that lets the user choose an output .mpg file and an MPEG2
 * export profile. The profile combo is filled from ProfileManager.Profile.Profiles, keeping only
 * the MPEG2 entries. A frmProfiles editor created in the constructor can change the profiles,
 * after which the list is reloaded and a selection restored. Setting Task copies the task's file
 * and profile into the editors, and IsValid requires both. ReadOnly disables the child controls,
 * and a later OnLoad call in read-only mode replaces the profile picker with a ucProfiles view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
	/// <summary>
	/// Output file and MPEG2 profile selection for an export task.
	/// </summary>
	public class ucBrowseFileMPEG2 : UserControl, IExportTaskControl
	{
		private IContainer components;
		private frmProfiles m_frmEditProfile;
		private System.Windows.Forms.SaveFileDialog saveDlg;
		private DevExpress.XtraEditors.LabelControl lblChooseProfile;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SimpleButton btnEditProfile;
		private DevExpress.XtraEditors.SimpleButton btnFilesBrowser;
		private DevExpress.XtraEditors.TextEdit txtFile;
		private System.Windows.Forms.ComboBox cmbProfiles;
		private IExportTask m_ExportTask;
		private bool m_ReadOnly;

		/// <summary>
		/// Fixed to MPEG2; it drives the list filter, the editor form and the read-only view.
		/// </summary>
		private CompressionTypes m_CompressionType = CompressionTypes.MPEG2;

		public ucBrowseFileMPEG2()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// Set before loading, so each profile entry shows its ProfileName.
			cmbProfiles.DisplayMember = "ProfileName";
			// Replaces the designer's placeholder item with the real MPEG2 profiles.
			LoadProfiles();
			// Created once and owned by this control; Dispose closes and disposes it, since it is
			// not part of components.
			m_frmEditProfile = new frmProfiles(m_CompressionType);
			saveDlg.Filter = "MPG File|*.mpg";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (m_frmEditProfile != null)
				{
					m_frmEditProfile.Close();
					m_frmEditProfile.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.saveDlg = new System.Windows.Forms.SaveFileDialog();
			this.lblChooseProfile = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.btnEditProfile = new DevExpress.XtraEditors.SimpleButton();
			this.btnFilesBrowser = new DevExpress.XtraEditors.SimpleButton();
			this.txtFile = new DevExpress.XtraEditors.TextEdit();
			this.cmbProfiles = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblChooseProfile
			// 
			this.lblChooseProfile.Location = new System.Drawing.Point(9, 52);
			this.lblChooseProfile.Name = "lblChooseProfile";
			this.lblChooseProfile.Size = new System.Drawing.Size(73, 13);
			this.lblChooseProfile.TabIndex = 45;
			this.lblChooseProfile.Text = "Choose profile:";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(9, 10);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(92, 13);
			this.labelControl1.TabIndex = 44;
			this.labelControl1.Text = "Choose output file:";
			// 
			// btnEditProfile
			// 
			this.btnEditProfile.Location = new System.Drawing.Point(225, 67);
			this.btnEditProfile.Name = "btnEditProfile";
			this.btnEditProfile.Size = new System.Drawing.Size(25, 23);
			this.btnEditProfile.TabIndex = 43;
			this.btnEditProfile.Text = "...";
			this.btnEditProfile.Click += new System.EventHandler(this.btnEditProfile_Click);
			// 
			// btnFilesBrowser
			// 
			this.btnFilesBrowser.Location = new System.Drawing.Point(380, 25);
			this.btnFilesBrowser.Name = "btnFilesBrowser";
			this.btnFilesBrowser.Size = new System.Drawing.Size(25, 23);
			this.btnFilesBrowser.TabIndex = 42;
			this.btnFilesBrowser.Text = "...";
			this.btnFilesBrowser.Click += new System.EventHandler(this.btnFilesBrowser_Click);
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(9, 26);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(365, 20);
			this.txtFile.TabIndex = 41;
			// 
			// cmbProfiles
			// 
			this.cmbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProfiles.FormattingEnabled = true;
			this.cmbProfiles.Items.AddRange(new object[] {
            "saved profiles here"});
			this.cmbProfiles.Location = new System.Drawing.Point(9, 67);
			this.cmbProfiles.Name = "cmbProfiles";
			this.cmbProfiles.Size = new System.Drawing.Size(210, 21);
			this.cmbProfiles.TabIndex = 40;
			// 
			// ucBrowseFileMPEG2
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
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.cmbProfiles);
			this.Name = "ucBrowseFileMPEG2";
			this.Size = new System.Drawing.Size(408, 93);
			((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Events Handlers
		private void btnFilesBrowser_Click(object sender, System.EventArgs e)
		{
			// Only an accepted dialog changes the path; cancelling keeps the earlier text.
			if (saveDlg.ShowDialog() == DialogResult.OK)
				txtFile.Text = saveDlg.FileName;
		}

		private void btnEditProfile_Click(object sender, System.EventArgs e)
		{
			// A disposed editor is replaced by a new one for the same compression type.
			if (m_frmEditProfile.IsDisposed)
				m_frmEditProfile = new frmProfiles(m_CompressionType);
			if (this.ParentForm != null)
				m_frmEditProfile.Location = new Point(ParentForm.Location.X + ParentForm.Size.Width, ParentForm.Location.Y);
			if (!m_frmEditProfile.Visible)
			{
				m_frmEditProfile.SelectProfile(cmbProfiles.SelectedItem as VideoExportProfile);
				m_frmEditProfile.ShowDialog();
				// Read before LoadProfiles resets the selection to index 0. Example: index 3 with
				// only two profiles left gives Math.Min(3, 1) = 1; with none left, Count - 1 is -1
				// and the selection is cleared.
				int selectedIndex = cmbProfiles.SelectedIndex;
				VideoExportProfile profile = m_frmEditProfile.SelectedProfile;
				LoadProfiles();
				// If the editor returns no profile, the earlier list position is restored, or the
				// last entry if profiles were deleted in the editor.
				if (profile == null)
					cmbProfiles.SelectedIndex = Math.Min(selectedIndex, cmbProfiles.Items.Count - 1);
				else
					cmbProfiles.SelectedItem = profile;
			}
		}
		#endregion Events Handlers

		#region Profile

		/// <summary>
		/// With no matching profiles, nothing is selected, and IsValid then rejects the page.
		/// </summary>
		private void LoadProfiles()
		{
			cmbProfiles.Items.Clear();
			foreach (VideoExportProfile profile in ProfileManager.Profile.Profiles)
			{
				if (profile.CompressionType == m_CompressionType)
					cmbProfiles.Items.Add(profile);
			}
			if (cmbProfiles.Items.Count > 0)
				cmbProfiles.SelectedIndex = 0;
		}

		#endregion Profile

		#region IExportTaskControl Members

		public string OutputFile
		{
			get { return txtFile.Text; }
			set { txtFile.Text = value; }
		}

		public VideoExportProfile Profile
		{
			get 
			{ 
				return cmbProfiles.SelectedItem as VideoExportProfile; 
			}
			set 
			{
				// Matching is by ProfileName, so a profile object taken from the task selects the
				// list entry with the same name; with no match the current selection is kept.
				foreach (VideoExportProfile profile in cmbProfiles.Items)
				{
					if (profile.ProfileName == value.ProfileName)
					{
						cmbProfiles.SelectedItem = profile;
						break;
					}
				}
			}
		}

		public IExportTask Task
		{
			get
			{
				return m_ExportTask;
			}
			set
			{
				// The field is set first, then the file box and profile combo are filled from the
				// task.
				m_ExportTask = value;
				OutputFile = m_ExportTask.OutputFile;
				Profile = m_ExportTask.ExportProfile;
			}
		}

		public Control TaskControl
		{
			get { return this; }
		}

		public bool IsValid()
		{
			if (string.IsNullOrEmpty(OutputFile) || cmbProfiles.SelectedItem == null)
			{
				MessageBox.Show("Incorrect configuration! Please select output file and profile and try again!", "ZennoLin Player");
				return false;
			}
			return true;
		}

		public bool ReadOnly
		{
			get
			{
				return m_ReadOnly;
			}
			set
			{
				m_ReadOnly = value;
				// Only direct children are toggled.
				foreach (Control ctrl in Controls)
				{
					ctrl.Enabled = !m_ReadOnly;
				}
			}
		}

		#endregion IExportTaskControl Members

		public void OnLoad()
		{
			// ReadOnly must already be set when OnLoad is called for the read-only view to appear.
			if (m_ReadOnly)
				OnReadOnly();
		}

		private void OnReadOnly()
		{
			SuspendLayout();
			// Removes the profile label, combo and edit button, leaving only the output-file row.
			Controls.Remove(lblChooseProfile);
			Controls.Remove(cmbProfiles);
			Controls.Remove(btnEditProfile);
			ucProfiles newProf = new ucProfiles();
			newProf.InitControl(m_CompressionType, true);
			// A Y of -30 puts the view 30 pixels above this control's top edge.
			newProf.Location = new Point(0, -30);
			Controls.Add(newProf);
			if (Parent != null)
				Parent.Height = Height + newProf.Height - 90;
			ResumeLayout();
		}

	}
}
