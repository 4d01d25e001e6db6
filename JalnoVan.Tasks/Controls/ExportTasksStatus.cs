/*
 * Defines three numbered states, 0 to 2, for export-task status.
 */
namespace JalnoVan.Tasks.Controls
{
    public enum ExportTasksStatus
    {
        Paused = 0,
        RunningIdle = 1,
        RunningTask = 2,
    }
}
