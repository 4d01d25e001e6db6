/*
 * Lets a user pick an output directory and an export profile of one compression type, and
 * exchanges both with an export task through the IExportTaskControl members. The Task setter fills
 * the fields from a task, and OutputDir and Profile read them back. Setting ReadOnly before OnLoad
 * swaps the profile picker for a read-only ucProfiles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoLin.Data;


namespace JalnoVan.Tasks
{
    public partial class ucBrowseDirTranscoder : UserControl, IExportTaskControl
    {
        /// <summary>
        /// m_CompressionType must be set before LoadProfiles, which filters by it.
        /// </summary>
        public ucBrowseDirTranscoder(ZennoLin.Data.CompressionTypes CompressionType)
            : base()
        {
            InitializeComponent();
            m_CompressionType = CompressionType;
            // Initialize settings
            cmbProfiles.DisplayMember = "ProfileName";
            LoadProfiles();
            m_frmEditProfile = new ZennoLin.Data.frmProfiles(m_CompressionType);
        }

        private void btnFilesBrowser_Click(object sender, EventArgs e)
        {
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                txtFiles.Text = folderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Recreates the profile editor if it was disposed and places it at this control's right
        /// edge. After the modal dialog closes, it reloads the list and reselects the dialog's
        /// profile.
        /// </summary>
        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            if (m_frmEditProfile.IsDisposed)
                m_frmEditProfile = new ZennoLin.Data.frmProfiles(m_CompressionType);

            m_frmEditProfile.Location = new Point(
                this.Location.X + this.Size.Width,
                this.Location.Y);

            if (m_frmEditProfile.Visible == false)
            {
                m_frmEditProfile.SelectProfile((VideoExportProfile)cmbProfiles.SelectedItem);
                m_frmEditProfile.ShowDialog();
                // The index is read before LoadProfiles, which clears the list and selects the
                // first entry.
                int SelectedIndex = cmbProfiles.SelectedIndex;
                VideoExportProfile p = m_frmEditProfile.SelectedProfile; 
                LoadProfiles();
                // A null profile from the dialog keeps the previous index, or the last entry if
                // profiles were deleted while the dialog was open.
                if (p == null)
                    cmbProfiles.SelectedIndex = Math.Min(SelectedIndex, cmbProfiles.Items.Count - 1);
                else
                    cmbProfiles.SelectedItem = p;
                    
             }


        }

        /// <summary>
        /// With no matching profile nothing is selected, and IsValid then refuses the
        /// configuration.
        /// </summary>
        private void LoadProfiles()
        {
            cmbProfiles.Items.Clear();

            foreach (VideoExportProfile profile in ProfileManager.Profile.Profiles)
            {
                if (profile.CompressionType == m_CompressionType)
                    cmbProfiles.Items.Add(profile);
            }
            if(cmbProfiles.Items.Count>0)
                cmbProfiles.SelectedIndex = 0;
            
        }

        #region IExportTaskControl Members

        public string OutputDir
        {
            get { return txtFiles.Text; }
            set { txtFiles.Text = value; }
        }

        public ZennoLin.Data.VideoExportProfile Profile
        {
            get
            {
                return (ZennoLin.Data.VideoExportProfile)cmbProfiles.SelectedItem;
            }
            // Matches by ProfileName, so the task's own profile instance selects the list's entry
            // of the same name. With no match the selection stays unchanged.
            set
            {
                foreach (ZennoLin.Data.VideoExportProfile profile in cmbProfiles.Items)
                {
                    if (profile.ProfileName == value.ProfileName)
                    {
                        cmbProfiles.SelectedItem = profile;
                        break;
                    }
                }
            }
        }

        public ZennoLin.Data.IExportTask Task
        {
            get
            {
                return m_ExportTask;
            }
            // Pushes the task's directory and profile into the fields; ShowConfig relies on this.
            set
            {
                m_ExportTask = value;
                this.OutputDir = m_ExportTask.OutputDir;
                this.Profile = m_ExportTask.ExportProfile;
            }
        }

        public Control TaskControl
        {
            get { return this; }
        }

        public bool IsValid()
        {
            if (string.IsNullOrEmpty(this.OutputDir) || (cmbProfiles.SelectedItem == null))
            {
                MessageBox.Show("Incorrect configuration! Please select output directory and profile and try again!", "ZennoLin Player");
                return false;
            }
            return true;
        }

        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            // Enables or disables each direct child control.
            set
            {
                m_ReadOnly = value;
                foreach (Control ctrl in this.Controls)
                    ctrl.Enabled = !m_ReadOnly;
            }
        }

        #endregion

        /// <summary>
        /// Removes the label, combo box and edit button, adds a read-only ucProfiles, and sets the
        /// parent's height to this control's height plus the new control's height less 90 pixels.
        /// </summary>
        void OnReadOnly()
        {
            this.SuspendLayout();
            this.Controls.Remove(lblChooseProfile);
            this.Controls.Remove(cmbProfiles);
            this.Controls.Remove(this.btnEditProfile);
            ZennoLin.Data.ucProfiles profiles = new ucProfiles();
            profiles.InitControl(m_CompressionType, true);
            profiles.Location = new Point(0, -30);
            this.Controls.Add(profiles);
            if (this.Parent != null)
                this.Parent.Height = this.Height + profiles.Height - 90;
            this.ResumeLayout();
        }

        public void OnLoad()
        {
            if (m_ReadOnly)
                OnReadOnly();
        }

    }
}
