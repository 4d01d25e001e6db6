/*
 * Transcodes the playlist into MPEG2 output with the .mpg extension in an output directory, using
 * a selectable video export profile. Execute starts ExecuteThread, which hands
 * CExportRun.Transcode three callbacks. LoadCutlist queues the clip files on the player,
 * GetExportSettings turns the profile into encoder settings, and Exporter_FrameReceived passes
 * each frame received to listeners as a bitmap. The abort flag reaches the run through a delegate,
 * and Abort blocks until ExecuteThread sets m_ThreadAbortEvent at its end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.IO;
using CompositePlayerLib;
using DShow.Core;
using System.Drawing.Imaging;
using ZennoLin.Data;
using System.Drawing;
using System.Runtime.InteropServices;

namespace JalnoVan.Tasks
{
    [Serializable()]
    public partial class CExportToDirMPEG2 : CExportTaskBase
    {
        private bool m_AbortExportThread = false;
        AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent(false);

        public CExportToDirMPEG2()
        {
            CreateDescription();
        }

        public CExportToDirMPEG2( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            CreateDescription();
        }

        /// <summary>
        /// Reads m_Profile.ProfileName with no null check, so a profile must be set whenever this
        /// runs, the constructors included.
        /// </summary>
        protected override void CreateDescription()
        {
            String dirName = "";
            if( OutputDir != "" )
            {
                DirectoryInfo di = new DirectoryInfo( OutputDir );
                dirName = di.Name;
            }
            m_Description = String.Format( "Export to directory(MPEG2): {0}. ", dirName );
            m_Description += String.Format("Profile: {0}. ", m_Profile.ProfileName);
        }

        public override IExportTaskControl GetTaskControl()
        {
            return new ucBrowseDirMPEG2();
        }

        /// <summary>
        /// On OK, both the directory and the chosen profile are taken from the control before the
        /// description is rebuilt, since the description names the profile.
        /// </summary>
        public override bool ShowConfig( bool ReadOnly )
        {
            bool changed = false;
            try
            {
                ucBrowseDirMPEG2 ctrl = (ucBrowseDirMPEG2)GetTaskControl();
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
                    ExportProfile = ctrl.Profile;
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
        /// Any other control type, null included, throws ArgumentException.
        /// </summary>
        public override void UpdateValues( IExportTaskControl TaskControl )
        {
            if( !( TaskControl is ucBrowseDirMPEG2 ) )
            {
                throw new ArgumentException();
            }
            OutputDir = ( (ucBrowseDirMPEG2)TaskControl ).OutputDir;
            ExportProfile = ( (ucBrowseDirMPEG2)TaskControl ).Profile;
            base.UpdateValues( TaskControl );
        }

        public override void Execute()
        {
            Thread thread = new Thread( new ThreadStart( ExecuteThread ) );
            thread.Name = "Execute Thread";
            thread.Start();
        }

        private void ExecuteThread()
        {
            m_Running = true;
            m_AbortExportThread = false;
            FireTaskStarted();
            // The delegate reads the flag at each call, so an Abort during Transcode is seen at
            // the run's next check.
            CExportRun run = new CExportRun( this, FireTaskProgress, delegate { return m_AbortExportThread; } );
            run.Transcode( ".mpg", LoadCutlist, GetExportSettings, Exporter_FrameReceived );
            m_Running = false;
            FireTaskCompleted();
            // Set after completion fires, which releases any Abort waiting on it.
            m_ThreadAbortEvent.Set();
        }

        void Exporter_FrameReceived( double Position, object pMediaSampleUnk )
        {
            IMediaSample sample;
            IntPtr source = new IntPtr();
            try
            {
                sample = ( IMediaSample )pMediaSampleUnk;
                sample.GetPointer( out source );

                // The row stride is width times 3 bytes, rounded up to a multiple of 4, because +
                // binds before &. Width 721 gives 2163 + 3 = 2166, masked to 2164.
                int scanline = m_Profile.Width * 3 + 3 & ~3;
                // The bitmap uses the sample's buffer and is disposed once FireFrameProcess
                // returns, so a handler must copy it to keep it.
                Bitmap bmp = new Bitmap( m_Profile.Width, m_Profile.Height, scanline, System.Drawing.Imaging.PixelFormat.Format24bppRgb, source );
                FireFrameProcess( Position, bmp );
                bmp.Dispose();
            }
            catch
            {
            }
            finally
            {
                // The COM sample is released on every path, including when the frame is skipped
                // after an exception.
                Marshal.ReleaseComObject( pMediaSampleUnk );
            }
        }


        /// <summary>
        /// Blocks the caller until ExecuteThread ends, then saves the export list and raises
        /// completion a second time.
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

        public override object Clone()
        {
            IExportTask exportTask = new CExportToDirMPEG2();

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

        /// <summary>
        /// Enum values are cast by number from the profile's types to CompositePlayerLib's, so the
        /// two enums must keep matching values.
        /// </summary>
        private ExportSettingsClass GetExportSettings()
        {
            ExportSettingsClass settings = new ExportSettingsClass();
            VideoExportProfile profile = m_Profile;

            settings.AudioBitrate = profile.AudioBitrate;
            settings.AudioSampleRate = profile.AudioSampleRate;
            settings.CompressionType = (CompositePlayerLib.VideoCompressionType)profile.CompressionType;
            settings.FPS = profile.FPS;
            settings.Height = profile.Height;
            settings.VideoBitrate = profile.VideoBitrate;
            settings.Width = profile.Width;
            settings.WMVVersion = (CompositePlayerLib.WMVVersion)profile.WMVVersion;
            settings.Quality = profile.Quality;

            return settings;
        }

        /// <summary>
        /// Queues on _player the part of the cut list between _startTime and _endTime, filling gaps
        /// with the NoSignal image. TotalEnd tracks where the queued material ends. Example: with a
        /// range of 10:00–10:05, clip A 09:58–10:03 (300000 ms) is queued from 120 s to 300 s, and
        /// TotalEnd becomes 10:03. Clip B 10:04–10:09 leaves a 60 s gap, so NoSignal fills 60 s; B
        /// then runs from 0 to 60 s and the loop ends.
        /// </summary>
        public void LoadCutlist( List<VideoFileInfo> Cutlist, PlayerClass _player, DateTime _startTime, DateTime _endTime, string _directory )
        {
            int fileCount = 0;
            DateTime TotalEnd = DateTime.MinValue;
            if( Cutlist.Count > 0 )
            {
                TotalEnd = Cutlist[0].StartTime;
            }
            // Without this image, gaps get no filler, but TotalEnd still jumps past them.
            String NoSignalFilename = AppDomain.CurrentDomain.BaseDirectory + "\\NoSignal.jpg";
            foreach( VideoFileInfo clip in Cutlist )
            {
                // Clips that start at or after the range end, and all after them, are left out.
                if( clip.StartTime >= _endTime )
                    break;

                // A clip that ends before the range still moves TotalEnd on by its duration.
                if( _startTime > clip.EndTime )
                {
                    TotalEnd = TotalEnd.AddMilliseconds( clip.Duration );
                    continue;
                }
                if( clip.StartTime > TotalEnd )
                {
                    // Add NoSignal clip, except for the gap before the first queued clip, which
                    // starts before the range.
                    if( fileCount > 0 && File.Exists( NoSignalFilename ) )
                    {
                        _player.AddImage( NoSignalFilename, 0, Math.Round( clip.StartTime.Subtract( TotalEnd ).TotalSeconds ) );
                    }
                    TotalEnd = clip.StartTime;
                }
                double StartSec = 0;
                double EndSec = Math.Round( clip.Duration / 1000.0, 2 );
                // Only the first queued clip is trimmed at the front, by the seconds between its
                // start and _startTime.
                if( fileCount == 0 && _startTime > clip.StartTime )
                {
                    TimeSpan span = _startTime.Subtract( clip.StartTime );
                    StartSec = span.TotalSeconds;
                }
                bool finish = false;
                // A clip that crosses _endTime is cut there. EndSec adds to StartSec the seconds
                // from the later of _startTime and the clip's own start up to _endTime. No clips
                // after it are queued.
                if( clip.EndTime > _endTime )
                {
                    DateTime start = _startTime;
                    if( clip.StartTime > _startTime ) start = clip.StartTime;
                    EndSec = StartSec + _endTime.Subtract( start ).TotalSeconds;
                    finish = true;
                }
                _player.AddFile( _directory + "\\" + clip.FileName, StartSec, EndSec );

                fileCount++;
                TotalEnd = TotalEnd.AddMilliseconds( clip.Duration );
                if( finish )
                    break;
            }
        }
    }
}
