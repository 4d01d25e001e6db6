/*
 * A panel for picking an export output file: its button opens a save dialog limited to .wmv files
 * and puts the chosen path in the text box, whose text is the OutputFile value itself. Through
 * IExportTaskControl a caller assigns a task, which seeds the path, then calls IsValid and can
 * lock editing with ReadOnly.
 */
using System;
using ZennoLin.Data;
using System.Windows.Forms;

namespace JalnoVan.Tasks
{
    public partial class ucBrowseFile : UserControl, IExportTaskControl
    {
        IExportTask m_ExportTask;
        bool m_ReadOnly;

        public ucBrowseFile()
        {
            this.InitializeComponent();
            this.saveDlg.Filter = "Windows Media|*.wmv";
        }

        private void btnFilesBrowser_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the current path as it was.
            if (saveDlg.ShowDialog() != DialogResult.OK)
                return;

            this.txtFiles.Text = saveDlg.FileName;
        }

        public string OutputFile
        {
            get { return txtFiles.Text; }
            set { txtFiles.Text = value; }
        }

        #region IExportTaskControl Members

        public IExportTask Task
        {
            get { return m_ExportTask; }
            // Needs a non-null task, because its OutputFile is read at once to fill the text box.
            set
            {
                m_ExportTask = value;
                this.OutputFile = m_ExportTask.OutputFile;
            }
        }

        public Control TaskControl
        {
            get {  return this; }
        }

        public bool IsValid()
        {
            // A null or empty path fails and shows a message box; any other text passes, even if
            // it names no real file.
            if (string.IsNullOrEmpty(OutputFile))
            {
                MessageBox.Show("Incorrect configuration! Please select output file and try again!", "ZennoLin Player");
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
                // Only direct children are toggled, that is the button, label and text box.
                foreach (Control c in this.Controls)
                    c.Enabled = !m_ReadOnly;
            }
        }

        public void OnLoad()
        {
        }

        #endregion
    }
}
