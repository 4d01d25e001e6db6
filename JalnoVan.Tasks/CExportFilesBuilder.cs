/*
 * Registers CExportFiles with the export task factory. The descriptor gives its display name,
 * description, single-clip flag and type name, and both Build overloads return a new task with
 * default settings.
 */
using System;
using System.Windows.Forms;
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    public class CExportFilesBuilder : CExportTaskBuilder
    {
        public override CExportTaskDescriptor TaskDescriptor
        {
            get
            {
                CExportTaskDescriptor desc = new CExportTaskDescriptor();
                desc.Description = "Copies all files that are relevant to the period.";
                desc.DisplayName = "Export files";
                desc.ExportOneClip = true;
                desc.Type = typeof(CExportFiles).Name;
                return desc;
            }
        }

        public override IExportTask Build()
        {
            return new CExportFiles();
        }

        public override IExportTask Build( object[] constructorValues )
        {
            return new CExportFiles();
        }
    }
}
