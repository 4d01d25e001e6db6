/*
 * Lets the user add and remove channels in a working list taken from the player state when the
 * dialog is built. The list view is rebuilt from that list after every change, so its rows and the
 * list always share the same order, which removal relies on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace JalnoVan
{
    /// <summary>
    /// Edits a copy of the channels (add, remove); OK puts the copy into the player state and
    /// writes it.
    /// </summary>
    public partial class frmChannels : XtraForm
    {
        /// <summary>
        /// Working list; row i of lvChannels always shows entry i, since FillList adds one row per
        /// entry in order.
        /// </summary>
        private List<PlayerState.ChannelInfo> m_Channels;

        public frmChannels()
        {
            InitializeComponent();
            m_Channels = PlayerState.State.CloneChannels();
            FillList();
        }

        private void FillList()
        {
            // Cleared first so each rebuild after an add or remove leaves no duplicate rows.
            lvChannels.Items.Clear();
            foreach (PlayerState.ChannelInfo oChannel in m_Channels)
            {
                lvChannels.Items.Add(new ListViewItem(new string[] { oChannel.ChannelName, oChannel.Directory }));
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            string folder = txtFolder.Text.Trim();
            // Channels are chosen by name, so a second channel of the same name could never be chosen.
            if (name.Length == 0 || folder.Length == 0 || m_Channels.Exists(delegate(PlayerState.ChannelInfo c) { return c.ChannelName == name; }))
            {
                XtraMessageBox.Show("Enter a new channel name and its folder.", "ZennoLin Player", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_Channels.Add(new PlayerState.ChannelInfo(name, folder, null));
            txtName.Text = string.Empty;
            txtFolder.Text = string.Empty;
            FillList();
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (lvChannels.SelectedIndices.Count > 0)
            {
                // The row index is also the list index, because FillList keeps the order;
                // MultiSelect is off, so only the first selection counts.
                m_Channels.RemoveAt(lvChannels.SelectedIndices[0]);
                FillList();
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The browser opens at the typed folder; a cancelled browse leaves the field's
                // text as it was.
                dlg.SelectedPath = txtFolder.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtFolder.Text = dlg.SelectedPath;
                }
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The button's DialogResult closes the dialog with OK after this handler, and the
            // caller then chooses the current channel again from this list.
            PlayerState.State.Channels = m_Channels;
            PlayerState.State.WriteState();
        }
    }
}
