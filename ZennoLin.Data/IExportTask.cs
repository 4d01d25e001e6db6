/*
 * Describes a cloneable export job that renders a playlist with a video profile into an output
 * directory and file. It is run through Execute or stopped with Abort, and exposes finished,
 * running and aborted flags. It raises progress, per-frame and lifecycle events.
 */
using System;

namespace ZennoLin.Data {
    public interface IExportTask : ICloneable {
        Playlist ExportPlaylist { get; set; }
        string OutputDir { get; set; }
        string OutputFile { get; set; }
        VideoExportProfile ExportProfile { get; set; }
        /// <summary>
        /// Pairs with UpdateValues, which takes such an editing control back so the task can apply
        /// its values.
        /// </summary>
        IExportTaskControl GetTaskControl();
        void UpdateValues(IExportTaskControl TaskControl);
        string Description { get; set; }

        bool Finished { get; set; }
        bool Running { get;  }
        bool Aborted { get; set; }
        bool ShowConfig(bool ReadOnly);

        void Execute();
        void Abort();

        event TaskProgressHandler TaskProgress;
        event EventHandler TaskCompleted;
        event EventHandler UpdateUI;
        event EventHandler TaskStarted;
        event FrameProcessHandler FrameProcess;

    }
    public delegate void FrameProcessHandler(object sender, FrameProcessArgs args);

    public delegate void TaskProgressHandler(object sender, CTaskProgressEventArgs args);
}
