/*
 * Stacks the ExportTaskControl children of pnlItems vertically in a double-buffered control and
 * sets the panel's height to fit them; RepositionControls does this layout and can be overridden.
 */
using System.Windows.Forms;

namespace JalnoVan.Tasks.Controls
{
    public partial class TaskGrouping : TaskBase
    {
        public TaskGrouping()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        public virtual void RepositionControls()
        {
            if (pnlItems != null)
            {
                int heightSum = 0;
                if (pnlItems.Controls.Count > 0)
                {
                    // Walks from the last child to the first, so the last control in the
                    // collection is placed at the top.
                    for (int i = pnlItems.Controls.Count - 1; i >= 0; i--)
                    {
                        Control ctrl = pnlItems.Controls[i];
                        ExportTaskControl exportCtrl = ctrl as ExportTaskControl;
                        if (exportCtrl != null)
                        {
                            exportCtrl.Left = exportCtrl.Padding;
                            // With Padding 4 and Height 30, the first control goes to Top 4 (sum
                            // 34) and the next to Top 38 (sum 68).
                            exportCtrl.Top = heightSum + exportCtrl.Padding;
                            heightSum += exportCtrl.Height + exportCtrl.Padding;
                            exportCtrl.Width = Width - 2 * exportCtrl.Padding - 21;
                        }
                    }
                }
                // Children of other types are skipped and add no height, and no padding is left
                // below the last stacked control.
                pnlItems.Height = heightSum;
            }
        }
    }
}
