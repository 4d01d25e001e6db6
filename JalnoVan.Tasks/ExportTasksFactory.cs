/*
 * Gives export tasks their own factory, typed by IExportTask and CExportTaskBuilder.
 */
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    public sealed class ExportTasksFactory : vpFactory<IExportTask, CExportTaskBuilder>
    {
    }
}
