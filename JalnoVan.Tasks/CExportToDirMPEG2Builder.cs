/*
 * Registers CExportToDirMPEG2 with the export task factory. The descriptor presents it as a
 * clip-by-clip transcoding export with a selectable profile and clears the single-clip flag. Both
 * Build overloads return a new task with default settings.
 */
using System;
using System.Windows.Forms;
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    public class CExportToDirMPEG2Builder : CExportTaskBuilder
    {
        public override CExportTaskDescriptor TaskDescriptor
        {
            get
            {
                CExportTaskDescriptor desc = new CExportTaskDescriptor();
                desc.Description = "Exports the playlist clip by clip, using " +
                    "transcoder with a selectable profile, to DVD compatible MPEG2 file.";
                desc.DisplayName = "Export to directory (MPEG2)";
                desc.ExportOneClip = false;
                desc.Type = typeof(CExportToDirMPEG2).Name;
                return desc;
            }
        }

        public override IExportTask Build()
        {
            return new CExportToDirMPEG2();
        }

        public override IExportTask Build( object[] constructorValues )
        {
            return new CExportToDirMPEG2();
        }
    }
}
