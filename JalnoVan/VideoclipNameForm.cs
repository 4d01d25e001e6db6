using DevExpress.XtraEditors;

namespace JalnoVan
{
    /// <summary>
    /// Dialog that renames a clip; the caller reads and writes txtName.
    /// </summary>
    public partial class VideoclipNameForm : XtraForm
    {
        public VideoclipNameForm()
        {
            InitializeComponent();
        }
    }
}
