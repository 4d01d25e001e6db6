/*
 * Shows one export task as a selectable row in a list: a description label, a progress bar and
 * four buttons whose captions and visibility follow the task's state. Setting ExportTask
 * subscribes to the task's events; progress reports from any thread are posted to the UI thread,
 * and start and completion post SetupControls there. Focus, clicks and the arrow and Delete keys
 * on the row or any child are turned into the control's own events, which the containing list
 * handles for selection, navigation, removal, restart and cloning. Dispose calls DeregisterEvents
 * to unhook both the task and the input handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using ZennoLin.Data;
using AppendWMVLib;
using CompositePlayerLib;

namespace JalnoVan.Tasks.Controls {

    public partial class ExportTaskControl : TaskBase {

        #region Fields
        /// <summary>
        /// Export task that this control represents.
        /// </summary>
        private IExportTask m_ExportTask;


        #endregion   //Fields

        #region Events

        #region OnSelectNext

        /// <summary>
        /// Backs OnSelectNext and is raised when the Down key is released.
        /// </summary>
        private OnSelectTaskHandler onSelectDown;
        public event OnSelectTaskHandler OnSelectNext {
            add {
                // Every event accessor locks on the control itself around the delegate change.
                lock (this) {
                    this.onSelectDown += value;
                }
            }
            remove {
                lock (this) {
                    this.onSelectDown -= value;
                }
            }
        }
        #endregion  //OnSelectNext

        #region OnSelectPrevious

        /// <summary>
        /// Backs OnSelectPrevious and is raised when the Up key is released.
        /// </summary>
        private OnSelectTaskHandler onSelectUp;
        public event OnSelectTaskHandler OnSelectPrevious {
            add {
                lock (this) {
                    this.onSelectUp += value;
                }
            }
            remove {
                lock (this) {
                    this.onSelectUp -= value;
                }
            }
        }
        #endregion  //OnSelectPrevious

        #region OnRemove

        /// <summary>
        /// Raised by the Delete key or the Remove button, and in either case only while the task is
        /// not running.
        /// </summary>
        private OnSelectTaskHandler onRemove;
        public event OnSelectTaskHandler OnRemove {
            add {
                lock (this) {
                    this.onRemove += value;
                }
            }
            remove {
                lock (this) {
                    this.onRemove -= value;
                }
            }
        }
        #endregion  //OnRemove

        #region OnSelected

        /// <summary>
        /// Raised each time Selected is set to true, which focus on the row or any child causes.
        /// </summary>
        private OnSelectTaskHandler onSelected;
        public event OnSelectTaskHandler OnSelected {
            add {
                lock (this) {
                    this.onSelected += value;
                }
            }
            remove {
                lock (this) {
                    this.onSelected -= value;
                }
            }
        }
        #endregion  //OnSelected

        #region OnTaskCompleted

        /// <summary>
        /// Raised from the task's TaskCompleted handler on whichever thread the task raises it; for
        /// CExportToOneFileFast that is its worker thread, so handlers must marshal to the UI
        /// themselves.
        /// </summary>
        private EventHandler onTaskCompleted;
        public event EventHandler OnTaskCompleted {
            add {
                lock (this) {
                    this.onTaskCompleted += value;
                }
            }
            remove {
                lock (this) {
                    this.onTaskCompleted -= value;
                }
            }
        }
        #endregion //OnTaskCompleted

        #region OnTaskRestarted

        /// <summary>
        /// Raised by the Restart button after the task's Aborted flag is cleared and the list
        /// saved.
        /// </summary>
        private EventHandler onTaskRestarted;

        public event EventHandler OnTaskRestarted {
            add {
                lock (this) {
                    this.onTaskRestarted += value;
                }
            }
            remove {
                lock (this) {
                    this.onTaskRestarted -= value;
                }
            }
        }
        #endregion //OnTaskRestarted

        #region OnTaskClone

        /// <summary>
        /// Raised by the Repeat button of a finished task; the control creates no copy itself.
        /// </summary>
        private EventHandler onTaskClone;

        public event EventHandler OnTaskClone {
            add {
                lock (this) {
                    this.onTaskClone += value;
                }
            }
            remove {
                lock (this) {
                    this.onTaskClone -= value;
                }
            }
        }
        #endregion //OnTaskClone

        #endregion  //Events

        #region Initialization and deinitialization
        /// <summary>
        /// RegisterEvents must follow InitializeComponent because it walks the Controls collection
        /// that InitializeComponent fills.
        /// </summary>
        public ExportTaskControl() {
            InitializeComponent();
            RegisterEvents();
        }
        #endregion //Initialization and Deinitialization

        #region Properties
        #region ExportTask
        /// <summary>
        /// Export task that this control represents.
        /// </summary>
        [Browsable( false )]
        public IExportTask ExportTask {
            get {
                return m_ExportTask;
            }
            // The value is used at once, so it must not be null; the task is stored before
            // SetupControls, which reads it through ExportTask.
            set {
                m_ExportTask = value;
                m_ExportTask.TaskCompleted += new EventHandler( m_ExportTask_TaskCompleted );
                m_ExportTask.TaskProgress += new TaskProgressHandler( m_ExportTask_TaskProgress );
                m_ExportTask.UpdateUI += new EventHandler( m_ExportTask_UpdateUI );
                m_ExportTask.TaskStarted += new EventHandler( m_ExportTask_TaskStarted );
                // FrameProcess is subscribed here and DeregisterEvents unsubscribes it, so the task
                // stops calling this control's frame handler after disposal.
                m_ExportTask.FrameProcess += new FrameProcessHandler( m_ExportTask_FrameProcess );
                this.lblDescription.Text = m_ExportTask.Description;
                // A finished task shows a full bar and an aborted one an empty bar; a task that is
                // neither keeps the designer's "Waiting for start".
                if( m_ExportTask.Finished ) {
                    this.Progress.Position = 100;
                    Progress.Text = "Task Finished";
                } else if( m_ExportTask.Aborted ) {
                    Progress.Position = 0;
                    Progress.Text = "Task Aborted";
                }

                SetupControls();
            }
        }
        #endregion  //ExportTask
        #region Selected
        /// <summary>
        /// Setting false only passes the value to the base; onSelected is not raised.
        /// </summary>
        public override bool Selected {
            get {
                return base.Selected;
            }
            set {
                base.Selected = value;
                if( value ) {
                    if( onSelected != null ) {
                        onSelected( this, new TaskSelectEventArgs( this ) );
                    }
                }
            }
        }
        #endregion  //Selected
        #endregion  //Properties

        #region Event Handles
        /// <summary>
        /// Registers event handlers for the form.
        /// </summary>
        private void RegisterEvents() {
            // The same focus, key and click handlers go on every child, so clicking or focusing a
            // button selects the whole row; only the children present at this point are hooked.
            this.GotFocus += new EventHandler( this.ExportTaskControl_GotFocus );
            this.LostFocus += new EventHandler( this.ExportTaskControl_LostFocus );
            this.KeyDown += new KeyEventHandler( this.ExportTaskControl_KeyDown );
            this.KeyUp += new KeyEventHandler( this.ExportTaskControl_KeyUp );
            this.Click += new EventHandler( ExportTaskControl_Click );
            this.MouseDown += new MouseEventHandler( ExportTaskControl_MouseDown );
            foreach( Control childControl in this.Controls ) {
                childControl.GotFocus += new EventHandler( this.ExportTaskControl_GotFocus );
                childControl.LostFocus += new EventHandler( this.ExportTaskControl_LostFocus );
                childControl.KeyDown += new KeyEventHandler( this.ExportTaskControl_KeyDown );
                childControl.KeyUp += new KeyEventHandler( this.ExportTaskControl_KeyUp );
                childControl.Click += new EventHandler( ExportTaskControl_Click );
                childControl.MouseMove += new MouseEventHandler( ExportTaskControl_MouseMove );
                // Children take no tab stops, so keyboard focus stays with the row.
                childControl.TabStop = false;
            }
        }
        /// <summary>
        /// Deregisters event handlers for the form.
        /// </summary>
        private void DeregisterEvents() {
            // Called from Dispose only when components is non-null; the task handlers are removed
            // only if a task was assigned.
            if( m_ExportTask != null ) {
                m_ExportTask.TaskCompleted -= new EventHandler( m_ExportTask_TaskCompleted );
                m_ExportTask.TaskProgress -= new TaskProgressHandler( m_ExportTask_TaskProgress );
                m_ExportTask.UpdateUI -= new EventHandler( m_ExportTask_UpdateUI );
                m_ExportTask.TaskStarted -= new EventHandler( m_ExportTask_TaskStarted );
                m_ExportTask.FrameProcess -= new FrameProcessHandler( m_ExportTask_FrameProcess );
            }

            this.GotFocus -= new EventHandler( this.ExportTaskControl_GotFocus );
            this.LostFocus -= new EventHandler( this.ExportTaskControl_LostFocus );
            this.KeyDown -= new KeyEventHandler( this.ExportTaskControl_KeyDown );
            this.KeyUp -= new KeyEventHandler( this.ExportTaskControl_KeyUp );
            this.Click -= new EventHandler( ExportTaskControl_Click );
            this.MouseDown -= new MouseEventHandler( ExportTaskControl_MouseDown );
            foreach( Control childControl in this.Controls ) {
                childControl.GotFocus -= new EventHandler( this.ExportTaskControl_GotFocus );
                childControl.LostFocus -= new EventHandler( this.ExportTaskControl_LostFocus );
                childControl.KeyDown -= new KeyEventHandler( this.ExportTaskControl_KeyDown );
                childControl.KeyUp -= new KeyEventHandler( this.ExportTaskControl_KeyUp );
                childControl.Click -= new EventHandler( ExportTaskControl_Click );
                childControl.MouseMove -= new MouseEventHandler( ExportTaskControl_MouseMove );
            }
        }

        /// <summary>
        /// Finished is checked before Running and Aborted, so a finished task always shows Repeat,
        /// Info and Folder. A running one shows Abort and Info, an aborted one Restart and Config,
        /// both without Folder; a task not yet run hides Abort and Folder. The Remove button is
        /// never changed here.
        /// </summary>
        private void SetupControls() {
            toolTip1.SetToolTip( this.btnRemove, "Remove task from the list." );
            toolTip1.SetToolTip( this.btnFolder, "Open the containing folder." );
            if( ExportTask.Finished ) {
                this.btnAbort.Visible = true;
                this.btnAbort.Text = "Repeat";
                toolTip1.SetToolTip( this.btnAbort, "Repeat this task as a new task." );
                this.btnConfig.Visible = true;
                this.btnConfig.Text = "Info";
                toolTip1.SetToolTip( this.btnConfig, "Show information about this task." );
                this.btnFolder.Visible = true;
            } else {
                if( ExportTask.Running ) {
                    this.btnConfig.Visible = true;
                    this.btnConfig.Text = "Info";
                    toolTip1.SetToolTip( this.btnConfig, "Show information about this task." );
                    this.btnAbort.Visible = true;
                    this.btnAbort.Text = "Abort";
                    toolTip1.SetToolTip( this.btnAbort, "Aborts the current task." );
                    this.btnFolder.Visible = false;
                } else {
                    if( ExportTask.Aborted ) {
                        this.btnConfig.Visible = true;
                        this.btnConfig.Text = "Config";
                        toolTip1.SetToolTip( this.btnConfig, "Shows task configuration dialog." );
                        this.btnAbort.Visible = true;
                        this.btnAbort.Text = "Restart";
                        toolTip1.SetToolTip( this.btnAbort, "Restart this task." );
                        this.btnFolder.Visible = false;
                    } else {
                        // In the not-yet-run state btnConfig's visibility is not set and keeps
                        // whatever value it had.
                        btnAbort.Visible = false;
                        btnFolder.Visible = false;
                        this.btnConfig.Text = "Config";
                        toolTip1.SetToolTip( this.btnConfig, "Shows task configuration dialog." );
                        btnAbort.Text = "Abort";
                        toolTip1.SetToolTip( this.btnAbort, "Aborts the current task." );
                    }
                }
            }
        }

        #region Mouse & Keyboard Events
        /// <summary>
        /// Focusing the row raises GotFocus, which sets Selected and so raises OnSelected.
        /// </summary>
        private void ExportTaskControl_MouseDown( object sender, MouseEventArgs e ) {
            this.Focus();
        }

        private void ExportTaskControl_Click( object sender, EventArgs e ) {
            this.Focus();
        }

        private void ExportTaskControl_KeyUp( object sender, KeyEventArgs e ) {
            // Up returns at once so only one navigation event is raised per key release.
            if( e.KeyCode == Keys.Up ) {
                if( onSelectUp != null ) {
                    onSelectUp( this, new TaskSelectEventArgs( this ) );
                }
                return;
            }
            if( e.KeyCode == Keys.Down ) {
                if( onSelectDown != null ) {
                    onSelectDown( this, new TaskSelectEventArgs( this ) );
                }
            }
        }

        private void ExportTaskControl_KeyDown( object sender, KeyEventArgs e ) {
            // Delete removes only the selected item; because focus sets Selected, this check
            // normally passes whenever the key event arrives. Like the remove button, it leaves a
            // running task.
            if( !this.Selected )
                return;
            // Delete is handled on key down, while the arrows are handled on key up.
            if( e.KeyCode == Keys.Delete && !ExportTask.Running ) {
                if( onRemove != null ) {
                    onRemove( this, new TaskSelectEventArgs( this ) );
                }
            }
        }

        private void ExportTaskControl_LostFocus( object sender, EventArgs e ) {
        }

        /// <summary>
        /// Fires for the row and for each child, so focus anywhere inside marks the row selected.
        /// </summary>
        private void ExportTaskControl_GotFocus( object sender, EventArgs e ) {
            this.Selected = true;
        }
        private void btnRemove_Click( object sender, EventArgs e ) {
            // A running task cannot be removed with the button, nor with the Delete key in
            // KeyDown.
            if( ExportTask.Running )
                return;
            if( onRemove != null ) {
                onRemove( this, new TaskSelectEventArgs( this ) );
            }
        }

        /// <summary>
        /// A running or finished task opens its configuration read-only; otherwise it can be
        /// edited.
        /// </summary>
        private void btnConfig_Click( object sender, EventArgs e ) {
            try {
                if( ExportTask.Running || ExportTask.Finished ) {
                    if( ExportTask != null ) {
                        this.ExportTask.ShowConfig( true );
                    }
                } else {
                    if( ExportTask != null ) {
                        this.ExportTask.ShowConfig( false );
                    }
                }
            } catch( Exception ex ) {
                MessageBox.Show( ex.Message, "ZennoLin Player" );
            }
        }

        private void btnFolder_Click( object sender, EventArgs e ) {
            // The output folder wins when set; the path is quoted so spaces survive the explorer
            // command line.
            if( !string.IsNullOrEmpty( this.ExportTask.OutputDir ) ) {
                System.Diagnostics.Process.Start( "explorer.exe", "\"" + this.ExportTask.OutputDir + "\"" );
                return;
            }
            if( !string.IsNullOrEmpty( this.ExportTask.OutputFile ) ) {
                // explorer opens the output file with the shell's default program for its type.
                System.Diagnostics.Process.Start( "explorer.exe", "\"" + this.ExportTask.OutputFile + "\"" );
            }
        }

        private void ExportTaskControl_MouseMove( object sender, MouseEventArgs e ) {
        }

        /// <summary>
        /// The button's action follows the same state order as its caption. Running: only a Yes
        /// answer aborts, under a wait cursor, since Abort blocks until the worker ends. Not
        /// running and aborted: the flag is cleared, the list saved and OnTaskRestarted raised.
        /// Finished: OnTaskClone is raised. In every case the buttons are then refreshed.
        /// </summary>
        private void btnAbort_Click( object sender, EventArgs e ) {
            if( ExportTask.Running ) {
                if( MessageBox.Show( "Are you sure you want to abort current task?", "ZennoLin Player", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question ) == DialogResult.Yes ) {
                    if( this.ParentForm != null ) {
                        this.ParentForm.Cursor = Cursors.WaitCursor;
                    }
                    ExportTask.Abort();
                    if( this.ParentForm != null ) {
                        this.ParentForm.Cursor = Cursors.Arrow;
                    }
                }
            } else {
                if( ExportTask.Aborted ) {
                    ExportTask.Aborted = false;
                    ExportListManager.Save();
                    if( onTaskRestarted != null ) {
                        onTaskRestarted( this, EventArgs.Empty );
                    }

                } else {
                    if( ExportTask.Finished ) {
                        if( onTaskClone != null ) {
                            onTaskClone( this, EventArgs.Empty );
                        }
                    }
                }
            }
            SetupControls();
        }

        #endregion  //Mouse & Keyboard Events

        #region TaskEvents

        /// <summary>
        /// Runs on the thread that raises UpdateUI; ShowConfig raises it after its dialog closes.
        /// </summary>
        private void m_ExportTask_UpdateUI( object sender, EventArgs e ) {
            this.lblDescription.Text = m_ExportTask.Description;
        }
        /// <summary>
        /// Lets the progress handler re-post itself to the UI thread with the same arguments.
        /// </summary>
        private delegate void ProgressInvoker( object sender, CTaskProgressEventArgs args );

        private void m_ExportTask_TaskProgress( object sender, CTaskProgressEventArgs args ) {
            // Off the UI thread the call is queued with BeginInvoke and returns without waiting,
            // so the task's thread is not blocked; the queued call then updates the bar.
            if( this.InvokeRequired ) {
                this.BeginInvoke( new ProgressInvoker( m_ExportTask_TaskProgress ), sender, args );
                return;
            }
            this.Progress.Text = args.Message;
            this.Progress.Position = args.Percents;
        }

        private void m_ExportTask_TaskCompleted( object sender, EventArgs e ) {
            if( onTaskCompleted != null ) {
                onTaskCompleted( this, EventArgs.Empty );
            }
            // SetupControls is posted to the UI thread because this handler can run on the task's
            // thread; OnTaskCompleted is raised before the buttons change.
            this.BeginInvoke( new MethodInvoker( SetupControls ) );
        }

        private void m_ExportTask_TaskStarted( object sender, EventArgs e ) {
            // Posted to the UI thread for the same reason as in the completion handler.
            this.BeginInvoke( new MethodInvoker( SetupControls ) );
        }

        private void m_ExportTask_FrameProcess( object sender, FrameProcessArgs args ) {
            // Draws the play position onto each frame. The matrix flips y and the translation adds
            // the frame height, so a point at y maps to Height − y; e.g. on a 480-row frame the
            // text at (10,10) lands at row 470, drawn upside down.
            Graphics g = Graphics.FromImage( args.FrameImage );
            System.Drawing.Drawing2D.Matrix myMatrix = new System.Drawing.Drawing2D.Matrix( 1, 0, 0, -1, 0, 0 );
            // The Font, the Matrix and the Graphics of each frame are released even if drawing
            // throws.
            Font font = new Font( "Verdana", 15 );
            try {
                myMatrix.Translate( 0, args.FrameImage.Height, System.Drawing.Drawing2D.MatrixOrder.Append );
                g.Transform = myMatrix;
                g.DrawString( args.PlayPosition.ToString(), font, Brushes.Green, new PointF( 10, 10 ) );
            } finally {
                font.Dispose();
                myMatrix.Dispose();
                g.Dispose();
                g = null;
            }
        }

        #endregion  //TaskEvents

        #endregion  //Event Handles
    }
}
