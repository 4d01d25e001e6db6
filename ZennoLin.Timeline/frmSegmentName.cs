using System;
using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace ZennoLin.Timeline
{
    /// <summary>
    /// Renames a segment. Delete closes the dialog with OK and DeleteSegment set, and leaves the
    /// name as it was; Cancel changes nothing.
    /// </summary>
    public partial class frmSegmentName : XtraForm
    {
        private TimelineSegment m_Segment;
        private bool m_DeleteSegment;

        public frmSegmentName(TimelineSegment segment)
        {
            InitializeComponent();
            m_Segment = segment;
            txtName.Text = segment.Name;
        }

        public bool DeleteSegment
        {
            get { return m_DeleteSegment; }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            m_Segment.Name = txtName.Text;
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            m_DeleteSegment = true;
        }
    }
}
