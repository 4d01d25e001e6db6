/*
 * Runs the export tasks one at a time and shows each as a child control of pnlItems. m_Status and
 * m_CurrentTask hold the run state; RunNextTask starts a task only from RunningIdle, and
 * ctrl_OnTaskCompleted returns to RunningIdle on the UI thread and starts the next. The Paused
 * setter, AddTask, restart and completion each call RunNextTask again. Every change to
 * ExportListManager.TaskList is saved at once. Panel child order is the reverse of list order, so
 * list position i sits at child index Count-1-i.
 */
using System;
using System.Windows.Forms;
using ZennoLin.Data;

namespace JalnoVan.Tasks.Controls
{
    /// <summary>
    /// The export queue: one ExportTaskControl per task of ExportListManager.TaskList, the first
    /// at the top. The tasks run one at a time in list order, each that is neither finished nor
    /// aborted, unless the list is paused.
    /// </summary>
    public partial class ExportTaskListControl : TaskGrouping
    {
        /// <summary>
        /// Takes the values RunningIdle, RunningTask or Paused; only RunningIdle lets RunNextTask
        /// start a task.
        /// </summary>
        private ExportTasksStatus m_Status = ExportTasksStatus.RunningIdle;
        /// <summary>
        /// The task RunNextTask last started, until its completion is handled; null when no task
        /// runs.
        /// </summary>
        private IExportTask m_CurrentTask;

        public ExportTaskListControl()
        {
            InitializeComponent();
        }

        public ExportTasksStatus Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// Pausing lets a running task end but starts no other.
        /// </summary>
        public bool Paused
        {
            get { return ExportListManager.TaskList.Paused; }
            set
            {
                ExportListManager.TaskList.Paused = value;
                ExportListManager.Save();
                // Unpausing while a task still runs gives RunningTask, so the RunNextTask call
                // below starts nothing until that task completes.
                if (value)
                    m_Status = ExportTasksStatus.Paused;
                else
                    m_Status = (m_CurrentTask != null) ? ExportTasksStatus.RunningTask : ExportTasksStatus.RunningIdle;
                btnPause.Text = value ? "Resume" : "Pause";
                RunNextTask();
            }
        }

        public void LoadTasks()
        {
            foreach (IExportTask task in ExportListManager.TaskList)
                ShowTask(task);
            // Sets the stored flag again so that m_Status, the button text and the first
            // RunNextTask follow it.
            Paused = ExportListManager.TaskList.Paused;
        }

        public void AddTask(IExportTask Task)
        {
            // The new task goes to the end of the list, so it runs after every waiting task.
            ExportListManager.TaskList.Add(Task);
            ExportListManager.Save();
            ShowTask(Task);
            RunNextTask();
        }

        private void ShowTask(IExportTask Task)
        {
            ExportTaskControl ctrl = new ExportTaskControl();
            ctrl.ExportTask = Task;
            ctrl.Padding = 3;
            ctrl.OnSelectNext += new OnSelectTaskHandler(ctrl_OnSelectNext);
            ctrl.OnSelectPrevious += new OnSelectTaskHandler(ctrl_OnSelectPrevious);
            ctrl.OnSelected += new OnSelectTaskHandler(ctrl_OnSelected);
            ctrl.OnRemove += new OnSelectTaskHandler(ctrl_OnRemove);
            ctrl.OnTaskCompleted += new EventHandler(ctrl_OnTaskCompleted);
            ctrl.OnTaskRestarted += new EventHandler(ctrl_OnTaskRestarted);
            ctrl.OnTaskClone += new EventHandler(ctrl_OnTaskClone);
            // The last control of the panel is placed topmost, so a task at the end of the list
            // goes first in the panel.
            pnlItems.Controls.Add(ctrl);
            pnlItems.Controls.SetChildIndex(ctrl, 0);
            RepositionControls();
        }

        private void RunNextTask()
        {
            // Covers both Paused and RunningTask, which keeps at most one task running.
            if (m_Status != ExportTasksStatus.RunningIdle)
                return;
            // Finds the first task in list order that is neither finished nor aborted; with none,
            // the status stays RunningIdle.
            foreach (IExportTask task in ExportListManager.TaskList)
            {
                if (!task.Finished && !task.Aborted)
                {
                    // Set before Execute, so a completion raised during Execute already matches
                    // m_CurrentTask.
                    m_CurrentTask = task;
                    m_Status = ExportTasksStatus.RunningTask;
                    task.Execute();
                    return;
                }
            }
        }

        private ExportTaskControl SelectedControl
        {
            get
            {
                foreach (ExportTaskControl ctrl in pnlItems.Controls)
                {
                    if (ctrl.Selected)
                        return ctrl;
                }
                return null;
            }
        }

        private void SelectNeighbour(Control Ctrl, int Step)
        {
            // Child indices run opposite to list order, so -1 is the next task in the list and +1
            // the previous one.
            int index = pnlItems.Controls.GetChildIndex(Ctrl) + Step;
            if (index >= 0 && index < pnlItems.Controls.Count)
                pnlItems.Controls[index].Focus();
        }

        /// <summary>
        /// Moves the selected task, if it waits, by Step places in the list (-1 is up).
        /// </summary>
        private void MoveSelected(int Step)
        {
            ExportTaskControl ctrl = SelectedControl;
            // Running and finished tasks keep their place; aborted and waiting ones can move.
            if (ctrl == null || ctrl.ExportTask.Running || ctrl.ExportTask.Finished)
                return;
            IExportTaskList list = ExportListManager.TaskList;
            int index = list.IndexOf(ctrl.ExportTask) + Step;
            if (index < 0 || index >= list.Count)
                return;
            list.Reorder(index, ctrl.ExportTask);
            ExportListManager.Save();
            // Maps the list position to the reversed child index: with 4 tasks, moving position 2
            // down gives index 3 and child index 0, the topmost control.
            pnlItems.Controls.SetChildIndex(ctrl, list.Count - 1 - index);
            RepositionControls();
        }

        #region Events Handlers
        private void ctrl_OnSelectNext(object sender, TaskSelectEventArgs args)
        {
            SelectNeighbour(args.Control, -1);
        }

        private void ctrl_OnSelectPrevious(object sender, TaskSelectEventArgs args)
        {
            SelectNeighbour(args.Control, 1);
        }

        private void ctrl_OnSelected(object sender, TaskSelectEventArgs args)
        {
            foreach (ExportTaskControl ctrl in pnlItems.Controls)
            {
                // Keeps a single selection across the panel.
                if (ctrl != args.Control)
                    ctrl.Selected = false;
            }
        }

        private void ctrl_OnRemove(object sender, TaskSelectEventArgs args)
        {
            ExportTaskControl ctrl = (ExportTaskControl)args.Control;
            ExportListManager.TaskList.Remove(ctrl.ExportTask);
            ExportListManager.Save();
            pnlItems.Controls.Remove(ctrl);
            ctrl.Dispose();
            RepositionControls();
        }

        /// <summary>
        /// Raised on the task's thread, and once more by Abort on this one.
        /// </summary>
        private void ctrl_OnTaskCompleted(object sender, EventArgs e)
        {
            // Completion can arrive on the task's thread, so the handler re-queues itself on the
            // UI thread before it touches any state.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ctrl_OnTaskCompleted), sender, e);
                return;
            }
            // Drops a second completion for the same task and any completion from a task that is
            // not current.
            if (((ExportTaskControl)sender).ExportTask != m_CurrentTask)
                return;
            m_CurrentTask = null;
            // When paused the status stays Paused, so the RunNextTask call after it starts
            // nothing.
            if (m_Status == ExportTasksStatus.RunningTask)
                m_Status = ExportTasksStatus.RunningIdle;
            RunNextTask();
        }

        private void ctrl_OnTaskRestarted(object sender, EventArgs e)
        {
            // Lets a restarted task run at once if the queue is idle.
            RunNextTask();
        }

        private void ctrl_OnTaskClone(object sender, EventArgs e)
        {
            // The clone goes through AddTask, so it is saved, shown at the top and run in its
            // turn.
            AddTask((IExportTask)((ExportTaskControl)sender).ExportTask.Clone());
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            Paused = !Paused;
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void ExportTaskListControl_Resize(object sender, EventArgs e)
        {
            // Lays out the task controls again for the new size.
            RepositionControls();
        }
        #endregion Events Handlers
    }
}
