/*
 * Editor control for an export task that writes to an output directory with an MPEG2 profile. It
 * fills its combo box with the ProfileManager profiles of that compression type, lets the user
 * pick a folder or open the profile editor, and syncs with a task through Task, OutputDir and
 * Profile. IsValid gates the host dialog's OK button, and OnLoad swaps in a read-only profile view
 * when ReadOnly was set first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    public partial class ucBrowseDirMPEG2 : UserControl, IExportTaskControl
    {
        /// <summary>
        /// Filters which profiles LoadProfiles lists and selects the mode passed to frmProfiles and
        /// ucProfiles.
        /// </summary>
        private CompressionTypes m_CompressionType = CompressionTypes.MPEG2;
        private IExportTask m_ExportTask;
        private bool m_ReadOnly;

        public ucBrowseDirMPEG2()
        {
            InitializeComponent();
            // Items are VideoExportProfile objects, so the list shows their ProfileName.
            cmbProfiles.DisplayMember = "ProfileName";
            LoadProfiles();
            m_frmEditProfile = new frmProfiles(m_CompressionType);
        }

        private void btnFilesBrowser_Click(object sender, EventArgs e)
        {
            if (folderDlg.ShowDialog() != DialogResult.OK)
                return;

            txtFiles.Text = folderDlg.SelectedPath;

        }

        private frmProfiles m_frmEditProfile;
        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            // A disposed editor cannot be shown again, so a fresh one is built.
            if (m_frmEditProfile.IsDisposed == true)
            {
                m_frmEditProfile = new frmProfiles(m_CompressionType); 
            }

            
            // Places the editor to the right of this control, based on this control's Location.
            m_frmEditProfile.Location = new System.Drawing.Point(this.Location.X + this.Size.Width, this.Location.Y );

            if (m_frmEditProfile.Visible == false)
            {
                m_frmEditProfile.SelectProfile((VideoExportProfile)cmbProfiles.SelectedItem);
                m_frmEditProfile.ShowDialog();
                // The index is read before LoadProfiles clears and refills the list, which resets
                // the selection to the first entry.
                int CurIndex = cmbProfiles.SelectedIndex;
                VideoExportProfile prof = m_frmEditProfile.SelectedProfile;

                LoadProfiles();
                // With profiles deleted in the editor, the old index may be past the end of the
                // list, and the last entry is selected.
                if (prof == null)
                {
                    // Example: three items with index 2 selected and one deleted gives Count 2, so
                    // Min(2, 1) selects index 1. An empty list gives -1, which clears the
                    // selection.
                    cmbProfiles.SelectedIndex = Math.Min(CurIndex, cmbProfiles.Items.Count - 1);
                }
                else
                {
                    cmbProfiles.SelectedItem = prof;
                }
            }
        }

        private void LoadProfiles()
        {
            cmbProfiles.Items.Clear();

            foreach (VideoExportProfile p in ProfileManager.Profile.Profiles)
            {
                if (p.CompressionType == m_CompressionType)
                {
                    cmbProfiles.Items.Add(p);
                }
            }

            // Selecting the first entry gives Profile and IsValid a value. An empty list leaves
            // nothing selected, so IsValid fails.
            if (cmbProfiles.Items.Count > 0)
            {
                cmbProfiles.SelectedIndex = 0;
            }
        }

        public string OutputDir
        {
            get
            {
                return txtFiles.Text;
            }
            set
            {
                txtFiles.Text = value;
            }
        }

        public VideoExportProfile Profile
        {
            get
            {
                return (VideoExportProfile)cmbProfiles.SelectedItem;
            }
            set
            {
                // Matches by ProfileName rather than by reference, because the items come from
                // ProfileManager. If no name matches, the current selection stays.
                foreach (VideoExportProfile p in cmbProfiles.Items)
                {
                    if (p.ProfileName == value.ProfileName)
                    {
                        cmbProfiles.SelectedItem = p;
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
                m_ExportTask = value;

                // Copies the task's directory and profile into the UI. The value must be non-null
                // because its members are read here.
                this.OutputDir = m_ExportTask.OutputDir;
                this.Profile = m_ExportTask.ExportProfile;
            }
        }

        public Control TaskControl
        {
            get
            {
                return this;
            }
        }

        public bool IsValid()
        {
            // The message is shown here, so the host only has to keep the dialog open.
            if (OutputDir == "" || OutputDir == null || cmbProfiles.SelectedItem == null)
            {
                MessageBox.Show("Incorrect configuration! Please select output directory and profile and try again!", "ZennoLin Player");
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

                // Disables each direct child. OnLoad later replaces the profile controls when the
                // control is read-only.
                foreach (Control c in Controls)
                {
                    c.Enabled = !m_ReadOnly; 
                }
            }
        }

        private void OnReadOnly()
        {
            // 1. Remove controls
            this.SuspendLayout();

            // The profile picker and its edit button are replaced by a read-only ucProfiles.
            this.Controls.Remove(this.lblChooseProfile);
            this.Controls.Remove(this.cmbProfiles);
            this.Controls.Remove(this.btnEditProfile);

            ucProfiles prof = new ucProfiles();
            prof.InitControl(m_CompressionType, true);
            prof.Location = new Point(0, -30);

            this.Controls.Add(prof);

            if (this.Parent != null)
            {
                this.Parent.Height = this.Height + prof.Height - 90;
            }

            this.ResumeLayout();
        }

        public void OnLoad()
        {
            // ReadOnly must already be set when the host calls OnLoad, or the read-only layout is
            // never applied.
            if (m_ReadOnly == true)
            {
                OnReadOnly();
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The editor form is not in components, so it is closed and disposed here.
            if (disposing && (m_frmEditProfile != null))
            {
                m_frmEditProfile.Close();
                m_frmEditProfile.Dispose();
            }
                        
            base.Dispose(disposing);
        }

        #endregion
    }
}
