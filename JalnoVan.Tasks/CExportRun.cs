using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CompositePlayerLib;
using ZennoLin.Data;

namespace JalnoVan.Tasks
{
    public delegate void LoadCutlistHandler( List<VideoFileInfo> Cutlist, PlayerClass _player, DateTime _startTime, DateTime _endTime, string _directory );
    internal delegate ExportSettingsClass ExportSettingsHandler();
    internal delegate void ExportProgressHandler( int progress, string Message );
    internal delegate bool ExportAbortedHandler();

    /// <summary>
    /// One output file of a run and the clips that go into it, in playlist order.
    /// </summary>
    internal class CExportUnit
    {
        public string FileName;
        public List<VideoClip> Clips = new List<VideoClip>();
    }

    /// <summary>
    /// One run of an export task: the playlist's clips marked ForExport go to one file per clip
    /// (OutputDir\ClipName + extension) when the task has an OutputDir, else all into OutputFile.
    /// The task passes its own progress and abort flag; End deletes the files of an aborted run
    /// or marks the task Finished.
    /// </summary>
    internal class CExportRun
    {
        private IExportTask m_Task;
        private ExportProgressHandler m_Progress;
        private ExportAbortedHandler m_Aborted;
        private List<string> m_Files = new List<string>();

        private PlayerClass m_Player;
        private string m_Text = "";
        private double m_DoneSeconds = 0;
        private double m_TotalSeconds = 0;
        private int m_OldValue = -1;

        public CExportRun( IExportTask Task, ExportProgressHandler Progress, ExportAbortedHandler Aborted )
        {
            m_Task = Task;
            m_Progress = Progress;
            m_Aborted = Aborted;
        }

        public List<CExportUnit> GetUnits( string Extension )
        {
            List<CExportUnit> units = new List<CExportUnit>();
            bool toDir = !String.IsNullOrEmpty( m_Task.OutputDir );
            if( toDir && !Directory.Exists( m_Task.OutputDir ) )
            {
                Directory.CreateDirectory( m_Task.OutputDir );
            }
            foreach( VideoClip clip in m_Task.ExportPlaylist.Playitems )
            {
                if( !clip.ForExport )
                    continue;
                if( toDir || units.Count == 0 )
                {
                    CExportUnit unit = new CExportUnit();
                    unit.FileName = toDir ? m_Task.OutputDir + "\\" + clip.ClipName + Extension : m_Task.OutputFile;
                    units.Add( unit );
                }
                units[units.Count - 1].Clips.Add( clip );
                m_TotalSeconds += clip.EndTime.Subtract( clip.StarTime ).TotalSeconds;
            }
            return units;
        }

        /// <summary>
        /// Records a file this run is about to write, so that an abort deletes it.
        /// </summary>
        public string Begin( CExportUnit Unit )
        {
            m_Files.Add( Unit.FileName );
            m_Text = "Exporting: " + Path.GetFileName( Unit.FileName );
            return Unit.FileName;
        }

        /// <summary>
        /// Transcodes each unit with a PlayerClass opened at the profile's size and rate, filled by
        /// the task's LoadCutlist; frames go to the task's handler and drive the progress, and an
        /// abort stops the export.
        /// </summary>
        public void Transcode( string Extension, LoadCutlistHandler LoadCutlist, ExportSettingsHandler GetExportSettings, _IPlayerEvents_FrameReceivedEventHandler FrameReceived )
        {
            try
            {
                VideoExportProfile profile = m_Task.ExportProfile;
                foreach( CExportUnit unit in GetUnits( Extension ) )
                {
                    if( m_Aborted() )
                        break;
                    m_Player = new PlayerClass();
                    m_Player.Open( 0, profile.Width, profile.Height, profile.FPS );
                    double seconds = 0;
                    foreach( VideoClip clip in unit.Clips )
                    {
                        LoadCutlist( clip.ClipFiles, m_Player, clip.StarTime, clip.EndTime, clip.Directory );
                        seconds += clip.EndTime.Subtract( clip.StarTime ).TotalSeconds;
                    }
                    m_Player.FrameReceived += FrameReceived;
                    m_Player.FrameReceived += new _IPlayerEvents_FrameReceivedEventHandler( Player_FrameReceived );
                    m_Player.Build();
                    ExportSettingsClass settings = GetExportSettings();
                    settings.FileName = Begin( unit );
                    m_Player.Export( settings );
                    m_DoneSeconds += seconds;
                }
            }
            catch( Exception ex )
            {
                MessageBox.Show( ex.Message, "ZennoLin Player" );
            }
            finally
            {
                End();
            }
        }

        private void Player_FrameReceived( double Position, object pMediaSampleUnk )
        {
            int percent = (int)( ( m_DoneSeconds + Position ) / m_TotalSeconds * 100 );
            if( percent != m_OldValue )
            {
                m_Progress( percent, m_Text );
                m_OldValue = percent;
            }
            if( m_Aborted() )
            {
                m_Player.Stop();
            }
        }

        public void End()
        {
            if( m_Aborted() )
            {
                foreach( string file in m_Files )
                {
                    if( File.Exists( file ) )
                    {
                        File.Delete( file );
                    }
                }
                m_Progress( 0, "Task Aborted" );
            }
            else
            {
                m_Task.Finished = true;
                ExportListManager.Save();
                m_Progress( 100, "Task Completed" );
            }
        }
    }
}
