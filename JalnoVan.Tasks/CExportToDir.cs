/*
 * Transcodes the clips of a playlist into WMV files in an output directory, and builds the task.
 * ShowConfig or UpdateValues take the directory and profile from a ucBrowseDirTranscoder. Execute
 * runs CExportRun on a worker thread, with the cut-list loader, the settings mapper and the frame
 * handler as callbacks. Abort sets the flag read by the run's abort predicate, then waits for the
 * worker to signal m_ThreadAbortEvent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ZennoLin.Data;
using System.Drawing;
using System.Drawing.Imaging;
using DShow.Core;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;
using System.Drawing.Drawing2D;

namespace JalnoVan.Tasks
{
    [Serializable]
    public partial class CExportToDir : CExportTaskBase
    {
        private bool m_AbortExportThread = false;
        /// <summary>
        /// Set by the worker when its run ends; Abort waits on it.
        /// </summary>
        private AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent(false);

        public CExportToDir()
            : base()
        {
            CreateDescription();
        }

        public CExportToDir(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CreateDescription();
        }

        /// <summary>
        /// Shows only the last path segment, so C:\Out\Day1 gives Day1, and stays blank when
        /// OutputDir is empty.
        /// </summary>
        protected override void CreateDescription()
        {
            string sDirName = "";
            if (OutputDir != "")
            {
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(OutputDir);
                sDirName = di.Name;
            }

            m_Description = String.Format("Export to directory(WMV): {0}. ", sDirName);
            m_Description += String.Format("Profile: {0}. ", m_Profile.ProfileName);
        }

        public override IExportTaskControl GetTaskControl()
        {
            return new ucBrowseDirTranscoder(ZennoLin.Data.CompressionTypes.Wmv);
        }
        
        /// <summary>
        /// Loads the current values into a fresh control through its Task setter. Only on OK are
        /// the directory and profile written back, the description rebuilt and the export list
        /// saved. Exceptions are shown in a message box instead of being thrown.
        /// </summary>
        public override bool ShowConfig(bool ReadOnly)
        {
            bool bRet = false;

            try
            {
                ucBrowseDirTranscoder ctrl = (ucBrowseDirTranscoder)GetTaskControl();
                if (ctrl != null)
                    ctrl.Task = this;
                frmTaskConfig frm = new frmTaskConfig(ctrl);
                ctrl.ReadOnly = ReadOnly;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    bRet = true;
                    OutputDir = ctrl.OutputDir;
                    ExportProfile = ctrl.Profile;
                    
                    CreateDescription();

                    ExportListManager.Save();

                    FireUpdateUI();
                }
                  
                if (frm != null)
                    frm.Dispose();
                if (ctrl != null)
                    ctrl.Dispose();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "ZennoLin Player");
            }

            return bRet;
        }

        /// <summary>
        /// Throws ArgumentException for any other control type before copying values.
        /// </summary>
        public override void UpdateValues(IExportTaskControl TaskControl)
        {
            if (!(TaskControl is ucBrowseDirTranscoder))
                throw new ArgumentException();
            this.OutputDir = ((ucBrowseDirTranscoder)TaskControl).OutputDir;
            this.ExportProfile = ((ucBrowseDirTranscoder)TaskControl).Profile;
            base.UpdateValues(TaskControl);
        }

        public override void Execute()
        {
            Thread thread = new Thread(new ThreadStart(this.ExecuteThread));
            thread.Name = "Execute Thread";
            thread.Start();
        }

        /// <summary>
        /// The event is set last, after TaskCompleted, so a waiting Abort resumes only after
        /// Transcode has returned.
        /// </summary>
        private void ExecuteThread()
        {
            m_Running = true;
            m_AbortExportThread = false;
            FireTaskStarted();
            CExportRun run = new CExportRun(this, FireTaskProgress, delegate { return m_AbortExportThread; });
            run.Transcode(".wmv", LoadCutlist, GetExportSettings, Exporter_FrameReceived);
            m_Running = false;
            FireTaskCompleted();
            m_ThreadAbortEvent.Set();
        }


        /// <summary>
        /// Wraps the sample buffer as a bitmap without copying it, so the bitmap is disposed before
        /// the sample is released in finally. Errors from one frame do not leave this method.
        /// </summary>
        void Exporter_FrameReceived(double Position, object pMediaSampleUnk)
        {
            IMediaSample media = (IMediaSample)pMediaSampleUnk;
            IntPtr buffer;
            try
            {
                media.GetPointer(out buffer);

                // Rows are padded to a multiple of 4 bytes, and + binds tighter than &: width 321
                // gives 963 + 3 = 966, which is masked to 964.
                int stride = m_Profile.Width * 3 + 3 & ~3;
                Bitmap bitmap = new Bitmap(m_Profile.Width, m_Profile.Height, stride, PixelFormat.Format24bppRgb, buffer);
                FireFrameProcess(Position, bitmap);
                bitmap.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                Marshal.ReleaseComObject(pMediaSampleUnk);
            }
        }

        /// <summary>
        /// Blocks until the worker signals, then saves the export list and fires TaskCompleted a
        /// second time.
        /// </summary>
        public override void Abort()
        {
            m_AbortExportThread = true;
            m_Aborted = true;

            WaitHandle[] waitHandles = new WaitHandle[] { m_ThreadAbortEvent };
            WaitHandle.WaitAny(waitHandles);

            ExportListManager.Save();
            FireTaskCompleted();
        }

        #region ICloneable Members

        /// <summary>
        /// The playlist and profile are cloned so the copy shares neither with this task.
        /// </summary>
        public override object Clone()
        {
            IExportTask task = new CExportToDir();

            if (this.ExportPlaylist != null)
                task.ExportPlaylist = (Playlist)this.ExportPlaylist.Clone();
            if (this.ExportProfile != null)
                task.ExportProfile = (VideoExportProfile)this.ExportProfile.Clone();

            CloneValues(task);

            return task;
        }

        #endregion

        /// <summary>
        /// Enum casts go by numeric value, so the profile's enum values must match the player
        /// library's enums.
        /// </summary>
        private CompositePlayerLib.ExportSettingsClass GetExportSettings()
        {
            CompositePlayerLib.ExportSettingsClass settings = new CompositePlayerLib.ExportSettingsClass();
            VideoExportProfile prof = m_Profile;
            settings.AudioBitrate = prof.AudioBitrate;
            settings.AudioSampleRate = prof.AudioSampleRate;
            settings.CompressionType = (CompositePlayerLib.VideoCompressionType)prof.CompressionType;
            settings.FPS = prof.FPS;
            settings.Height = prof.Height;
            settings.VideoBitrate = prof.VideoBitrate;
            settings.Width = prof.Width;
            settings.WMVVersion = (CompositePlayerLib.WMVVersion)prof.WMVVersion;

            settings.Quality = prof.Quality;
            
            return settings;
        }
        /// <summary>
        /// Adds the clips that overlap _startTime to _endTime to the player in list order, as file
        /// segments given in seconds within each file. commonStartTime is a wall-clock cursor,
        /// moved by each clip's Duration in milliseconds and used to find gaps.
        /// </summary>
        public void LoadCutlist(List<VideoFileInfo> Cutlist, CompositePlayerLib.PlayerClass _player, DateTime _startTime, DateTime _endTime, string _directory)
        {
          int i = 0;
          DateTime commonStartTime = DateTime.MinValue;
          if (Cutlist.Count > 0)
          {
            commonStartTime = Cutlist[0].StartTime;
          }

          string ImagePath = AppDomain.CurrentDomain.BaseDirectory + "\\NoSignal.jpg";

          foreach (VideoFileInfo fi in Cutlist)
          {
            // Clips that start at or after the range end, and all after them, are left out.
            if (fi.StartTime >= _endTime)
              break;

            // A clip that ends before the range is skipped, yet the cursor still moves past it.
            if(_startTime > fi.EndTime)
            {
              commonStartTime = commonStartTime.AddMilliseconds(fi.Duration);
              continue;
            }

            // Example: a 5 s gap between the cursor and the clip's start adds a 5 s image, then
            // the cursor jumps to the clip's start. The gap before the first clip added starts
            // before the range and gets no image.
            if (fi.StartTime > commonStartTime)
            {
              // The gap is rounded to whole seconds, so a 4.6 s gap gives a 5 s image.
              if ((i > 0) && System.IO.File.Exists(ImagePath))
              {
                _player.AddImage(ImagePath, 0.0, Math.Round(fi.StartTime.Subtract(commonStartTime).TotalSeconds));
              }
              commonStartTime = fi.StartTime;
            }

            double StartTime = 0.0;
            // The segment covers the whole file by default: 61234 ms gives 61.23 s.
            double EndTime = Math.Round(fi.Duration / 1000.0, 2);

            // Only the first added clip is trimmed at the front: a range start of 10:00:20 in a
            // clip from 10:00:00 gives 20.
            if ((i == 0) && (_startTime > fi.StartTime))
            {
              TimeSpan ts = _startTime.Subtract(fi.StartTime);
              StartTime = ts.TotalSeconds;
            }

            bool bBreak = false;
            // Clip 10:00:00 to 10:01:00 with range 10:00:20 to 10:00:50: StartTime is 20, t is the
            // range start, EndTime is 20 + 30 = 50, and the loop then stops.
            if (fi.EndTime > _endTime)
            {
              DateTime t = _startTime;
              if (fi.StartTime > _startTime)
                t = fi.StartTime;
              TimeSpan ts1 = _endTime.Subtract(t);
              
              EndTime = StartTime + ts1.TotalSeconds; 
              bBreak = true; 
            }

            _player.AddFile(_directory + "\\" + fi.FileName, StartTime, EndTime);

            i++;

            // The cursor moves by the full duration, even when the segment was trimmed.
            commonStartTime = commonStartTime.AddMilliseconds(fi.Duration);
            if (bBreak)
              break;
          }

        }
    }

    public class CExportToDirBuilder : CExportTaskBuilder
    {
        public override CExportTaskDescriptor TaskDescriptor
        {
            get
            {
                // Type holds the short class name, without its namespace.
                CExportTaskDescriptor Descriptor = new CExportTaskDescriptor();
                Descriptor.Description = "Exports the playlist clip by clip, using transcoder with a selectable profile, to Windows Media Format.";
                Descriptor.DisplayName = "Export to directory (WMV)";
                Descriptor.ExportOneClip = false;
                Descriptor.Type = typeof(CExportToDir).Name;
                return Descriptor;
            }
        }

        public CExportToDirBuilder()
        {
        }

        public override IExportTask Build()
        {
            return new CExportToDir();
        }

        public override IExportTask Build(object[] constructorValues)
        {
            return new CExportToDir();
        }
    }
}
