/*
 * Dialog that hosts an export-task editor control and gates closing on its validation. The
 * constructor docks the editor's TaskControl into pnlConfig, Load forwards to the editor's OnLoad,
 * and OK closes only when IsValid returns true. Both buttons carry DialogResult values, so callers
 * read the outcome from ShowDialog.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace JalnoVan.Tasks
{
	/// <summary>
    /// Form to view and edit Export tasks
	/// </summary>
    public class frmTaskConfig : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlConfig;
		private System.Windows.Forms.Panel panel2;
		private SimpleButton btnOK;
		private SimpleButton btnCancel;

        private ZennoLin.Data.IExportTaskControl m_ExportTaskControl;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlConfig = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCancel = new SimpleButton();
			this.btnOK = new SimpleButton();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlConfig
			// 
			this.pnlConfig.AutoSize = true;
			this.pnlConfig.Location = new System.Drawing.Point(12, 12);
			this.pnlConfig.Name = "pnlConfig";
			this.pnlConfig.Size = new System.Drawing.Size(415, 101);
			this.pnlConfig.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Location = new System.Drawing.Point(12, 119);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(415, 36);
			this.panel2.TabIndex = 1;
			// 
			// btnCancel
			// 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(337, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOK
			// 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(256, 10);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmTaskConfig
			// 
            this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(436, 160);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.pnlConfig);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmTaskConfig";
			this.Text = "Export task configuration";
			this.Load += new System.EventHandler(this.frmTaskConfig_Load);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Constructor
        public frmTaskConfig(ZennoLin.Data.IExportTaskControl TaskControl)
			: base()
		{
            // Center form on the parent
            this.StartPosition = FormStartPosition.CenterParent;

			// Must run before pnlConfig is used below, since the designer code creates the panel.
			InitializeComponent();

            m_ExportTaskControl = TaskControl;
            
            // The editor fills the config panel.
            m_ExportTaskControl.TaskControl.Dock = DockStyle.Fill;
            pnlConfig.Controls.Add(m_ExportTaskControl.TaskControl);
		}
		#endregion

		#region OnControlOKClick
		private void btnOK_Click( object sender, System.EventArgs e )
		{
			// btnOK's DialogResult is OK, which would close the modal form after this handler.
			// Resetting it to None keeps the dialog open so the user can correct the input.
			if( !m_ExportTaskControl.IsValid() )
			{
				// Dont close the form
				this.DialogResult = DialogResult.None;
				return;
			}
            
			// Close the form
			Close();
		}
		#endregion

        /// <summary>
        /// Lets the editor adjust its layout once it sits inside the form, for example when
        /// switching to a read-only view.
        /// </summary>
        private void frmTaskConfig_Load(object sender, EventArgs e)
        {
            m_ExportTaskControl.OnLoad();
        }
	}
}
