using System;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;

using JalnoVan.Tasks;

using ZennoLin.Data;

using CompositePlayerLib;
using DShow.Core;

namespace JalnoVan.Tasks
{
	/// <summary>
	/// Exports a selected mediafile, at a specifed bitrate to another mediafile
	/// </summary>
	[Serializable]
	public class CExportToFile : ZennoLin.Data.CExportTaskBase
	{
        /// <summary>
        /// Abort sets this flag and m_Aborted, then blocks until m_ThreadAbortEvent is signalled.
        /// </summary>
        private bool m_AbortExportThread = false;
        private AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent(false);

		#region Constructors
        public CExportToFile()
        {
            CreateDescription();
        }

		/// <summary>
		/// Deserialization constructor. The description is rebuilt from the restored values.
		/// </summary>
		public CExportToFile( SerializationInfo info, StreamingContext context )
            : base(info, context)
		{
			CreateDescription();
		}
		#endregion

        /// <summary>
        /// Uses the file name only, not the path. m_Profile must be set. For example "C:\out\a.wmv"
        /// with profile "HQ" gives "Export to file: a.wmv. Profile: HQ. ".
        /// </summary>
        protected override void CreateDescription()
        {
            string file = "";

            if (base.OutputFile != "")
            {
                file = Path.GetFileName(base.OutputFile);
            }

            m_Description = string.Format("Export to file: {0}. ", file);

            // May support diffrent type of settings/profiles
            m_Description += string.Format("Profile: {0}. ", m_Profile.ProfileName );
        }

        public override IExportTaskControl GetTaskControl()
        {
            return new ucBrowseFileTranscoder(ZennoLin.Data.CompressionTypes.Wmv);
        }

        /// <summary>
        /// Values are copied back, saved and pushed to the UI only on OK. Any exception is shown to
        /// the user and the method returns false.
        /// </summary>
        public override bool ShowConfig(bool ReadOnly)
        {
            bool OK = false;

            try
            {
                ucBrowseFileTranscoder ctrl = (ucBrowseFileTranscoder)GetTaskControl();
                if (ctrl != null)
                {
                    ctrl.Task = this;
                    ctrl.ReadOnly = ReadOnly;
                }

                frmTaskConfig frmCfg = new frmTaskConfig(ctrl);
                if (frmCfg.ShowDialog() == DialogResult.OK)
                {
                    OK = true;
                    OutputFile = ctrl.OutputFile;
                    ExportProfile = ctrl.Profile;

                    CreateDescription();
                    ExportListManager.Save();

                    base.FireUpdateUI();
                }

                if (frmCfg != null) frmCfg.Dispose();
                if (ctrl != null) ctrl.Dispose();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "ZennoLin Player");
            }

            return OK;
        }

        /// <summary>
        /// Accepts only a ucBrowseFileTranscoder. Any other control throws ArgumentException.
        /// </summary>
        public override void UpdateValues(IExportTaskControl TaskControl)
        {
            if (!(TaskControl is ucBrowseFileTranscoder))
            {
                throw new ArgumentException();
            }

            this.OutputFile = ((ucBrowseFileTranscoder)TaskControl).OutputFile;
            this.ExportProfile = ((ucBrowseFileTranscoder)TaskControl).Profile;
           
            base.UpdateValues(TaskControl);
 
        }

        #region Execute
        /// <summary>
        /// Returns at once. The export runs on a new foreground thread, which keeps the process
        /// alive until it ends.
        /// </summary>
        public override void Execute()
        {
            Thread thread = new Thread(new ThreadStart(ExecuteThread));
            thread.Name = "Execute Thread";
            thread.Start();
        }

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
        #endregion

        private void Exporter_FrameReceived(double Position, object pMediaSampleUnk)
        {
            IMediaSample pMediaSample = null;
            IntPtr addrBits = new IntPtr();

            try
            {
                pMediaSample = (IMediaSample)pMediaSampleUnk;
                pMediaSample.GetPointer(out addrBits);

                // Each 24-bit row is padded to a multiple of 4 bytes. For example, width 321 gives
                // 963 bytes, padded to 964.
                int stride = ((this.m_Profile.Width * 3) + 3) & ~3;
                // Create a new image with stride section overscan
                Bitmap aBmp = new Bitmap(this.m_Profile.Width, this.m_Profile.Height, stride, PixelFormat.Format24bppRgb, addrBits);
                // The bitmap wraps the sample's buffer without copying, so handlers must not keep
                // it after this call returns.
                FireFrameProcess(Position, aBmp);
                aBmp.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Released on every path, once per callback, whether or not the frame was
                // processed.
                Marshal.ReleaseComObject(pMediaSampleUnk);
            }

        }

        /// <summary>
        /// Blocks the calling thread until the export thread signals m_ThreadAbortEvent. Only then
        /// is the list saved and completion fired.
        /// </summary>
        public override void Abort()
        {
            m_AbortExportThread = true;
            m_Aborted = true;
            WaitHandle[] handles = new WaitHandle[] { this.m_ThreadAbortEvent };
            WaitHandle.WaitAny(handles);

            ExportListManager.Save();
            FireTaskCompleted();
        }

        /// <summary>
        /// Deep-copies the playlist and profile when present. The remaining values go through
        /// CloneValues.
        /// </summary>
        public override object Clone()
        {
            IExportTask t = new CExportToFile();


            if (ExportPlaylist != null)
                t.ExportPlaylist = (ZennoLin.Data.Playlist)this.ExportPlaylist.Clone();

            if (ExportProfile != null)
                t.ExportProfile = (VideoExportProfile)this.ExportProfile.Clone();

            CloneValues(t);

            return t;
        }

        private ExportSettingsClass GetExportSettings()
        {
            ExportSettingsClass exSet = new ExportSettingsClass();

            VideoExportProfile pr = m_Profile;

            exSet.AudioBitrate = pr.AudioBitrate;
            exSet.AudioSampleRate = pr.AudioSampleRate;
            exSet.CompressionType = (CompositePlayerLib.VideoCompressionType)pr.CompressionType;
            exSet.FPS = pr.FPS;
            exSet.Height = pr.Height;
            exSet.VideoBitrate = pr.VideoBitrate;
            exSet.Width = pr.Width;
            exSet.WMVVersion = (CompositePlayerLib.WMVVersion)pr.WMVVersion;
            exSet.Quality = pr.Quality;

            return exSet;
        }

        /// <summary>
        /// Builds the player timeline from Cutlist, which is taken to be in start-time order. _date
        /// tracks how far the timeline has reached. Files ending before _startTime or starting at
        /// or after _endTime are skipped, and no gap is filled before the first file used.
        /// </summary>
        public void LoadCutlist(List<VideoFileInfo> Cutlist, CompositePlayerLib.PlayerClass _player, DateTime _startTime, DateTime _endTime, string _directory)
        {
            int _fileCount = 0;

            DateTime _date = DateTime.MinValue;

            // Get the starting date as it's silly to add a huge blank section of video to the start of things
            if (Cutlist.Count > 0)
            {
                _date = Cutlist[0].StartTime;
            }

            string NoSignalImage = System.AppDomain.CurrentDomain.BaseDirectory + "\\NoSignal.jpg";


            foreach (VideoFileInfo fileInfo in Cutlist)
            {
                // File is after end of clip, and so are the rest.
                if (fileInfo.StartTime >= _endTime)
                {
                    break;
                }
                // File is before start of clip, ignore it.
                if (_startTime > fileInfo.EndTime)
                {
                    _date = _date.AddMilliseconds(fileInfo.Duration);
                }
                else
                {
                    // Check if there's a gap before this file, and insert a NO SIGNAL.JPG for that time
                    if (fileInfo.StartTime > _date)
                    {
                        // If the image is missing, or this is the first file used (its gap
                        // starts before _startTime), the gap is left out but _date still jumps to
                        // the file start.
                        if (_fileCount > 0 && File.Exists(NoSignalImage))
                        {
                            _player.AddImage(NoSignalImage, 0, Math.Round(fileInfo.StartTime.Subtract(_date).TotalSeconds));
                        }
                        _date = fileInfo.StartTime;
                    }
                    double fileStart = 0;
                    // Duration is in milliseconds. For example, 61234 becomes 61.23 seconds.
                    double fileEnd = Math.Round(fileInfo.Duration / 1000.0, 2);
                    // Only the first file used is trimmed at its start.
                    if (_fileCount == 0 && _startTime > fileInfo.StartTime)
                    {
                        TimeSpan fileStartTimeSpan = _startTime.Subtract(fileInfo.StartTime);
                        fileStart = fileStartTimeSpan.TotalSeconds;
                    }

                    // This is the last file but cannot play all of it, end clip rougly
                    bool _lastClip = false;

                    if (fileInfo.EndTime > _endTime)
                    {
                        // if some files are before the clips start time and some are after
                        DateTime tmpStartTime = _startTime;
                        if (fileInfo.StartTime > _startTime)
                        {
                            tmpStartTime = fileInfo.StartTime;
                        }

                        // For example, with the start at 10:00:00, a file from 09:59:00 lasting 5
                        // min and the end at 10:02:00: fileStart is 60, so fileEnd is 60 + 120 =
                        // 180 s.
                        fileEnd = fileStart + _endTime.Subtract(tmpStartTime).TotalSeconds;
                        _lastClip = true;
                    }


                    _player.AddFile(_directory + @"\" + fileInfo.FileName, fileStart, fileEnd);

                    _fileCount++;
                    // Advanced by the duration, not set to EndTime.
                    _date = _date.AddMilliseconds(fileInfo.Duration);


                    if (_lastClip)
                    {
                        // Finished compiling playlist
                        break;
                    }


                }
            }
        }


	}
}
