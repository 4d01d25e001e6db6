using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraEditors;
using System.Threading;
using ZennoLin.Data;
using CompositePlayerLib;
using System.Runtime.Serialization;


namespace JalnoVan.Tasks
{
    [Serializable()]
    public partial class CExportToFileMPEG2 : CExportTaskBase
    {
        private bool m_AbortExportThread = false;
        private AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent(false);


        public CExportToFileMPEG2()
        {
            CreateDescription();
        }

        /// <summary>
        /// Deserialization constructor; the description is rebuilt because it is derived from the
        /// restored settings.
        /// </summary>
        public CExportToFileMPEG2(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

            CreateDescription();
        }



        /// <summary>
        /// Create description from settings
        /// </summary>
        protected override void CreateDescription()
        {
            string _Source = "";
            // With no output file set the description shows an empty name.
            if (OutputFile != "")
            {
                _Source = Path.GetFileName(OutputFile);
            }

            m_Description = string.Format("Export to file(MPEG2): {0}. ", _Source);
            m_Description += string.Format("Profile: {0}. ", m_Profile.ProfileName);
        }

        public override IExportTaskControl GetTaskControl()
        {

            return new ucBrowseFileMPEG2();
        }


        /// <summary>
        /// Allow editing of the item
        /// </summary>
        /// <returns></returns>
        public override bool ShowConfig(bool ReadOnly)
        {
            bool ReturnValue = false;

            try
            {

                ucBrowseFileMPEG2 Config = (ucBrowseFileMPEG2)GetTaskControl();

                if (Config != null)
                {
                    Config.Task = this;
                    Config.ReadOnly = ReadOnly;
                }


                frmTaskConfig Dlg = new frmTaskConfig(Config);

                // Settings are copied back and saved only when the dialog is confirmed; on cancel
                // the task is left unchanged.
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    ReturnValue = true;
                    // Setting in export list 
                    OutputFile = Config.OutputFile;
                    ExportProfile = Config.Profile;

                    CreateDescription();

                    ExportListManager.Save();

                    FireUpdateUI();
                }

                if (Dlg != null)
                {
                    Dlg.Dispose();
                }

                if (Config != null)
                {
                    Config.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ZennoLin Player");
            }
            return ReturnValue;
        }

        /// <summary>
        /// Update clip values from editor
        /// </summary>
        /// <param name="TaskControl"></param>
        public override void UpdateValues(IExportTaskControl TaskControl)
        {
            // Only the MPEG2 control carries the file and profile this task reads.
            if (!(TaskControl is ucBrowseFileMPEG2))
            {
                throw new ArgumentException();
            }

            OutputFile = ((ucBrowseFileMPEG2)TaskControl).OutputFile;
            ExportProfile = ((ucBrowseFileMPEG2)TaskControl).Profile;

            base.UpdateValues(TaskControl);
        }

        /// <summary>
        /// Start export
        /// </summary>
        public override void Execute()
        {
            // Export runs on its own thread so the caller returns at once; Abort waits on that
            // thread's event.
            Thread t = new Thread(new ThreadStart(ExecuteThread));
            t.Name = "Execute Thread";
            t.Start();
        }

        private void ExecuteThread()
        {
            m_Running = true;
            m_AbortExportThread = false;
            FireTaskStarted();
            CExportRun run = new CExportRun(this, FireTaskProgress, delegate { return m_AbortExportThread; });
            run.Transcode(".mpg", LoadCutlist, GetExportSettings, Exporter_FrameReceived);
            m_Running = false;
            FireTaskCompleted();
            m_ThreadAbortEvent.Set();
        }

        /// <summary>
        /// Send frame to any preview listeners
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="pMediaSampleUnk"></param>
        private void Exporter_FrameReceived(double Position, object pMediaSampleUnk)
        {
            DShow.Core.IMediaSample pSample = null;
            IntPtr pBuff = new IntPtr();

            try
            {
                pSample = (DShow.Core.IMediaSample)pMediaSampleUnk;
                pSample.GetPointer(out pBuff);

                // Each row holds Width*3 bytes rounded up to a multiple of 4, as 24-bit bitmaps
                // need DWORD-aligned rows; for a width of 350 that is 1050 bytes rounded to 1052.
                int _Stride = m_Profile.Width * 3 + 3 & ~(0x3); // Calc bitmap stride DWORD aligned

                // Create .NET Image from mediasample
                Bitmap _TempFrame = new Bitmap(m_Profile.Width, m_Profile.Height,
                                                _Stride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, pBuff);
                // Send
                FireFrameProcess(Position, _TempFrame);
                _TempFrame.Dispose();
            }
            catch (Exception) { }
            finally
            {
                // The COM sample is released on every path, including when the bitmap cannot be
                // built, so each received frame frees its reference exactly once.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pMediaSampleUnk);
            }
        }

        /// <summary>
        /// Abort export
        /// </summary>
        public override void Abort()
        {
            m_AbortExportThread = true;
            m_Aborted = true;
            WaitHandle[] waitAbort = new WaitHandle[1];
            waitAbort[0] = m_ThreadAbortEvent;
            // Blocks the caller until the export thread signals the event, so the list is saved
            // and completion fired only after the thread has stopped.
            WaitHandle.WaitAny(waitAbort);
            ExportListManager.Save();
            this.FireTaskCompleted();
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
        {
            // Playlist and profile are cloned so the copy does not share them with this task.
            IExportTask task = new CExportToFileMPEG2();

            if (this.ExportPlaylist != null)
            {
                task.ExportPlaylist = (Playlist)this.ExportPlaylist.Clone();
            }

            if (this.ExportProfile != null)
            {
                task.ExportProfile = (VideoExportProfile)this.ExportProfile.Clone();
            }

            CloneValues(task);
         

            return task;
        }


        /// <summary>
        /// Get settings for transcoder
        /// </summary>
        /// <returns></returns>
        private ExportSettingsClass GetExportSettings()
        {
            // Apply settings
            ExportSettingsClass Settings = new ExportSettingsClass();

            VideoExportProfile P = m_Profile;
            Settings.AudioBitrate = P.AudioBitrate;
            Settings.AudioSampleRate = P.AudioSampleRate;
            Settings.CompressionType = (CompositePlayerLib.VideoCompressionType)P.CompressionType;
            Settings.FPS = P.FPS;
            Settings.Height = P.Height;
            Settings.VideoBitrate = P.VideoBitrate;
            Settings.Width = P.Width;
            Settings.WMVVersion = (CompositePlayerLib.WMVVersion)P.WMVVersion;
            Settings.Quality = P.Quality;

            return Settings;
        }

		public void LoadCutlist(List<VideoFileInfo> Cutlist, PlayerClass _player, DateTime _startTime, DateTime _endTime, string _directory)
		{
			int i = 0;
			DateTime _lastTime = DateTime.MinValue;
			// With an empty list the running time stays at its minimum value and no clip or gap is
			// added.
			if(Cutlist.Count>0)
			{
				_lastTime = Cutlist[0].StartTime;
			}

			// Add black clip to represent missing files
			string _black = AppDomain.CurrentDomain.BaseDirectory + "\\NoSignal.jpg";

			// Cutlist contains an item that is surrounding _startTime..._endTime
			// therefore we need to add the clip partially
			foreach (VideoFileInfo Clip in Cutlist)
			{
				// Clips that start at or after the end time, and all after them, are left out.
				if (Clip.StartTime >= _endTime)
				{
					break;
				}

				if (_startTime > Clip.EndTime)
				{
					// Clips that end before the range are skipped, but their duration still moves
					// the running time.
					_lastTime = _lastTime.AddMilliseconds(Clip.Duration);
					continue;
				}

				// Add black to represent missing footage
				if (Clip.StartTime > _lastTime)
				{
					if (i > 0 && File.Exists(_black))
					{
						// The gap is rounded to whole seconds for the still picture; when the
						// picture file is absent, or the gap comes before the first clip taken
						// (it starts before the range), nothing fills the gap but the time still
						// advances.
						_player.AddImage(_black, 0, Math.Round(Clip.StartTime.Subtract(_lastTime).TotalSeconds));
					}


					_lastTime = Clip.StartTime;
				}


				double _startPos = 0;
				double _endPos = Math.Round(Clip.Duration / 1000.0, 2);

				// Only the first clip taken may start partway in, trimmed by the distance from its
				// start to the requested start time.
				if( i==0 && _startTime > Clip.StartTime )
				{
					TimeSpan _ts = _startTime.Subtract(Clip.StartTime);
					_startPos = _ts.TotalSeconds;
				}


				bool _endItem = false;
				if (Clip.EndTime > _endTime)
				{
					DateTime _startPosition = _startTime;
					if (Clip.StartTime > _startTime)
					{
						_startPosition = Clip.StartTime;
					}

					// A clip running past the range is cut so it ends at the end time, measured
					// from whichever is later, the range start or the clip start.
					_endPos = _startPos + _endTime.Subtract(_startPosition).TotalSeconds;

					_endItem = true;
				}

				_player.AddFile(_directory + "\\" + Clip.FileName, _startPos, _endPos);
				i++;

				_lastTime = _lastTime.AddMilliseconds(Clip.Duration);

				// Nothing after the clip that reaches the end time is added.
				if( _endItem )
				{
					break;
				}

			}
		}

	}
}
