/*
 * A user control that lets the user pick an export task type from a drop-down and get a new task
 * of that type. The constructor fills the list with builders from the factory, keeping only
 * single-clip builders when asked. Each selection change shows the chosen builder's description.
 * ExportTask builds a task from whichever builder is selected, and SelectTaskType moves the
 * selection by the builder's Type string.
 */
namespace JalnoVan.Tasks
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZennoLin.Data;
    using DevExpress.XtraEditors;
    public class ucSelectTask : System.Windows.Forms.UserControl
    {
        // Fields
        private IContainer components;
        private ComboBox cmbExportTypes;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private Label lblDescription;

        // Methods
        public ucSelectTask(bool ExportOneClip)
        {
            this.InitializeComponent();
            // Clearing first ensures the list holds only the builder objects added below.
            this.cmbExportTypes.Items.Clear();
            // Items stay builder objects, so the later casts work; the drop-down shows each
            // builder's DisplayName value.
            this.cmbExportTypes.DisplayMember = "DisplayName";
            foreach (CExportTaskBuilder builder in vpFactory<IExportTask, CExportTaskBuilder>.Factory.GetAllBuilders())
            {
                // When true, only builders whose descriptor supports a single clip are listed.
                if (ExportOneClip)
                {
                    if (builder.TaskDescriptor.ExportOneClip)
                    {
                        this.cmbExportTypes.Items.Add(builder);
                    }
                }
                else
                {
                    this.cmbExportTypes.Items.Add(builder);
                }
            }
            if (this.cmbExportTypes.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the description
                // label, so this must follow InitializeComponent's event hookup. With no builders
                // nothing is selected and the label keeps its designer text.
                this.cmbExportTypes.SelectedIndex = 0;
            }
        }

        private void cmbExportTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbExportTypes.SelectedItem != null)
            {
                // This cast holds because the constructor adds only CExportTaskBuilder objects to
                // the list.
                CExportTaskBuilder selectedItem = (CExportTaskBuilder) this.cmbExportTypes.SelectedItem;
                this.lblDescription.Text = selectedItem.TaskDescriptor.Description;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This wires SelectedIndexChanged, which the constructor relies on. The DropDownList style
        /// blocks typed text, so SelectedItem is either a listed builder or null.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbExportTypes = new System.Windows.Forms.ComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lblDescription = new System.Windows.Forms.Label();
            base.SuspendLayout();
            this.cmbExportTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExportTypes.FormattingEnabled = true;
            this.cmbExportTypes.Location = new System.Drawing.Point(6, 25);
            this.cmbExportTypes.Name = "cmbExportTypes";
            this.cmbExportTypes.Size = new System.Drawing.Size(255, 21);
            this.cmbExportTypes.TabIndex = 4;
            this.cmbExportTypes.SelectedIndexChanged += new System.EventHandler(this.cmbExportTypes_SelectedIndexChanged);
            this.labelControl1.Location = new System.Drawing.Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(93, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Select export type:";
            this.labelControl2.Location = new System.Drawing.Point(6, 59);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(57, 13);
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = "Description:";
            this.lblDescription.Location = new System.Drawing.Point(3, 75);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(409, 51);
            this.lblDescription.TabIndex = 9;
            this.lblDescription.Text = "label1";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            base.Controls.Add(this.lblDescription);
            base.Controls.Add(this.labelControl2);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.cmbExportTypes);
            base.Name = "ucSelectTask";
            base.Size = new System.Drawing.Size(415, 136);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        // Properties
        public IExportTask ExportTask
        {
            get
            {
                IExportTask task = null;
                if (this.cmbExportTypes.SelectedItem != null)
                {
                    CExportTaskBuilder selectedItem = (CExportTaskBuilder) this.cmbExportTypes.SelectedItem;
                    // Every read of this property builds a new task. It returns null when nothing
                    // is selected.
                    task = selectedItem.Build();
                }
                return task;
            }
        }

        //Methods

        public void SelectTaskType(string TaskName)
        {
            for (int i = 0; i < this.cmbExportTypes.Items.Count; i++)
            {
                // The match is an exact, case-sensitive string comparison and the first match
                // wins. With no match the current selection stays as it is.
                if (((CExportTaskBuilder)this.cmbExportTypes.Items[i]).Type == TaskName)
                {
                    // Setting the index raises SelectedIndexChanged, which also updates the
                    // description label.
                    this.cmbExportTypes.SelectedIndex = i;
                    break;
                }
            }
        }
    }
}
