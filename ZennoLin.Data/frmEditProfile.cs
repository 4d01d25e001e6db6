/*
 * Lets the user choose, create, rename, delete and edit the export profiles in the container read
 * from ProfileManager.Profile. The combo box lists the container's profiles, and choosing one
 * shows it in the property grid, where each edit is saved back through SaveProfile. New and Rename
 * open frmProfileName with the container, the profile and the form's compression type, while
 * Delete removes the profile from the container directly. Each of the three then reloads the list,
 * which raises OnProfileChanged, and reselects a profile or clears the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZennoLin.Data {
    public class frmEditProfile : XtraForm {
        private IContainer components;
        private PropertyGrid propertyGrid1;
        private SimpleButton btnNew;
        private SimpleButton btnRename;
        private SimpleButton btnDelete;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private LabelControl labelControl1;
        private ComboBox cmbProfiles;
        /// <summary>
        /// Set once in the constructor. Every add, save and delete made on this form goes through
        /// this container.
        /// </summary>
        private ProfileContainer m_ProfileContainer;
        /// <summary>
        /// Compression type given to each new profile and passed to every frmProfileName dialog.
        /// </summary>
        private CompressionTypes m_CT;

        /// <summary>
        /// The components container owns defaultLookAndFeel1, so it is disposed here before the
        /// base form disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// StartPosition is Manual, so the window opens at whatever Location the caller sets before
        /// showing it.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.btnNew = new DevExpress.XtraEditors.SimpleButton();
            this.btnRename = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbProfiles = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(12, 81);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(237, 322);
            this.propertyGrid1.TabIndex = 5;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(12, 52);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 23);
            this.btnNew.TabIndex = 6;
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnRename
            // 
            this.btnRename.Location = new System.Drawing.Point(93, 52);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(75, 23);
            this.btnRename.TabIndex = 7;
            this.btnRename.Text = "Rename";
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(174, 52);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(66, 13);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "Select profile:";
            // 
            // cmbProfiles
            // 
            this.cmbProfiles.FormattingEnabled = true;
            this.cmbProfiles.Location = new System.Drawing.Point(13, 25);
            this.cmbProfiles.Name = "cmbProfiles";
            this.cmbProfiles.Size = new System.Drawing.Size(236, 21);
            this.cmbProfiles.TabIndex = 10;
            this.cmbProfiles.SelectedIndexChanged += new System.EventHandler(this.cmbProfiles_SelectedIndexChanged);
            // 
            // frmEditProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.ClientSize = new System.Drawing.Size(257, 410);
            this.Controls.Add(this.cmbProfiles);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.propertyGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmEditProfile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Output Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Raised synchronously inside LoadProfiles, before the caller reselects, so handlers run
        /// while the combo box has no selection.
        /// </summary>
        public event EventHandler OnProfileChanged;

        /// <summary>
        /// No handler can be attached inside the constructor, so the first LoadProfiles raises no
        /// OnProfileChanged.
        /// </summary>
        public frmEditProfile(CompressionTypes CT) {
            this.InitializeComponent();
            m_ProfileContainer = ProfileManager.Profile;
            m_CT = CT;
            // Makes the combo box show each profile's ProfileName instead of its ToString text.
            this.cmbProfiles.DisplayMember = "ProfileName";
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
            LoadProfiles();
        }

        /// <summary>
        /// Each single property edit is saved at once, not when the form closes.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            if (propertyGrid1.SelectedObject != null) {
                // The cast holds because the grid only ever receives combo box items, which all
                // come from the container's Profiles list.
                VideoExportProfile prof = (VideoExportProfile)propertyGrid1.SelectedObject;
                m_ProfileContainer.SaveProfile(prof);
            }
        }

        /// <summary>
        /// A reload drops the current selection, so callers reselect afterwards. OnProfileChanged
        /// is raised after every reload: new, rename and delete.
        /// </summary>
        private void LoadProfiles() {
            cmbProfiles.Items.Clear();
            // Lists every profile in the container. m_CT is used for naming checks and new profiles.
            cmbProfiles.Items.AddRange(m_ProfileContainer.Profiles.ToArray());
            if (OnProfileChanged != null) {
                OnProfileChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// When the dialog returns OK, frmProfileName has already added prof to the container. It
        /// is then saved and selected here.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e) {
            VideoExportProfile prof = new VideoExportProfile();
            prof.CompressionType = m_CT;
            frmProfileName dlg = new frmProfileName(m_ProfileContainer, prof, false, m_CT);
            if (dlg.ShowDialog() == DialogResult.OK) {
                m_ProfileContainer.SaveProfile(prof);
                LoadProfiles();
                // Selecting prof raises SelectedIndexChanged, which shows it in the property grid.
                this.cmbProfiles.SelectedItem = prof;
            }
            // ShowDialog does not dispose a form when it closes, so the dialog is disposed here
            // whether or not it returned OK.
            dlg.Dispose();
            dlg = null;

        }

        /// <summary>
        /// The rename itself happens in the dialog's closing handler. The reload here refreshes the
        /// displayed names.
        /// </summary>
        private void btnRename_Click(object sender, EventArgs e) {
            if (this.cmbProfiles.SelectedItem != null) {
                VideoExportProfile prof = (VideoExportProfile)this.cmbProfiles.SelectedItem;
                frmProfileName dlg = new frmProfileName(m_ProfileContainer, prof, true, m_CT);
                if (dlg.ShowDialog() == DialogResult.OK) {
                    LoadProfiles();
                    this.cmbProfiles.SelectedItem = prof;
                }
                dlg.Dispose();
                dlg = null;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            if (this.cmbProfiles.SelectedItem != null) {
                VideoExportProfile prof = (VideoExportProfile)this.cmbProfiles.SelectedItem;
                // The profile is removed from the container before the reload, so it is no longer
                // among the reloaded items.
                m_ProfileContainer.DeleteProfile(prof);
                LoadProfiles();
                this.cmbProfiles.SelectedItem = null;
                // The grid is cleared explicitly so it no longer shows the deleted profile.
                this.propertyGrid1.SelectedObject = null;
            }
        }

        private void cmbProfiles_SelectedIndexChanged(object sender, EventArgs e) {
            // A null SelectedItem leaves the grid empty.
            this.propertyGrid1.SelectedObject = cmbProfiles.SelectedItem;
        }




    }
}
