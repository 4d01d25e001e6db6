/*
 * Sets up the export task factory and the task list control, and adds new tasks chosen in a dialog
 * to that list. Initialize must run first: it stores the control, registers the builders and loads
 * the task list. AddExportTask uses the stored control.
 */
using System;
using JalnoVan.Tasks.Controls;
using ZennoLin.Data;
using Aladdin.HASP;

namespace JalnoVan.Tasks
{
    public class ExportTasksManager
    {
        private static ExportTaskListControl m_TaskListControl;

        /// <summary>
        /// The seven builders are always registered; the two MPEG2 builders are registered only
        /// when the Hasp login for feature 3 returns StatusOk. LoadTasks runs after all
        /// registrations.
        /// </summary>
        public static void Initialize( ExportTaskListControl Ctrl )
        {
            // Initialize Task factory
            m_TaskListControl = Ctrl;
            ExportTasksFactory.Factory.AddBuilder( new CExportToDirBuilder() );
            ExportTasksFactory.Factory.AddBuilder( new CExportToFileBuilder() );
            ExportTasksFactory.Factory.AddBuilder( new CExportFilesBuilder() );
            ExportTasksFactory.Factory.AddBuilder( new CExportToDirectoryFastBuilder() ); 
            ExportTasksFactory.Factory.AddBuilder( new CExportToOneFileFastBuilder() ); 
            ExportTasksFactory.Factory.AddBuilder( new CExportToDirFLVBuilder() ); 
            ExportTasksFactory.Factory.AddBuilder( new CExportToFileFLVBuilder() ); 
            HaspFeature MPEG2Feature = HaspFeature.FromFeature(3);
            String VendorCode = @"YOUR_HASP_VENDOR_CODE"; 
            Hasp hasp = new Hasp(MPEG2Feature);
            HaspStatus status = hasp.Login(VendorCode);
            if (status == HaspStatus.StatusOk)
            {
                ExportTasksFactory.Factory.AddBuilder(new CExportToFileMPEG2Builder());
                ExportTasksFactory.Factory.AddBuilder(new CExportToDirMPEG2Builder());
            }
            // Logout runs whatever the login result, so the feature is checked once per Initialize
            // call.
            status = hasp.Logout();
 
            m_TaskListControl.LoadTasks();
        }

        /// <summary>
        /// Without a prior Initialize, the dialog still shows, but the chosen task is not added
        /// anywhere.
        /// </summary>
        public static void AddExportTask( Playlist ExportPlaylist, bool ExportOneClip )
        {
            ExportPlaylist.Dump();
            // Open Export task selector dialog

            frmAddTask dlg = new frmAddTask( ExportOneClip, ExportPlaylist );
            if( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
            {
                if( m_TaskListControl != null )
                {
                    // Add the task to the task list view
                    m_TaskListControl.AddTask( dlg.Task );
                }
            }
            dlg.Dispose();
        }
    }
}
