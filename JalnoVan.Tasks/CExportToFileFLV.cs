/*
 * Exports a playlist to an FLV file by running a transcode on a background thread, and lets a
 * settings dialog edit the output file and profile. Execute starts ExecuteThread, which gives
 * CExportRun three callbacks: the cutlist loader, the settings builder fed from the profile, and a
 * per-frame handler that wraps each raw sample as a bitmap for FireFrameProcess. Abort and the
 * worker share m_AbortExportThread and m_ThreadAbortEvent. Abort raises the flag, which reaches
 * CExportRun through a delegate, then blocks until the worker signals the event at its end.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Threading;

using ZennoLin.Data;

using DShow.Core;
using System.Collections.Generic;
using System.Runtime.Serialization;




namespace JalnoVan.Tasks
{
	[Serializable]
    partial class CExportToFileFLV : CExportTaskBase
	{
        /// <summary>
        /// Set by Abort, cleared at each worker start, and exposed to CExportRun only through the
        /// delegate built in ExecuteThread.
        /// </summary>
        private bool m_AbortExportThread = false;
        /// <summary>
        /// Auto-reset, so one Set releases one waiting Abort; only the end of ExecuteThread sets
        /// it.
        /// </summary>
        private AutoResetEvent m_ThreadAbortEvent = new AutoResetEvent(false);

        public CExportToFileFLV()
		{
			CreateDescription();
		}

		public CExportToFileFLV(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
			CreateDescription();
		}

		/// <summary>
		/// The description uses only the file-name part of OutputFile and the profile name. A null
		/// m_Profile throws here, in both constructors.
		/// </summary>
		protected override void CreateDescription()
		{
			string filename = "";
			if (OutputFile != "")
			{
				filename = Path.GetFileName(OutputFile);
			}

			this.m_Description = String.Format("Export to file(FLV): {0}. ", filename);
			this.m_Description += String.Format("Profile: {0}. ", m_Profile.ProfileName);
		}

		public override IExportTaskControl GetTaskControl()
		{
			return new ucBrowseFileTranscoder(CompressionTypes.FLV);
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK. Then it copies the control's values
		/// back, rebuilds the description, saves the export list and refreshes the UI. Any
		/// exception is shown in a message box, and the method returns false.
		/// </summary>
		public override bool ShowConfig(bool ReadOnly)
		{
			bool success = false;

			try
			{
				ucBrowseFileTranscoder uc = (ucBrowseFileTranscoder)GetTaskControl();
				if (uc != null)
				{
					uc.Task = this;
					uc.ReadOnly = ReadOnly;
				}

				frmTaskConfig frm = new frmTaskConfig(uc);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					success = true;

					OutputFile = uc.OutputFile;
					ExportProfile = uc.Profile;

					this.CreateDescription();

					ExportListManager.Save();

					FireUpdateUI();
				}

				if (frm != null)
					frm.Dispose();
				if (uc != null)
					uc.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "ZennoLin Player");
			}

			return success;

		}

		/// <summary>
		/// Throws for any control other than ucBrowseFileTranscoder before changing any value.
		/// </summary>
		public override void UpdateValues(IExportTaskControl TaskControl)
		{
			if (!(TaskControl is ucBrowseFileTranscoder))
			{
				throw new ArgumentException();
			}

            OutputFile = ((ucBrowseFileTranscoder)TaskControl).OutputFile;
            ExportProfile = ((ucBrowseFileTranscoder)TaskControl).Profile;
			
			base.UpdateValues(TaskControl);
		}

		/// <summary>
		/// Returns at once; start and completion are reported by the worker thread.
		/// </summary>
		public override void Execute()
		{
			Thread t = new Thread(this.ExecuteThread);
			t.Name = "Execute Thread";
			t.Start();
		}

		/// <summary>
		/// The event is set last, so a waiting Abort resumes only after the worker has reported
		/// completion.
		/// </summary>
		private void ExecuteThread()
		{
			m_Running = true;
			m_AbortExportThread = false;
			FireTaskStarted();
			CExportRun run = new CExportRun(this, FireTaskProgress, delegate { return m_AbortExportThread; });
			run.Transcode(".flv", LoadCutlist, GetExportSettings, Exporter_FrameReceived);
			m_Running = false;
			FireTaskCompleted();
			m_ThreadAbortEvent.Set();
		}

        /// <summary>
        /// Exceptions are swallowed, so a bad frame is skipped. The sample's COM reference is
        /// released in every case.
        /// </summary>
        private void Exporter_FrameReceived(double Position, object pMediaSampleUnk)
        {
            try
            {
                IMediaSample pMediaSample = pMediaSampleUnk as IMediaSample;
                IntPtr ptr;
                pMediaSample.GetPointer(out ptr);

                //must calculate, because of the width which is aligned on a DWORD boundary
                int stride = (m_Profile.Width * 3 + 3) & ~3;

                // With Width 101, 303 bytes per row round up to a stride of 304. The bitmap points
                // into the sample's buffer rather than owning a copy.
                Bitmap frame = new Bitmap(m_Profile.Width, m_Profile.Height, stride, System.Drawing.Imaging.PixelFormat.Format24bppRgb, ptr);
                FireFrameProcess(Position, frame);
                // Disposed before the finally block releases the sample whose memory backs it.
                frame.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pMediaSampleUnk);
            }
        }

		/// <summary>
		/// WaitAny has no timeout, and only the end of ExecuteThread sets the event. Call this only
		/// while an export thread is running.
		/// </summary>
		public override void Abort()
		{
            //Set abort flag, wait for threadevent to return.
            m_AbortExportThread = true;
            m_Aborted = true;

            WaitHandle[] handles = new WaitHandle[1];
            handles[0] = m_ThreadAbortEvent;
            WaitHandle.WaitAny(handles);

            ExportListManager.Save();
			FireTaskCompleted();
		}

		/// <summary>
		/// The new task gets its own copies of the playlist and profile, then is passed to
		/// CloneValues.
		/// </summary>
		public override Object Clone()
		{
            IExportTask task = new CExportToFileFLV();

            if (this.ExportPlaylist != null)
            {
                task.ExportPlaylist = (Playlist)ExportPlaylist.Clone();
            }
            if (this.ExportProfile != null)
            {
                task.ExportProfile = (VideoExportProfile)ExportProfile.Clone();
            }

			CloneValues(task);

			return task;
		}

        /// <summary>
        /// Copies the profile field by field; the two enums are cast by numeric value.
        /// </summary>
        private CompositePlayerLib.ExportSettingsClass GetExportSettings()
        {
            CompositePlayerLib.ExportSettingsClass _settings = new CompositePlayerLib.ExportSettingsClass();

            VideoExportProfile profile = m_Profile;
            _settings.AudioBitrate = profile.AudioBitrate;
            _settings.AudioSampleRate = profile.AudioSampleRate;
            _settings.CompressionType = (CompositePlayerLib.VideoCompressionType)profile.CompressionType;
            _settings.FPS = profile.FPS;
            _settings.Height = profile.Height;
            _settings.VideoBitrate = profile.VideoBitrate;
            _settings.Width = profile.Width;
            _settings.WMVVersion = (CompositePlayerLib.WMVVersion)profile.WMVVersion;
            _settings.Quality = profile.Quality;

            return _settings;
        }

        /// <summary>
        /// Queues the clips on the player as one timeline from _startTime to _endTime.
        /// fileTimePosition tracks the clock time reached so far. Clips wholly before the start
        /// only advance it. Gaps between added clips get the NoSignal image. The first added clip
        /// is entered partway, and a clip running past the end is trimmed and ends the loop.
        /// </summary>
        public void LoadCutlist(List<VideoFileInfo> Cutlist, CompositePlayerLib.PlayerClass _player, DateTime _startTime, DateTime _endTime, string _directory)
        {
            int fileCount = 0;

            DateTime fileTimePosition = DateTime.MinValue;
            if (Cutlist.Count > 0)
            {
                fileTimePosition = Cutlist[0].StartTime;
            }

            string noshowImage = AppDomain.CurrentDomain.BaseDirectory + "\\NoSignal.jpg";

            foreach (VideoFileInfo inf in Cutlist)
            {
                // Clips that start at or after the requested end, and all after them, are left out.
                if (inf.StartTime >= _endTime)
                {
                    break;
                }

                // Such clips add nothing to the player, but they move the time position past
                // themselves.
                if (_startTime > inf.EndTime)
                {
                    //Add to total time.
                    fileTimePosition = fileTimePosition.AddMilliseconds(inf.Duration);
                    continue;
                }

                if (inf.StartTime > fileTimePosition)
                {
                    // If the image file is missing, the gap is dropped with no filler, so later
                    // clips play earlier. The gap before the first file added starts before the
                    // requested start, so it is dropped too.
                    if (fileCount > 0 && File.Exists(noshowImage))
                    {
                        // The gap is rounded to whole seconds. For example, a position of 10:00:05
                        // and a clip starting at 10:00:12.6 give an 8 s image.
                        _player.AddImage(noshowImage, 0.0, Math.Round(inf.StartTime.Subtract(fileTimePosition).TotalSeconds));
                    }

                    fileTimePosition = inf.StartTime;
                }

                double startTime = 0;
                // Duration is in milliseconds: 12345 ms gives an end offset of 12.35 s.
                double endTime = Math.Round(inf.Duration / 1000.0, 2);

                // For example, a clip starting at 10:00:00 with _startTime at 10:00:30 is entered
                // 30 s in.
                if (fileCount == 0 && _startTime > inf.StartTime)
                {
                    TimeSpan ts = _startTime.Subtract(inf.StartTime);
                    startTime = ts.TotalSeconds;
                }

                bool cutfile = false;

                // That same clip with _endTime at 10:01:00 gets endTime 30 + 30 = 60 s. A later
                // clip starting at 10:00:50 measures from its own start, giving 0 to 10 s.
                if (inf.EndTime > _endTime)
                {
                    DateTime endTimeReference = _startTime;
                    if (inf.StartTime > _startTime)
                    {
                        endTimeReference = inf.StartTime;
                    }

                    endTime = startTime + _endTime.Subtract(endTimeReference).TotalSeconds;
                    cutfile = true;
                }

                _player.AddFile(_directory + "\\" + inf.FileName, startTime, endTime);

                fileCount++;

                fileTimePosition = fileTimePosition.AddMilliseconds(inf.Duration);

                // The trimmed clip is the last one queued.
                if (cutfile)
                {
                    break;
                }
            }
        }
    }
}
