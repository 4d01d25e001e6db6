/*
 * A fixed-size modal dialog that asks for a playlist name, either for a new playlist or to rename
 * an existing one. The constructor fills the text box with a suggested name from the manager for a
 * new playlist, or with the current name when renaming. When the dialog closes with OK, the
 * closing handler checks the name against the manager. If the name is taken, it shows a warning
 * and keeps the dialog open; otherwise the new playlist is named and added, or the existing one is
 * renamed through the manager.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace JalnoVan
{
    public class PlaylistNameForm : XtraForm
    {
        private IContainer components;
        private SimpleButton cmdOK;
        private SimpleButton cmdCancel;
        private TextEdit txtName;
        private LabelControl labelControl1;
        private Playlist m_Playlist;
        bool m_ChangeName;
        private PlaylistManager _currentPlaylists;
        private string m_StartupName = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmdOK = new SimpleButton();
            this.cmdCancel = new SimpleButton();
            this.txtName = new TextEdit();
            this.labelControl1 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(124, 57);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(205, 57);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            // 
            // txtName
            // 
            this.txtName.EditValue = "";
            this.txtName.Location = new System.Drawing.Point(12, 31);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(268, 20);
            this.txtName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(95, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Enter playlist name:";
            // 
            // PlaylistNameForm
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(292, 91);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlaylistNameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Playlist name";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlaylistNameForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public PlaylistNameForm(PlaylistManager Playlists, Playlist playlist, bool ChangeName)
        {
            InitializeComponent();
            _currentPlaylists = Playlists;
            m_Playlist = playlist;
            m_ChangeName = ChangeName;
            // Kept so that, when renaming, leaving the name unchanged is not rejected as a
            // duplicate of itself.
            m_StartupName = playlist.PlaylistName;
            if (!ChangeName)
            {
                txtName.Text = _currentPlaylists.GetPlaylistNewName();
            }
            else
            {
                txtName.Text = m_StartupName;
            }

        }

        private void PlaylistNameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel or closing the window skips all checks and leaves the manager unchanged.
            if (DialogResult == DialogResult.OK)
            {
                if (!m_ChangeName)
                {
                    if (_currentPlaylists.CheckIfPlaylistNameExists(txtName.Text))
                    {
                        MessageBox.Show("The name you selected already exists! Please select different name and try again", "IxreZa Player Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                    }
                    else
                    {
                        // The name is set before adding, so the playlist enters the manager's list
                        // already carrying its chosen name.
                        m_Playlist.PlaylistName = txtName.Text;
                        _currentPlaylists.Playlists.Add(m_Playlist);
                    }
                }
                else // change name
                {
                    // An unchanged name needs no duplicate check and no rename call.
                    if (txtName.Text != m_StartupName)
                    {
                        if (_currentPlaylists.CheckIfPlaylistNameExists(txtName.Text))
                        {
                            MessageBox.Show("The name you selected already exists! Please select different name and try again", "IxreZa Player Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                            return;
                        }
                        _currentPlaylists.RenamePlaylist(m_Playlist, txtName.Text);
                    }
                }
            }
        }

    }

}
