/*
 * Windows Forms editor bound to one export task, offering validation, a read-only mode and a load
 * hook.
 */
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms;
using System.ComponentModel;


namespace ZennoLin.Data {
    public interface IExportTaskControl {

        IExportTask Task { get; set; }
        Control TaskControl { get; }
        bool IsValid();
        bool ReadOnly { get; set; }

        void OnLoad();
    }
}
