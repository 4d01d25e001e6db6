/*
 * Copies the source files of each playlist clip marked for export into one output directory on a
 * worker thread, reporting progress and deleting the copies when the run is aborted or fails.
 * Execute starts ExecuteThread. ExecuteThread gathers source paths with GetCutlistFiles, builds a
 * parallel list of destination names, sums the sizes with GetFileSize and copies each file through
 * CCopyClass.CopyFileEx, with Progress as the callback. Progress and ExecuteThread share the byte
 * counters and the abort flag. Abort sets that flag, then blocks on m_ThreadAbortEvent, which
 * ExecuteThread sets as its last step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZennoLin.Data;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Threading;
using System.IO;

namespace JalnoVan.Tasks
{
    [Serializable()]
    public class CExportFiles : CExportTaskBase
    {
        /// <summary>
        /// Read on the worker thread by the copy loop and by Progress; set by Abort from another
        /// thread and by a failed run.
        /// </summary>
        private bool m_AbortExportThread = false;
        /// <summary>
        /// Set at the end of each run, whether it finished or not; Abort waits on it so that it
        /// returns only after the worker has cleaned up.
        /// </summary>
        private AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent( false );

        public CExportFiles()
        {
            CreateDescription();
            // The callback is created once per task and reused for every file copied.
            lpProgress = new LPPROGRESS_ROUTINE( Progress );
        }

        /// <summary>
        /// Deserialization constructor: base restores the saved state, then the description and
        /// callback are rebuilt as in the default constructor.
        /// </summary>
        public CExportFiles( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            CreateDescription();
            lpProgress = new LPPROGRESS_ROUTINE( Progress );
        }

        /// <summary>
        /// Only the last folder name goes into the text, so an OutputDir of C:\out\clips gives
        /// "Export files to directory: clips. ". An empty OutputDir leaves the name blank.
        /// </summary>
        protected override void CreateDescription()
        {
            String dirName = "";
            if( OutputDir != "" )
            {
                DirectoryInfo di = new DirectoryInfo( OutputDir );
                dirName = di.Name;
            }
            m_Description = String.Format(
                "Export files to directory: {0}. ",
                dirName );
        }

        public override IExportTaskControl GetTaskControl()
        {
            return new ucBrowseDir();
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. In that case the directory is copied
        /// from the control, the description is rebuilt, the export list is saved and the UI is
        /// told to refresh. Any exception shows a message box and returns false.
        /// </summary>
        public override bool ShowConfig( bool ReadOnly )
        {
            bool changed = false;
            try
            {
                ucBrowseDir ctrl = (ucBrowseDir)GetTaskControl();
                if( ctrl != null )
                {
                    ctrl.Task = this;
                    ctrl.ReadOnly = ReadOnly;
                }
                frmTaskConfig dlg = new frmTaskConfig( ctrl );
                if( dlg.ShowDialog() == DialogResult.OK )
                {
                    changed = true;
                    OutputDir = ctrl.OutputDir;
                    CreateDescription();
                    ExportListManager.Save();
                    FireUpdateUI();
                }
                if( dlg != null ) dlg.Dispose();
                if( ctrl != null ) ctrl.Dispose();
            }
            catch( Exception e )
            {
                MessageBox.Show( e.Message, "ZennoLin Player" );
            }
            return changed;
        }

        /// <summary>
        /// Any control that is not a ucBrowseDir, null included, throws ArgumentException before
        /// any value changes.
        /// </summary>
        public override void UpdateValues( IExportTaskControl TaskControl )
        {
            if( !( TaskControl is ucBrowseDir ) )
            {
                throw new ArgumentException();
            }
            OutputDir = ( (ucBrowseDir)TaskControl ).OutputDir;
            base.UpdateValues( TaskControl );
        }

        /// <summary>
        /// Returns at once. The run and its progress and completion events all happen on the new
        /// thread; as a foreground thread, it keeps the process alive until it ends.
        /// </summary>
        public override void Execute()
        {
            System.Threading.Thread thread = new System.Threading.Thread( new System.Threading.ThreadStart( ExecuteThread ) );
            thread.Name = "Execute Thread";
            thread.Start();
        }

        /// <summary>
        /// Text sent with each progress event; it is set before each file is copied so that
        /// Progress names the current file.
        /// </summary>
        private string m_ProgressText = "";

        private void ExecuteThread()
        {
            m_Running = true;
            m_AbortExportThread = false;
            // A run that failed set the event with no Abort waiting; a later Abort must wait for
            // this run.
            m_ThreadAbortEvent.Reset();
            FireTaskStarted();
            // The directory is read once, so changing OutputDir during a run does not move the
            // run.
            String ExportDir = this.OutputDir;
            List<string> files = new List<string>();
            List<string> newfiles = new List<string>();
            try
            {
                // Create directory if it does not exist
                if( !Directory.Exists( ExportDir ) )
                {
                    // The output directory is created before copying; a failure here ends the
                    // task as failed, like any other error below.
                    Directory.CreateDirectory( ExportDir );
                }
                // Gather all files
                foreach( VideoClip clip in m_Playlist.Playitems )
                {
                     if( clip.ForExport )
                     {
                         // Each cut list entry becomes the clip directory plus the file name, in
                         // cut list order.
                         List<string> list = GetCutlistFiles( clip.ClipFiles, clip.StarTime, clip.EndTime, clip.Directory );
                         files.AddRange( list );
                         foreach( string file in list )
                         {
                             // Destination names keep only the file name; a file of the same name
                             // from another directory gets its place in the list added, so that it
                             // does not overwrite the first.
                             string name = ExportDir + "\\" + Path.GetFileName( file );
                             // newfiles[i] always pairs with files[i], because files already holds
                             // this clip's whole list and newfiles grows by one entry per file;
                             // the copy loop relies on this pairing. Example: a\x.mpg goes to
                             // x.mpg at index 0; b\x.mpg then finds that name and becomes x_1.mpg.
                             // The same source listed twice keeps one destination name.
                             int same = newfiles.IndexOf( name );
                             if( same >= 0 && files[same] != file )
                             {
                                 name = ExportDir + "\\" + Path.GetFileNameWithoutExtension( file ) + "_" + newfiles.Count + Path.GetExtension( file );
                             }
                             newfiles.Add( name );
                         }
                     }
                }

                // Calculate total size
                m_SumBytes = GetFileSize( files );
                // m_SumBytes counts only source files that exist. Both counters restart at zero
                // for each run, so the percentage starts again from 0.
                m_BytesTransfered = 0;
                m_OldValue = 0;

                for( int i = 0; i < files.Count; i++ )
                {
                    // Abort is checked between files; a file already being copied is stopped
                    // through Progress instead.
                    if( m_AbortExportThread ) break;
                    m_ProgressText = "Copying file: " + Path.GetFileName( files[i] );
                    // A copy that fails without an abort fails the task.
                    if( !CCopyClass.CopyFileEx( files[i], newfiles[i], lpProgress, IntPtr.Zero, m_AbortExportThread, 0 ) && !m_AbortExportThread )
                    {
                        throw new IOException( "Cannot copy file: " + files[i] );
                    }
                }
            }
            catch( Exception ex )
            {
                MessageBox.Show( ex.Message );
                // A failed task ends as an aborted one: its files are removed and it can be
                // restarted.
                m_AbortExportThread = true;
                m_Aborted = true;
            }
            finally
            {
                //Delete output file(s) if conversion was aborted
                if( m_AbortExportThread )
                {
                    // Every destination path of this run that exists is deleted, including files
                    // copied before the abort.
                    foreach( string file in newfiles )
                    {
                        if( File.Exists( file ) )
                        {
                            File.Delete( file );
                        }
                    }
                    FireTaskProgress( 0, "Task Aborted" );
                    FireTaskCompleted();
                }
                else
                {
                    // Only a run with no abort and no error is marked Finished and saved.
                    Finished = true;
                    ExportListManager.Save();
                    FireTaskCompleted();
                    FireTaskProgress( 100, "Task Completed" );
                }
                m_Running = false;
                if( m_ThreadAbortEvent != null )
                {
                    // Set last, after the running flag clears and the events fire, so a waiting
                    // Abort sees the finished state.
                    m_ThreadAbortEvent.Set();
                }
            }
        }

        /// <summary>
        /// Last percentage sent to listeners; progress is sent only in steps of at least 5.
        /// </summary>
        int m_OldValue = 0;

        LPPROGRESS_ROUTINE lpProgress = null;
        long m_BytesTransfered = 0;
        long m_SumBytes = 0;

        /// <summary>
        /// The percentage covers all files: bytes of the files already finished plus bytes of the
        /// current stream, over the total of all sources. Example: with a total of 1000, 400 done
        /// and 150 of the current file copied, p is 55; if 50 was sent last, the step is 5 and 55
        /// is sent. When the stream reaches the file size, its bytes join the finished total.
        /// Returns 1 while an abort is requested and 0 otherwise.
        /// </summary>
        private uint Progress(
           long TotalFileSize,          // file size
           long TotalBytesTransferred,  // bytes transferred
           long StreamSize,             // bytes in stream
           long StreamBytesTransferred, // bytes transferred for stream
           int dwStreamNumber,          // current stream
           int dwCallbackReason,        // callback reason
           IntPtr hSourceFile,          // handle to source file
           IntPtr hDestinationFile,     // handle to destination file
           IntPtr lpData ) // from CopyFileEx
        {
            double p = ( m_BytesTransfered + StreamBytesTransferred ) / (double)m_SumBytes * 100;

            int diff = (int)p - m_OldValue;
            if( diff >= 5 )
            {
                FireTaskProgress( (int)p, m_ProgressText );
                m_OldValue = (int)p;
            }
            if( StreamBytesTransferred == TotalFileSize )
            {
                m_BytesTransfered += StreamBytesTransferred;
            }

            if( m_AbortExportThread )
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Blocks the caller until the worker sets m_ThreadAbortEvent. It then saves the export
        /// list and raises completion again, after the worker's own completion event.
        /// </summary>
        public override void Abort()
        {
            m_AbortExportThread = true;
            m_Aborted = true;
            WaitHandle[] handles = new WaitHandle[1];
            handles[0] = m_ThreadAbortEvent;
            WaitHandle.WaitAny( handles );
            ExportListManager.Save();
            FireTaskCompleted();
        }

        /// <summary>
        /// The copy gets its own clones of the playlist and profile, so edits to one task do not
        /// reach the other; base.CloneValues copies the rest.
        /// </summary>
        public override object Clone()
        {
            IExportTask exportTask = new CExportFiles();

            if( ExportPlaylist != null )
            {
                exportTask.ExportPlaylist = (Playlist)ExportPlaylist.Clone();
            }

            if( ExportProfile != null )
            {
                exportTask.ExportProfile = (VideoExportProfile)ExportProfile.Clone();
            }

            base.CloneValues( exportTask );
            return exportTask;
        }

        private List<string> GetCutlistFiles( List<VideoFileInfo> Cutlist, DateTime _startTime, DateTime _endTime, string _directory )
        {
            List<string> files = new List<string>();
            foreach( VideoFileInfo clip in Cutlist )
            {
                files.Add( _directory + "\\" + clip.FileName );
            }
            return files;
        }

        /// <summary>
        /// Missing files add nothing; an empty list gives 0.
        /// </summary>
        private long GetFileSize( List<String> files )
        {
            long size = 0;
            System.IO.FileInfo finfo;
            foreach( string file in files )
            {
                finfo = new System.IO.FileInfo( file );
                if( finfo.Exists )
                {
                    size += finfo.Length;
                }
            }
            return size;
        }
    }
}
