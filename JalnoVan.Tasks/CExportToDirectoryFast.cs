/*
 * Defines the fast directory export task and the builder that creates it. The only setting the
 * task keeps of its own is an output directory. ShowConfig and UpdateValues read it from a
 * ucBrowseDir control and then rebuild the description from it. Clone copies it along with a
 * cloned playlist, and the builder describes the task and hands out new instances.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ZennoLin.Data;

namespace JalnoVan.Tasks {
    /// <summary>
    /// Joins each clip into its own WMV file in OutputDir without transcoding; the run is
    /// CExportToOneFileFast's, which writes one file per clip for a task with an OutputDir.
    /// </summary>
    [Serializable()]
    public class CExportToDirectoryFast : CExportToOneFileFast {

        public CExportToDirectoryFast() {
        }

        public CExportToDirectoryFast( SerializationInfo info, StreamingContext context )
            : base( info, context ) {
        }

        protected override void CreateDescription() {
            // Example: an OutputDir of D:\Exports\Day1 gives the name Day1; an empty OutputDir
            // leaves the name blank in the description.
            string dirName = "";
            if( OutputDir != "" ) {
                dirName = new DirectoryInfo( OutputDir ).Name;
            }
            m_Description = string.Format( "Export to directory (fast!): {0}. ", dirName );
        }

        public override IExportTaskControl GetTaskControl() {
            return new ucBrowseDir();
        }

        public override bool ShowConfig( bool ReadOnly ) {
            bool res = false;
            try {
                ucBrowseDir ctrl = (ucBrowseDir)GetTaskControl();
                ctrl.Task = this;
                ctrl.ReadOnly = ReadOnly;
                frmTaskConfig configForm = new frmTaskConfig( ctrl );
                // Only OK keeps the chosen directory, after which the description, the saved
                // export list and the UI follow it and the method returns true. Cancelling, or an
                // error shown in the message box, returns false.
                if( configForm.ShowDialog() == DialogResult.OK ) {
                    res = true;
                    OutputDir = ctrl.OutputDir;
                    CreateDescription();
                    ExportListManager.Save();
                    FireUpdateUI();
                }
                configForm.Dispose();
                ctrl.Dispose();
            } catch( Exception ex ) {
                MessageBox.Show( ex.Message, "ZennoLin Player" );
            }
            return res;
        }

        public override void UpdateValues( IExportTaskControl TaskControl ) {
            // Only a ucBrowseDir carries an OutputDir for this task, so any other control is
            // refused.
            if( !( TaskControl is ucBrowseDir ) ) {
                throw new ArgumentException();
            }
            OutputDir = ( (ucBrowseDir)TaskControl ).OutputDir;
            CreateDescription();
        }

        public override object Clone() {
            CExportToDirectoryFast task = new CExportToDirectoryFast();
            if( ExportPlaylist != null ) {
                // The copy gets its own playlist from Clone instead of sharing this task's object;
                // CloneValues then fills in the remaining values.
                task.ExportPlaylist = (Playlist)ExportPlaylist.Clone();
            }
            CloneValues( task );
            return task;
        }
    }

    public class CExportToDirectoryFastBuilder : CExportTaskBuilder {

        public override CExportTaskDescriptor TaskDescriptor {
            get {
                CExportTaskDescriptor descriptor = new CExportTaskDescriptor();
                descriptor.Description = "Makes one file of each clip without transcoding. Fast but may have some artifacts on the start.";
                descriptor.DisplayName = "Export to directory (fast!)";
                // False keeps this task out of the choices for exporting a single clip.
                descriptor.ExportOneClip = false;
                descriptor.Type = typeof( CExportToDirectoryFast ).Name;
                return descriptor;
            }
        }

        public override IExportTask Build() {
            return new CExportToDirectoryFast();
        }

        /// <summary>
        /// Builds the same task as Build(); the values passed are not read.
        /// </summary>
        public override IExportTask Build( object[] constructorValues ) {
            return new CExportToDirectoryFast();
        }
    }
}
