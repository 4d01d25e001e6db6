/*
 * A small DevExpress dialog that asks for an export profile name, either to add a new profile to a
 * ProfileContainer or to rename an existing one. The constructor pre-fills the text with a
 * container-suggested name for the compression type, or with the profile's current name in rename
 * mode. On closing with OK, the name is checked against the container for that compression type; a
 * clash shows a warning and cancels the close, otherwise the profile is added or renamed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZennoLin.Data {
    public class frmProfileName : XtraForm {
        private IContainer components;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private TextEdit txtName;
        private LabelControl labelControl1;
        private ProfileContainer m_ProfileContainer;
        private VideoExportProfile m_Profile;
        private bool m_ChangeName;
        private CompressionTypes m_CT;


        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(124, 54);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 54);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(13, 29);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(267, 20);
            this.txtName.TabIndex = 10;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(13, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(92, 13);
            this.labelControl1.TabIndex = 11;
            this.labelControl1.Text = "Enter profile name:";
            // 
            // frmProfileName
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 89);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProfileName";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile Name";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProfileName_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Name held when the dialog opened, so rename mode can skip validation when the text is
        /// unchanged.
        /// </summary>
        private string m_StartupName = string.Empty;
        public frmProfileName(ProfileContainer Container, VideoExportProfile Profile, bool ChangeName, CompressionTypes CT) {
            this.InitializeComponent();
            m_ProfileContainer = Container;
            m_Profile = Profile;
            m_ChangeName = ChangeName;
            m_StartupName = Profile.ProfileName;
            m_CT = CT;
            if (!ChangeName) {
                txtName.Text = m_ProfileContainer.GetProfileNewName(CT);
            } else {
                this.txtName.Text = m_StartupName;
            }
        }

        /// <summary>
        /// Cancel or closing the window makes no changes; only DialogResult OK runs the checks, and
        /// setting e.Cancel keeps the dialog open for another try.
        /// </summary>
        private void frmProfileName_FormClosing(object sender, FormClosingEventArgs e) {

            if (this.DialogResult == DialogResult.OK) {
                if (!m_ChangeName) {
                    if (m_ProfileContainer.CheckIfProfileNameExists(txtName.Text, m_CT)) {
                        MessageBox.Show("The name you selected already exists! Please select different name and try again", "IxreZa Player Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    } else {
                        m_Profile.ProfileName = txtName.Text;
                        m_ProfileContainer.Profiles.Add(m_Profile);
                    }
                } else {
                    if (this.txtName.Text != m_StartupName) {
                        if (this.m_ProfileContainer.CheckIfProfileNameExists(this.txtName.Text, m_CT)) {
                            MessageBox.Show("The name you selected already exists! Please select different name and try again", "IxreZa Player Warning",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            e.Cancel = true;
                        } else {
                            m_ProfileContainer.RenameProfile(m_Profile, txtName.Text);
                        }
                    }
                }
            }
        }
    }
}
