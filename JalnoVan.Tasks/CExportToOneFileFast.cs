/*
 * Joins the time ranges of recorded clips into one WMV file per export unit without transcoding,
 * using an AppendWMVLib appender on a worker thread. Execute starts ExecuteThread, which asks a
 * CExportRun for the units, feeds each clip's cut list through LoadCutlist, checks that the stream
 * profiles match, then starts the appender and polls its progress. Abort sets a flag shared with
 * the polling loop and the run, then blocks on m_ThreadAbortEvent until the worker's finally block
 * signals it. CExportToOneFileFastBuilder describes the task and creates new instances.
 */
using System;
using System.Collections.Generic;
using ZennoLin.Data;
using System.Runtime.Serialization;
using JalnoVan.Tasks.Controls;
using System.Threading;
using AppendWMVLib;
using CompositePlayerLib;
using System.Windows.Forms;
using System.IO;

namespace JalnoVan.Tasks {
    [Serializable()]
    public partial class CExportToOneFileFast : CExportTaskBase {

        /// <summary>
        /// Set once at the end of every ExecuteThread run and waited on by Abort, so Abort returns
        /// only after the worker has finished its cleanup; being auto-reset, each Set releases one
        /// wait.
        /// </summary>
        private AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent( false );
        /// <summary>
        /// Written by Abort and by the profile check, read by the polling loop and, through the
        /// delegate given to CExportRun, by the run; cleared at the start of each run.
        /// </summary>
        private bool m_AbortExportThread = false;
        /// <summary>
        /// Message sent with each progress report from the appender; holds "Joining: " plus the
        /// unit's file name while a unit is joined.
        /// </summary>
        private string m_ExportText = string.Empty;

        private Thread m_Thread;

        #region CTOR & Serialisation
        public CExportToOneFileFast() {
            //form the description
            CreateDescription();
        }

        public CExportToOneFileFast( SerializationInfo info, StreamingContext context )
            : base( info, context ) {
            //form the descriptions
            CreateDescription();
        }
        #endregion

        /// <summary>
        /// Uses the file name only: an OutputFile of out\clip.wmv gives "Export to file (fast!):
        /// clip.wmv. ", and an empty OutputFile leaves the name blank.
        /// </summary>
        protected override void CreateDescription() {
            string fileName = "";
            if( OutputFile != "" ) {
                fileName = Path.GetFileName( OutputFile );
            }
            m_Description = string.Format( "Export to file (fast!): {0}. ", fileName );
        }

        #region TaskMethods

        public override IExportTaskControl GetTaskControl() {
            return new ucBrowseFile();
        }

        /// <summary>
        /// Only on OK is the new output file stored, the description rebuilt, the list saved and
        /// UpdateUI raised, and only then is true returned; any exception is shown in a message box
        /// and yields false.
        /// </summary>
        public override bool ShowConfig( bool ReadOnly ) {
            bool res = false;
            try {
                ucBrowseFile exportConfigControl = (ucBrowseFile)GetTaskControl();
                if( exportConfigControl != null ) {
                    exportConfigControl.Task = this;
                    exportConfigControl.ReadOnly = ReadOnly;
                }
                frmTaskConfig configForm = new frmTaskConfig( exportConfigControl );
                if( configForm.ShowDialog() == DialogResult.OK ) {
                    res = true;
                    OutputFile = exportConfigControl.OutputFile;
                    //form the descriptions
                    CreateDescription();
                    ExportListManager.Save();
                    FireUpdateUI();
                }
                if( configForm != null ) {
                    configForm.Dispose();
                }
                if( exportConfigControl != null ) {
                    exportConfigControl.Dispose();
                }

            } catch( Exception ex ) {
                MessageBox.Show( ex.Message, "ZennoLin Player" );
            }
            return res;
        }

        /// <summary>
        /// Any control other than a ucBrowseFile throws ArgumentException before anything is
        /// changed.
        /// </summary>
        public override void UpdateValues( IExportTaskControl TaskControl ) {
            if( !( TaskControl is ucBrowseFile ) ) {
                throw new ArgumentException();
            }
            OutputFile = ( (ucBrowseFile)TaskControl ).OutputFile;
            base.UpdateValues( TaskControl );
        }

        /// <summary>
        /// Runs the export on a new thread so the caller returns at once; an earlier worker that is
        /// still alive is aborted first and any exception from that is ignored.
        /// </summary>
        public override void Execute() {
            if( m_Thread != null && m_Thread.IsAlive ) {
                try {
                    m_Thread.Abort();
                } catch( Exception ) { }
            }
            m_Thread = new Thread( new ThreadStart( ExecuteThread ) );
            m_Thread.Name = "Execute Thread";
            m_Thread.Start();
        }

        /// <summary>
        /// Joins the clips' time ranges into each file of the run; clips whose streams do not
        /// match end the task with a message, as an aborted one.
        /// </summary>
        private void ExecuteThread() {
            // The running flag is set and the abort flag cleared before TaskStarted is raised, so
            // handlers see a running task.
            m_Running = true;
            m_AbortExportThread = false;
            FireTaskStarted();
            CExportRun run = new CExportRun( this, FireTaskProgress, delegate { return m_AbortExportThread; } );
            try {
                foreach( CExportUnit unit in run.GetUnits( ".wmv" ) ) {
                    WMVAppendClass appender = new WMVAppendClass();
                    appender.Open();
                    foreach( VideoClip clip in unit.Clips ) {
                        LoadCutlist( clip.ClipFiles, appender, clip.StarTime, clip.EndTime, clip.Directory );
                    }
                    // Profiles are compared after every clip of the unit is loaded; a mismatch
                    // marks the task aborted and the break below stops the loop, so no later unit
                    // is processed.
                    if( !appender.CompareProfiles() ) {
                        MessageBox.Show( "The clips do not have the same format and cannot be joined without transcoding.", "ZennoLin Player" );
                        m_AbortExportThread = true;
                        m_Aborted = true;
                    }
                    if( m_AbortExportThread ) {
                        break;
                    }
                    // The status handler is attached before Start so every status change is
                    // forwarded with the joining text.
                    appender.Configure( run.Begin( unit ) );
                    m_ExportText = "Joining: " + Path.GetFileName( unit.FileName );
                    appender.StatusChanged += new _IWMVAppendEvents_StatusChangedEventHandler( Exporter_StatusChanged );
                    appender.Start();
                    // Polls every 100 ms until the appender reports 100 or an abort is requested;
                    // Exit is called in both cases.
                    while( !m_AbortExportThread && appender.GetProgress() < 100 ) {
                        Thread.Sleep( 100 );
                    }
                    appender.Exit();
                }
            } catch( Exception ex ) {
                MessageBox.Show( ex.Message, "ZennoLin Player" );
            } finally {
                // Runs on success, abort and exception alike; the event is set last, so Abort
                // returns only after TaskCompleted has been raised.
                run.End();
                m_Running = false;
                FireTaskCompleted();
                m_ThreadAbortEvent.Set();
            }
        }

        /// <summary>
        /// The percentage is truncated to int, e.g. 42.7 becomes 42.
        /// </summary>
        void Exporter_StatusChanged( double Percents ) {
            FireTaskProgress( (int)Percents, m_ExportText );
        }

        /// <summary>
        /// Blocks the calling thread until the worker signals m_ThreadAbortEvent, then saves the
        /// list.
        /// </summary>
        public override void Abort() {
            m_AbortExportThread = true;
            m_Aborted = true;
            WaitHandle[] handles = { m_ThreadAbortEvent };
            WaitHandle.WaitAny( handles );
            ExportListManager.Save();
        }

        /// <summary>
        /// Playlist and profile are given their own Clone() results when present, then the copy is
        /// passed to CloneValues.
        /// </summary>
        public override object Clone() {
            CExportToOneFileFast task = new CExportToOneFileFast();
            if( ExportPlaylist != null ) {
                task.ExportPlaylist = (Playlist)ExportPlaylist.Clone();
            }
            if( ExportProfile != null ) {
                task.ExportProfile = (VideoExportProfile)ExportProfile.Clone();
            }
            CloneValues( task );
            return task;
        }

        #endregion  //TaskMethods

        #region Private methods
        /// <summary>
        /// Adds one content item per clip file that overlaps the window _startTime.._endTime, with
        /// start and end offsets in seconds inside that file, taking the list in order. E.g. window
        /// 10:00:30–10:02:00: file A 10:00–10:01 with Duration 60000 gives 30..60, then file B
        /// 10:01–10:03 gives 0..60 and ends the loop.
        /// </summary>
        public void LoadCutlist( List<VideoFileInfo> Cutlist, WMVAppendClass _appender, DateTime _startTime, DateTime _endTime, string _directory ) {
            int i = 0;
            foreach( VideoFileInfo Info in Cutlist ) {
                // Clips that start at or after the end of the window, and all after them, are left
                // out.
                if( Info.StartTime >= _endTime ) {
                    break;
                }
                // Files that end before the window starts are skipped and do not advance i.
                if( _startTime > Info.EndTime ) {
                    continue;
                }

                double startTime = 0;
                // The default end is the whole file: Duration / 1000 rounded to two places, e.g.
                // 60000 gives 60.0.
                double endTime = Math.Round( Info.Duration / 1000.0, 2 );

                //check whether we have to start from non-zero position of the clip
                if( i == 0 ) {
                    // Only the first file added can begin mid-file, offset by how far the window
                    // start lies after the file's start.
                    if( _startTime > Info.StartTime ) {
                        TimeSpan ts = _startTime.Subtract( Info.StartTime );
                        startTime = ts.TotalSeconds;
                    }

                }
                //check whether we have to endup with a non-zero position of the clip
                bool exitLoop = false;
                // The end offset is the start offset plus the seconds from the later of the window
                // start and the file start to the window end; e.g. file 10:00–10:05 with window
                // 10:01–10:03 gives 60..180.
                if( Info.EndTime > _endTime ) {
                    DateTime tempTime = _startTime;
                    if( Info.StartTime > _startTime ) {
                        tempTime = Info.StartTime;
                    }
                    endTime = startTime + _endTime.Subtract( tempTime ).TotalSeconds;
                    exitLoop = true;
                }

                AppendWMVLib.Content content = new AppendWMVLib.ContentClass();
                content.FileName = _directory + "\\" + Info.FileName;
                content.StartTime = startTime;
                content.EndTime = endTime;
                _appender.AddContent( content );
                i++;
                if( exitLoop ) {
                    break;
                }
            }
        }



        #endregion

    }

    public class CExportToOneFileFastBuilder : CExportTaskBuilder {

        #region CExportTaskBuilder implementation

        public override CExportTaskDescriptor TaskDescriptor {
            get {
                CExportTaskDescriptor descriptor = new CExportTaskDescriptor();
                descriptor.Description = "Makes one file from all of the clips without transcoding. Fast but may have some artifacts on the start.";
                descriptor.DisplayName = "Export to one file (fast!)";
                descriptor.ExportOneClip = true;
                descriptor.Type = typeof( CExportToOneFileFast ).Name;
                return descriptor;
            }
        }

        public override IExportTask Build() {
            return new CExportToOneFileFast();
        }

        /// <summary>
        /// The constructor values are ignored; both overloads return a new default task.
        /// </summary>
        public override IExportTask Build( object[] constructorValues ) {
            return new CExportToOneFileFast();
        }

        #endregion

    }

}
