/*
 * Lets the user set an export task's output directory by typing it or picking it in a folder
 * dialog. Assigning Task copies that task's OutputDir into the text box, IsValid rejects an empty
 * path with a message box, and ReadOnly turns all child controls on or off.
 */
using System;
using System.Windows.Forms;

using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    public partial class ucBrowseDir : UserControl, IExportTaskControl
    {
        public ucBrowseDir()
        {
            InitializeComponent();
        }

        private void btnFilesBrowser_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the current text unchanged.
            if (folderDlg.ShowDialog() != DialogResult.OK)
                return;

            txtFiles.Text = folderDlg.SelectedPath;
        }

        public string OutputDir
        {
            get { return txtFiles.Text; }
            set { txtFiles.Text = value; }
        }

        private IExportTask m_ExportTask;
        public IExportTask Task
        {
            get
            {
                return m_ExportTask;
            }
            set
            {
                m_ExportTask = value;
                // The value must not be null, since its OutputDir is read at once.
                OutputDir = m_ExportTask.OutputDir;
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
            // Only emptiness is checked, so a whitespace path passes.
            if (String.IsNullOrEmpty(OutputDir))
            {
                MessageBox.Show("Incorrect configuration! Please select output directory and try again!", "ZennoLin Player");
                return false;
            }
            return true;
        }

        private bool m_ReadOnly;

        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                m_ReadOnly = value;

                // Covers the label, text box and button alike.
                foreach (Control ctrl in Controls)
                    ctrl.Enabled = !m_ReadOnly;
            }
        }

        #region IExportTaskControl Members


        public void OnLoad()
        {
        }

        #endregion
    }
}
