using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CompositePlayerLib;
using talrizo.common;
using ZennoLin.Data;

namespace ContinuousPlayerControl
{
    /// <summary>
    /// Plays the recordings of a channel folder over a time range as one timeline, with
    /// NoSignal.jpg over the gaps between them.
    /// </summary>
    public partial class ucPlayer : UserControl
    {
        private const double FPS = 25.0;

        private PlayerClass m_Player;
        private string m_Directory = string.Empty;
        private List<VideoFileInfo> m_Files = new List<VideoFileInfo>();
        private DateTime m_StartTime = DateTime.Now;
        private DateTime m_EndTime = DateTime.Now;
        /// <summary>
        /// The clock time where the built timeline begins: a seek rebuilds the timeline from the
        /// new position, and the player's positions count from there.
        /// </summary>
        private DateTime m_TimelineStart = DateTime.Now;
        private double m_Position;
        /// <summary>
        /// Counts the timelines built, so frames still queued from an older one are dropped.
        /// </summary>
        private int m_TimelineCount;
        private bool m_Playing;
        private bool m_Paused;
        private bool m_SliderMoved;

        public event EventHandler StateChanged;
        public event EventHandler PositionChanged;

        public ucPlayer()
        {
            InitializeComponent();

            Point[][] play = { new Point[] { new Point(11, 8), new Point(24, 16), new Point(11, 24) } };
            Point[][] pause = { Box(9, 8, 14, 24), Box(18, 8, 23, 24) };
            Point[][] stop = { Box(9, 9, 23, 23) };
            SetPictures(btnPlay, play);
            SetPictures(btnPause, pause);
            SetPictures(btnStop, stop);

            // The right end's setter reads the left and center pictures, so it comes last.
            sldPosition.LeftBitmap = MakeBitmap(4, Color.Gray);
            sldPosition.CenterBitmap = MakeBitmap(8, Color.Gray, Box(0, 15, 8, 17));
            sldPosition.RightBitmap = MakeBitmap(4, Color.Gray);
            sldPosition.TrackerBitmap = MakeBitmap(8, Color.Silver, Box(1, 6, 7, 26));
            sldPosition.Step = 1;
            sldPosition.MaximumValue = 1;
            pnlControls.PerformLayout();
            SetButtons();
        }

        #region Pictures
        private static Point[] Box(int Left, int Top, int Right, int Bottom)
        {
            return new Point[] { new Point(Left, Top), new Point(Right, Top), new Point(Right, Bottom), new Point(Left, Bottom) };
        }

        /// <summary>
        /// A picture 32 high: the shapes filled in the given colour on the control bar's colour.
        /// </summary>
        private static Bitmap MakeBitmap(int Width, Color Fore, params Point[][] Shapes)
        {
            Bitmap bmp = new Bitmap(Width, 32);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush brush = new SolidBrush(Fore))
            {
                g.Clear(Color.FromArgb(48, 48, 48));
                foreach (Point[] shape in Shapes)
                {
                    g.FillPolygon(brush, shape);
                }
            }
            return bmp;
        }

        private static void SetPictures(ImageButton Button, Point[][] Shapes)
        {
            Button.BasicBitmap = MakeBitmap(32, Color.Silver, Shapes);
            Button.HoverBitmap = MakeBitmap(32, Color.White, Shapes);
            Button.ClickBitmap = MakeBitmap(32, Color.Orange, Shapes);
            Button.DisabledBitmap = MakeBitmap(32, Color.FromArgb(80, 80, 80), Shapes);
        }
        #endregion

        #region Properties
        public bool FilesLoaded
        {
            get { return m_Files.Count > 0; }
        }

        /// <summary>
        /// The range loaded: the one asked for, cut to the recordings there are.
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
        }

        public DateTime EndTime
        {
            get { return m_EndTime; }
        }

        public string Directory
        {
            get { return m_Directory; }
        }

        /// <summary>
        /// The clock time of the frame shown.
        /// </summary>
        public DateTime Position
        {
            get { return m_TimelineStart.AddSeconds(m_Position); }
        }

        public bool Playing
        {
            get { return m_Playing; }
        }

        public bool Paused
        {
            get { return m_Paused; }
        }

        public List<VideoFileInfo> GetVideoInfos()
        {
            return m_Files;
        }
        #endregion

        #region Loading
        /// <summary>
        /// Loads the recordings of Directory that overlap Start..End, stopped at the start.
        /// Returns false when there are none.
        /// </summary>
        public bool LoadRange(string Directory, DateTime Start, DateTime End)
        {
            Stop();
            if (m_Player == null)
            {
                m_Player = new PlayerClass();
                m_Player.FrameReceived += new _IPlayerEvents_FrameReceivedEventHandler(m_Player_FrameReceived);
                m_Player.Open(pnlVideo.Handle.ToInt32(), pnlVideo.Width, pnlVideo.Height, FPS);
            }
            m_Files = GetVideoFiles(m_Player, Directory, Start, End);
            m_Directory = Directory;
            if (m_Files.Count > 0)
            {
                VideoFileInfo last = m_Files[m_Files.Count - 1];
                m_StartTime = Start > m_Files[0].StartTime ? Start : m_Files[0].StartTime;
                m_EndTime = End < last.EndTime ? End : last.EndTime;
                BuildTimeline(m_StartTime);
                sldPosition.MaximumValue = (int)m_EndTime.Subtract(m_StartTime).TotalSeconds;
            }
            else
            {
                m_Player.Clear();
            }
            OnStateChanged();
            return m_Files.Count > 0;
        }

        /// <summary>
        /// The recordings of Directory that overlap Start..End, in time order. A recording's name
        /// is its start time (yyyyMMddHHmmss.wmv).
        /// </summary>
        private static List<VideoFileInfo> GetVideoFiles(PlayerClass Player, string Directory, DateTime Start, DateTime End)
        {
            List<VideoFileInfo> found = new List<VideoFileInfo>();
            foreach (string file in System.IO.Directory.GetFiles(Directory, "*.wmv"))
            {
                DateTime fileStart;
                if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(file), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out fileStart) && fileStart < End)
                {
                    VideoFileInfo info = new VideoFileInfo();
                    info.FileName = Path.GetFileName(file);
                    info.StartTime = fileStart;
                    found.Add(info);
                }
            }
            found.Sort(delegate(VideoFileInfo a, VideoFileInfo b) { return a.StartTime.CompareTo(b.StartTime); });

            List<VideoFileInfo> files = new List<VideoFileInfo>();
            for (int i = 0; i < found.Count; i++)
            {
                // Of the recordings started by the range start only the last can reach into it, so
                // the earlier ones are not measured.
                if (i + 1 < found.Count && found[i + 1].StartTime <= Start)
                    continue;
                found[i].Duration = (int)(Player.GetFileLength(Directory + @"\" + found[i].FileName) * 1000);
                if (found[i].EndTime > Start)
                    files.Add(found[i]);
            }
            return files;
        }

        /// <summary>
        /// Builds the timeline from From to the end of the range, as the export tasks' LoadCutlist
        /// do: the files in order, NoSignal.jpg over the gaps.
        /// </summary>
        private void BuildTimeline(DateTime From)
        {
            string NoSignalImage = System.AppDomain.CurrentDomain.BaseDirectory + "\\NoSignal.jpg";
            DateTime date = From;

            m_Player.Clear();
            foreach (VideoFileInfo fileInfo in m_Files)
            {
                if (fileInfo.EndTime <= date)
                    continue;
                if (fileInfo.StartTime > date)
                {
                    m_Player.AddImage(NoSignalImage, 0, fileInfo.StartTime.Subtract(date).TotalSeconds);
                    date = fileInfo.StartTime;
                }
                DateTime fileEnd = fileInfo.EndTime < m_EndTime ? fileInfo.EndTime : m_EndTime;
                m_Player.AddFile(m_Directory + @"\" + fileInfo.FileName, date.Subtract(fileInfo.StartTime).TotalSeconds, fileEnd.Subtract(fileInfo.StartTime).TotalSeconds);
                date = fileEnd;
            }
            m_Player.Build();
            m_TimelineCount++;
            m_TimelineStart = From;
            ShowPosition(0);
        }

        /// <summary>
        /// Refills each clip's files from its folder for its range, before an export. A clip with
        /// no recordings there is reported over Owner.
        /// </summary>
        public static void LoadCutlistForPlaylist(Playlist Playlist, Form Owner)
        {
            PlayerClass player = new PlayerClass();
            foreach (VideoClip clip in Playlist.Playitems)
            {
                clip.ClipFiles = GetVideoFiles(player, clip.Directory, clip.StarTime, clip.EndTime);
                if (clip.ClipFiles.Count == 0)
                {
                    MessageBox.Show(Owner, string.Format("There are no recordings for the clip '{0}' ({1} - {2}).", clip.ClipName, clip.StarTime, clip.EndTime), "ZennoLin Player", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        #endregion

        #region Playing
        public void Play()
        {
            if (!FilesLoaded || m_Playing)
                return;
            m_Player.Play();
            m_Playing = true;
            m_Paused = false;
            OnStateChanged();
        }

        public void Pause()
        {
            if (!m_Playing)
                return;
            m_Player.Pause();
            m_Playing = false;
            m_Paused = true;
            OnStateChanged();
        }

        /// <summary>
        /// Stops and goes back to the start of the range.
        /// </summary>
        public void Stop()
        {
            if (!m_Playing && !m_Paused)
                return;
            m_Player.Stop();
            m_Playing = false;
            m_Paused = false;
            BuildTimeline(m_StartTime);
            OnStateChanged();
        }

        /// <summary>
        /// Moves to a clock time within the range, playing on if it was playing.
        /// </summary>
        public void Seek(DateTime Time)
        {
            if (!FilesLoaded)
                return;
            if (Time < m_StartTime)
                Time = m_StartTime;
            else if (Time > m_EndTime)
                Time = m_EndTime;
            m_Player.Stop();
            BuildTimeline(Time);
            if (m_Playing)
                m_Player.Play();
        }

        private void m_Player_FrameReceived(double Position, object pMediaSampleUnk)
        {
            try
            {
                int timeline = m_TimelineCount;
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        if (timeline == m_TimelineCount)
                            ShowPosition(Position);
                    }));
                }
            }
            finally
            {
                Marshal.ReleaseComObject(pMediaSampleUnk);
            }
        }

        private void ShowPosition(double Position)
        {
            m_Position = Position;
            if (!sldPosition.Capture)
                sldPosition.Value = (int)this.Position.Subtract(m_StartTime).TotalSeconds;
            if (PositionChanged != null)
                PositionChanged(this, EventArgs.Empty);

            // The player raises no end of its own: the range is played out at its last frames.
            if (m_Playing && this.Position.AddSeconds(2.5 / FPS) >= m_EndTime)
                Stop();
        }

        private void OnStateChanged()
        {
            SetButtons();
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        private void SetButtons()
        {
            btnPlay.Enabled = FilesLoaded && !m_Playing;
            btnPause.Enabled = m_Playing;
            btnStop.Enabled = m_Playing || m_Paused;
        }
        #endregion

        private void btnPlay_Click(object sender, EventArgs e)
        {
            Play();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            Pause();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void sldPosition_OnValueChanged(int value)
        {
            m_SliderMoved = true;
        }

        /// <summary>
        /// A drag of the slider seeks when it is let go.
        /// </summary>
        private void sldPosition_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_SliderMoved)
            {
                m_SliderMoved = false;
                Seek(m_StartTime.AddSeconds(sldPosition.Value));
            }
        }

        private void pnlVideo_Resize(object sender, EventArgs e)
        {
            if (m_Player != null)
                m_Player.SetSize(0, 0, pnlVideo.Width, pnlVideo.Height);
        }
    }
}
