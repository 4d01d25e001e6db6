using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace ZennoLin.Timeline
{
    /// <summary>
    /// Shows the four export tracks of a clip (track i holds the segments with TrackNumber i) over
    /// the clip's time range, with a time ruler, the play cursor, an overview of the whole clip and
    /// a horizontal scroll bar. Segment edits land in the clip's TimelineSegments.
    /// </summary>
    public partial class ctrlTimeline : XtraUserControl
    {
        public delegate void PositionChangeRequested(DateTime Position);

        /// <summary>
        /// Raised when a shortcut moves the play position; the player is expected to seek there
        /// and report back through PlayPosition.
        /// </summary>
        public event PositionChangeRequested OnPositionChangeRequested;
        /// <summary>
        /// Raised when a track gets its first segment or loses its last one.
        /// </summary>
        public event EventHandler SegmentsAddedOrRemoved;

        private const int RulerHeight = 16;
        private const int TrackHeight = 18;
        private const int TrackSpacing = 2;
        private const int OverviewHeight = 14;
        // A clip is laid out at this scale, or stretched to the visible width when shorter.
        private const double PixelsPerSecond = 4;
        // Clips carry no frame rate; frames are stepped at 25 per second.
        private const double FramesPerSecond = 25;
        private static readonly int[] RulerSteps = { 1, 5, 15, 30, 60, 300, 900, 1800, 3600 };

        // The same colour pairs as the track cells of the clip list.
        private static readonly Color[] TrackColors1 = { Color.FromArgb(0xD6, 0xB8, 0xAB), Color.FromArgb(0xC2, 0xD5, 0xAA), Color.FromArgb(0xB4, 0xAB, 0xD6), Color.FromArgb(0xAC, 0xD0, 0xD7) };
        private static readonly Color[] TrackColors2 = { Color.FromArgb(0xF6, 0xD3, 0xC2), Color.FromArgb(0xDF, 0xF6, 0xC1), Color.FromArgb(0xCE, 0xC2, 0xF6), Color.FromArgb(0xC4, 0xF0, 0xF9) };

        private TimelineTrack[] m_Tracks = new TimelineTrack[4];
        private VideoClip m_CurrentVideoClip;
        private DateTime m_PlayPosition;
        private int m_TrackWidth;

        public ctrlTimeline()
        {
            InitializeComponent();
            for (int i = 0; i < m_Tracks.Length; i++)
            {
                TimelineTrack track = new TimelineTrack(this, DateTime.Now, DateTime.Now);
                track.Index = i;
                track.TrackScroll += new TrackScrollEventHandler(track_TrackScroll);
                track.SegmentsAddedOrRemoved += new EventHandler(track_SegmentsAddedOrRemoved);
                m_Tracks[i] = track;
            }
            // Attached after the tracks, so the cursor and the overview are drawn over them and
            // the layout finds the tracks.
            this.Paint += new PaintEventHandler(ctrlTimeline_Paint);
            this.SizeChanged += new EventHandler(ctrlTimeline_SizeChanged);
            LayoutTracks();
            // The track brushes need Bounds first.
            foreach (TimelineTrack track in m_Tracks)
            {
                track.SegmentColor1 = TrackColors1[track.Index];
                track.SegmentColor2 = TrackColors2[track.Index];
            }
        }

        public VideoClip CurrentVideoClip
        {
            get { return m_CurrentVideoClip; }
            set
            {
                m_CurrentVideoClip = value;
                if (m_CurrentVideoClip != null)
                    m_PlayPosition = m_CurrentVideoClip.StarTime;
                hScroll.Value = 0;
                LayoutTracks();
            }
        }

        /// <summary>
        /// The play position the cursor shows; the view scrolls to keep it visible.
        /// </summary>
        public DateTime PlayPosition
        {
            get { return m_PlayPosition; }
            set
            {
                m_PlayPosition = value;
                if (m_CurrentVideoClip != null)
                {
                    int pos = (int)GetCursorPos();
                    if ((pos < hScroll.Value) || (pos >= hScroll.Value + ClientSize.Width))
                        SetScroll(pos);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Starts a segment on the track at the cursor, or ends the segment under the cursor there.
        /// </summary>
        public void AddSegment(int track)
        {
            if (m_CurrentVideoClip == null)
                return;
            m_Tracks[track].AddPoint(GetCursorPoint(track));
        }

        /// <summary>
        /// Opens the name dialog for the segment of the track under the cursor.
        /// </summary>
        public void ChangeSegmentName(int track)
        {
            if (m_CurrentVideoClip == null)
                return;
            m_Tracks[track].ChangeName(GetCursorPoint(track));
        }

        public void MoveForASecond(int seconds)
        {
            MovePosition(TimeSpan.FromSeconds(seconds));
        }

        public void MoveForAFrame(int frames)
        {
            MovePosition(TimeSpan.FromSeconds(frames / FramesPerSecond));
        }

        /// <summary>
        /// Moves the cursor within the clip and asks the player to follow.
        /// </summary>
        private void MovePosition(TimeSpan howMuch)
        {
            if (m_CurrentVideoClip == null)
                return;
            DateTime position = m_PlayPosition.Add(howMuch);
            if (position < m_CurrentVideoClip.StarTime)
                position = m_CurrentVideoClip.StarTime;
            if (position > m_CurrentVideoClip.EndTime)
                position = m_CurrentVideoClip.EndTime;
            PlayPosition = position;
            if (OnPositionChangeRequested != null)
                OnPositionChangeRequested(position);
        }

        /// <summary>
        /// Sizes the tracks to the clip and reloads the clip's segments, whose positions follow
        /// from their times. Without a clip the control takes no input.
        /// </summary>
        private void LayoutTracks()
        {
            int visibleWidth = Math.Max(1, ClientSize.Width);
            DateTime startTime = DateTime.Now;
            DateTime endTime = startTime;
            m_TrackWidth = visibleWidth;
            if (m_CurrentVideoClip != null)
            {
                startTime = m_CurrentVideoClip.StarTime;
                endTime = m_CurrentVideoClip.EndTime;
                m_TrackWidth = Math.Max(visibleWidth, (int)(endTime.Subtract(startTime).TotalSeconds * PixelsPerSecond));
            }
            foreach (TimelineTrack track in m_Tracks)
            {
                track.Segments.Clear();
                track.StartTime = startTime;
                track.EndTime = endTime;
                track.Bounds = new Rectangle(0, RulerHeight + track.Index * (TrackHeight + TrackSpacing), m_TrackWidth, TrackHeight);
                track.VisibleWidth = visibleWidth;
                if (m_CurrentVideoClip != null)
                    track.LenPerFrame = m_TrackWidth / (endTime.Subtract(startTime).TotalSeconds * FramesPerSecond);
                track.LoadClip(m_CurrentVideoClip);
            }
            hScroll.Maximum = m_TrackWidth - 1;
            hScroll.LargeChange = visibleWidth;
            hScroll.SmallChange = Math.Max(1, visibleWidth / 10);
            SetScroll(hScroll.Value);
            Enabled = (m_CurrentVideoClip != null);
            Invalidate();
        }

        private void SetScroll(int value)
        {
            hScroll.Value = Math.Max(0, Math.Min(value, m_TrackWidth - hScroll.LargeChange));
        }

        private float GetCursorPos()
        {
            TimeSpan length = m_CurrentVideoClip.EndTime.Subtract(m_CurrentVideoClip.StarTime);
            return (float)(m_PlayPosition.Subtract(m_CurrentVideoClip.StarTime).TotalSeconds * m_TrackWidth / length.TotalSeconds);
        }

        private PointF GetCursorPoint(int track)
        {
            Rectangle bounds = m_Tracks[track].Bounds;
            return new PointF(GetCursorPos() - hScroll.Value, bounds.Y + bounds.Height / 2);
        }

        private void ctrlTimeline_SizeChanged(object sender, EventArgs e)
        {
            LayoutTracks();
        }

        private void hScroll_ValueChanged(object sender, EventArgs e)
        {
            foreach (TimelineTrack track in m_Tracks)
                track.ScrollOffset = hScroll.Value;
            Invalidate();
        }

        private void track_TrackScroll(object sender, TrackScrollArgs e)
        {
            SetScroll(e.ScrollValue);
        }

        private void track_SegmentsAddedOrRemoved(object sender, EventArgs e)
        {
            if (SegmentsAddedOrRemoved != null)
                SegmentsAddedOrRemoved(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the ruler, the overview of all four tracks with the visible part framed, and the
        /// cursor in both.
        /// </summary>
        private void ctrlTimeline_Paint(object sender, PaintEventArgs e)
        {
            if (m_CurrentVideoClip == null)
                return;
            Graphics g = e.Graphics;
            int offset = hScroll.Value;
            int visibleWidth = ClientSize.Width;
            int tracksBottom = RulerHeight + m_Tracks.Length * (TrackHeight + TrackSpacing);

            double pixelsPerSecond = m_TrackWidth / m_CurrentVideoClip.EndTime.Subtract(m_CurrentVideoClip.StarTime).TotalSeconds;
            int step = RulerSteps[RulerSteps.Length - 1];
            foreach (int rulerStep in RulerSteps)
            {
                if (rulerStep * pixelsPerSecond >= 70)
                {
                    step = rulerStep;
                    break;
                }
            }
            for (int i = (int)(offset / (step * pixelsPerSecond)); i * step * pixelsPerSecond < offset + visibleWidth; i++)
            {
                float x = (float)(i * step * pixelsPerSecond) - offset;
                g.DrawLine(Pens.Gray, x, RulerHeight - 5, x, RulerHeight - 1);
                g.DrawString(m_CurrentVideoClip.StarTime.AddSeconds(i * step).ToString("HH:mm:ss"), Font, Brushes.Gray, x + 1, 0);
            }

            float sx = visibleWidth / (float)m_TrackWidth;
            float sy = OverviewHeight / (float)(tracksBottom - RulerHeight);
            int overviewTop = tracksBottom + 1;
            g.TranslateTransform(0, overviewTop - RulerHeight * sy);
            foreach (TimelineTrack track in m_Tracks)
                track.DrawTrack(g, sx, sy);
            g.ResetTransform();
            g.DrawRectangle(Pens.Gray, offset * sx, overviewTop, visibleWidth * sx - 1, OverviewHeight);

            float cursor = GetCursorPos();
            g.DrawLine(Pens.Red, cursor - offset, 0, cursor - offset, tracksBottom);
            g.DrawLine(Pens.Red, cursor * sx, overviewTop, cursor * sx, overviewTop + OverviewHeight);
        }
    }
}
