/*
 * A two-step wizard dialog that creates an export task. The config panel first shows a
 * ucSelectTask page. Next reads the chosen IExportTask from that page, gives it the playlist
 * passed to the constructor, and swaps in the task's own settings control, relabelling Next as
 * Finish. Finish validates that control, has the task copy its values, sets OK and closes. Back
 * drops the task and its settings control and rebuilds the selection page with the previous task
 * type preselected. The caller reads the result through Task.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
	/// <summary>
	/// Summary description for frmAddTask.
	/// </summary>
	public class frmAddTask : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlConfig;
		private DevExpress.XtraEditors.SimpleButton btnBack;
		private DevExpress.XtraEditors.SimpleButton btnNext;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		/// <summary>
		/// The task chosen on the first page; null until Next is pressed, and reset to null by
		/// Back.
		/// </summary>
		private IExportTask m_Task;
		private bool m_ExportToOneClip;
		private Playlist m_ExportPlaylist;
		/// <summary>
		/// Settings page supplied by the chosen task; its TaskControl is what pnlConfig shows on
		/// the second page.
		/// </summary>
		private IExportTaskControl m_TaskControl;

		public frmAddTask(bool ExportToOneClip, Playlist ExportPlaylist)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_ExportToOneClip = ExportToOneClip;
			m_ExportPlaylist = ExportPlaylist;
			// The one-clip flag from the constructor is handed to the selection page here, and
			// again whenever Back rebuilds it.
			ucSelectTask select = new ucSelectTask(ExportToOneClip);
			pnlConfig.Controls.Add(select);
			select.Dock = DockStyle.Fill;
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnNext = new DevExpress.XtraEditors.SimpleButton();
			this.btnBack = new DevExpress.XtraEditors.SimpleButton();
			this.pnlConfig = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnNext);
			this.panel1.Controls.Add(this.btnBack);
			this.panel1.Location = new System.Drawing.Point(12, 154);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(415, 38);
			this.panel1.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(337, 12);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(256, 12);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 1;
			this.btnNext.Text = "Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnBack
			// 
			this.btnBack.Enabled = false;
			this.btnBack.Location = new System.Drawing.Point(175, 12);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(75, 23);
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "< Back";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// pnlConfig
			// 
			this.pnlConfig.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlConfig.Location = new System.Drawing.Point(12, 12);
			this.pnlConfig.Name = "pnlConfig";
			this.pnlConfig.Size = new System.Drawing.Size(415, 148);
			this.pnlConfig.TabIndex = 4;
			// 
			// frmAddTask
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(438, 197);
			this.Controls.Add(this.pnlConfig);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmAddTask";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Export Task";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events Handlers
		private void btnNext_Click(object sender, EventArgs e)
		{
			try
			{
				// The button caption doubles as the page state: "Finish" means the settings page
				// is showing.
				if (btnNext.Text == "Finish")
				{
					//Save settings
					if (m_TaskControl != null && m_Task != null)
					{
						if (m_TaskControl.IsValid())
						{
							// OK is set only once the values are applied, so a throw keeps the wizard
							// open.
							m_Task.UpdateValues(m_TaskControl);
							DialogResult = DialogResult.OK;
							m_TaskControl.TaskControl.Dispose();
						}
						else
							return;
					}
					Close();
					return;
				}
				// At this point the selection page is the only control in pnlConfig, so index 0 is
				// that page.
				m_Task = (pnlConfig.Controls[0] as ucSelectTask).ExportTask;
				if (m_Task == null)
				{
					MessageBox.Show("Unexpected error!");
					Close();
					return;
				}
				// The playlist is attached to the task before the task is asked for its settings
				// control.
				m_Task.ExportPlaylist = m_ExportPlaylist;
				// Controls.Clear does not dispose, so the task type page is disposed first.
				pnlConfig.Controls[0].Dispose();
				pnlConfig.Controls.Clear();
				// A leftover settings control is disposed here too.
				if (m_TaskControl != null && m_TaskControl.TaskControl != null)
					m_TaskControl.TaskControl.Dispose();
				m_TaskControl = m_Task.GetTaskControl();
				pnlConfig.Controls.Add(m_TaskControl.TaskControl);
				btnBack.Enabled = true;
				btnNext.Text = "Finish";
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "ZennoLin Player");
			}
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			try
			{
				// The type name is read before the task is dropped, so the rebuilt page can
				// preselect the same task type.
				string taskTypeName = m_Task.GetType().Name;
				m_Task = null;
				if (m_TaskControl != null && m_TaskControl.TaskControl != null)
					m_TaskControl.TaskControl.Dispose();
				m_TaskControl = null;
				// Clear does not dispose; the settings control was already disposed just above.
				pnlConfig.Controls.Clear();
				ucSelectTask task = new ucSelectTask(m_ExportToOneClip);
				pnlConfig.Controls.Add(task);
				task.Dock = DockStyle.Fill;
				task.SelectTaskType(taskTypeName);
				btnNext.Text = "Next >";
				btnBack.Enabled = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "ZennoLin Player");
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Disposes whichever page is currently shown before closing.
			pnlConfig.Controls[0].Dispose();
			pnlConfig.Controls.Clear();
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion Events Handlers

		#region Properties
		/// <summary>
		/// Set as soon as Next is pressed, but the settings-page values are copied into it only on
		/// Finish.
		/// </summary>
		public IExportTask Task
		{
			get
			{
				return m_Task;
			}
		}
		#endregion Properties


	}
}
