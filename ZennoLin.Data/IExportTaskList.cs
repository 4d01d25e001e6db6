/*
 * Ordered export task list that can be saved, reordered and paused.
 */
using System.Collections.Generic;

namespace ZennoLin.Data {
    public interface IExportTaskList:IList<IExportTask> {

        void Save();
        void Reorder(int NewIndex, IExportTask Task);
        bool Paused  { get; set; }
    }


}
