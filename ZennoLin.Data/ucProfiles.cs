/*
 * Shows the export profiles of one compression type, taken from the shared ProfileManager
 * container, in a combo box and edits the selected one in a property grid. InitControl must run
 * before use, because it sets the compression type and fills the list. Every change made through
 * the grid or the buttons is written to the container at once, and the list is then rebuilt from
 * it.
 */
using System;
using System.Windows.Forms;

namespace ZennoLin.Data
{
    /// <summary>
    /// Lists the profiles of one compression type and, unless read-only, makes, renames, deletes
    /// and edits them the way frmEditProfile does.
    /// </summary>
    public partial class ucProfiles : UserControl
    {
        /// <summary>
        /// Shared with the rest of the application, so a profile made or deleted here is seen
        /// everywhere that uses the same container.
        /// </summary>
        private ProfileContainer m_ProfileContainer;
        private CompressionTypes m_CT;

        public ucProfiles()
        {
            InitializeComponent();
            m_ProfileContainer = ProfileManager.Profile;
            // The combo shows each profile by its ProfileName property rather than by ToString.
            this.cmbProfiles.DisplayMember = "ProfileName";
        }

        /// <summary>
        /// Read-only hides the buttons and locks the grid; the first profile is selected.
        /// </summary>
        public void InitControl(CompressionTypes CT, bool ReadOnly)
        {
            m_CT = CT;
            btnNew.Visible = !ReadOnly;
            btnRename.Visible = !ReadOnly;
            btnDelete.Visible = !ReadOnly;
            propertyGrid1.Enabled = !ReadOnly;
            // The list must be filled before an index can be selected, because a selection made on
            // an empty combo would throw.
            LoadProfiles();
            if (cmbProfiles.Items.Count > 0)
                cmbProfiles.SelectedIndex = 0;
        }

        /// <summary>
        /// Null, or a profile not listed, clears the selection.
        /// </summary>
        public void SelectProfile(VideoExportProfile Profile)
        {
            // IndexOf returns -1 for a profile that is not listed, and -1 clears the selection.
            cmbProfiles.SelectedIndex = Profile == null ? -1 : cmbProfiles.Items.IndexOf(Profile);
        }

        public VideoExportProfile SelectedProfile
        {
            get { return cmbProfiles.SelectedItem as VideoExportProfile; }
        }

        private void LoadProfiles()
        {
            cmbProfiles.Items.Clear();
            foreach (VideoExportProfile profile in m_ProfileContainer.Profiles)
            {
                // Profiles of other compression types stay in the container but are left out of
                // this list.
                if (profile.CompressionType == m_CT)
                    cmbProfiles.Items.Add(profile);
            }
        }

        /// <summary>
        /// The grid edits the listed profile object in place, so only saving is needed here, with
        /// no copying back.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (propertyGrid1.SelectedObject != null)
                m_ProfileContainer.SaveProfile((VideoExportProfile)propertyGrid1.SelectedObject);
        }

        /// <summary>
        /// frmProfileName names the profile and adds it to the container on OK.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            VideoExportProfile prof = new VideoExportProfile();
            prof.CompressionType = m_CT;
            frmProfileName dlg = new frmProfileName(m_ProfileContainer, prof, false, m_CT);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Nothing is saved if the dialog is cancelled.
                m_ProfileContainer.SaveProfile(prof);
                LoadProfiles();
                // Selection matches by reference, so prof is found only if the reloaded list holds
                // that same instance.
                cmbProfiles.SelectedItem = prof;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // whatever the result.
            dlg.Dispose();
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            VideoExportProfile prof = SelectedProfile;
            if (prof != null)
            {
                frmProfileName dlg = new frmProfileName(m_ProfileContainer, prof, true, m_CT);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    LoadProfiles();
                    cmbProfiles.SelectedItem = prof;
                }
                dlg.Dispose();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            VideoExportProfile prof = SelectedProfile;
            if (prof != null)
            {
                m_ProfileContainer.DeleteProfile(prof);
                LoadProfiles();
                // Cleared so that the grid no longer shows, or saves edits to, the deleted
                // profile.
                propertyGrid1.SelectedObject = null;
            }
        }

        private void cmbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection passes null, which empties the grid.
            propertyGrid1.SelectedObject = cmbProfiles.SelectedItem;
        }
    }
}
