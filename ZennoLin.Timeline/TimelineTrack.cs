/*
 * Keeps a row of named segments on a timeline, draws it on a parent control and lets the user edit
 * it with the mouse. The constructor that takes a parent hooks that parent's paint and mouse
 * events. Mouse move arms an action and a segment: drag an edge, Alt for delete, Ctrl for split.
 * Mouse down then carries it out, or adds a segment in empty space, and later moves drag the armed
 * edge. Segment positions are pixels from the timeline start, and times come from them by a linear
 * map of StartTime..EndTime onto Bounds.Width. Edits raise TrackDirty, or SegmentsAddedOrRemoved
 * when the list goes from empty to one or back to empty; additions and removals are mirrored in a
 * loaded VideoClip, and Release unhooks the parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZennoLin.Data;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;
using DevExpress.Utils;

namespace ZennoLin.Timeline
{
    /// <summary>
    /// Holds its own segment list plus the interaction state shared between the mouse handlers: the
    /// armed action, the selected segment and the button-down flag.
    /// </summary>
    public class TimelineTrack
    {
        /// <summary>
        /// Segments in insertion order, not sorted by position; every hit test returns the first
        /// match in this order.
        /// </summary>
        private List<TimelineSegment> _segments = new List<TimelineSegment>();
        private int _index;
        /// <summary>
        /// Track rectangle in the parent's client coordinates; its Width is also the pixel length
        /// that the time range is spread over.
        /// </summary>
        private Rectangle _bounds = new Rectangle();
        private Color _segmentColor1 = Color.Black;
        private Color _segmentColor2 = Color.Blue;
        /// <summary>
        /// Replaced by a vertical gradient the first time Bounds or either colour is set; until
        /// then segments are filled with this solid brush.
        /// </summary>
        private Brush _trackBrush = new SolidBrush(Color.Red);
        private Pen _trackLinesPen;
        /// <summary>
        /// Pixels subtracted from a stored segment position to get its x on screen.
        /// </summary>
        private int _scrollOffset;
        public event TrackScrollEventHandler TrackScroll;
        public event EventHandler TrackDirty;
        public event EventHandler SegmentsAddedOrRemoved;
        /// <summary>
        /// Set while hovering and read by MouseDown and the drag branch of MouseMove; None means a
        /// press in empty track space creates a segment.
        /// </summary>
        private TrackAction _trackAction = TrackAction.None;
        private Control _parent;
        private TimelineSegment _selectedSegment;
        /// <summary>
        /// True from a press inside Bounds until MouseUp; it switches MouseMove from hover
        /// detection to dragging.
        /// </summary>
        private bool _mouseDown;
        /// <summary>
        /// Width of the visible strip; drags within 50 px of either side of it trigger TrackScroll.
        /// </summary>
        private int _visibleWidth;
        private DateTime _startTime = DateTime.Now;
        private DateTime _endTime = DateTime.Now;
        private Font _segmentFont;
        /// <summary>
        /// Pixels left free before the next segment when a new segment's end is placed by
        /// GetEndOfSegment.
        /// </summary>
        private double _lenPerFrame = 0.141;
        /// <summary>
        /// Static, so it is shared by every track instance. Hover sets it false when it arms Delete
        /// or Split; a drag step or a completed delete sets it true, which stops another delete or
        /// split until hover re-arms.
        /// </summary>
        private  static bool _actionOnce;
        private ToolTipController _toolTip;
        /// <summary>
        /// When set, segments added or removed here are also added to or removed from this clip's
        /// TimelineSegments list.
        /// </summary>
        private VideoClip _videoClip;
        
        /// <summary>
        /// A track made this way has no parent and hooks no events, and its line pen is the shared
        /// Pens.Silver; Release returns at once for it.
        /// </summary>
        public TimelineTrack()
        {
            _trackLinesPen = Pens.Silver;
            _segmentFont = new Font("Verdana", 8);
            _toolTip = new ToolTipController();
            _toolTip.Rounded = true;
        }
        /// <summary>
        /// Hooks seven parent events; each one must be matched by the removal in Release, or the
        /// parent keeps this track alive.
        /// </summary>
        public TimelineTrack(Control parent,DateTime startTime,DateTime endTime)
        {
            _trackLinesPen = new Pen(Color.FromArgb(176, 176, 174), 1);
            _segmentFont = new Font("Verdana", 8);
            _parent = parent;
            _startTime = startTime;
            _endTime = endTime;
            _parent.Paint += new PaintEventHandler(Parent_Paint);
            _parent.MouseLeave += new EventHandler(Parent_MouseLeave);
            _parent.MouseMove += new MouseEventHandler(Parent_MouseMove);
            _parent.MouseUp += new MouseEventHandler(Parent_MouseUp);
            _parent.MouseDown += new MouseEventHandler(Parent_MouseDown);
            _parent.MouseClick += new MouseEventHandler(Parent_MouseClick);
            _parent.MouseDoubleClick += new MouseEventHandler(Parent_MouseDoubleClick);

            // Delays are in milliseconds: a hint shows after 3 s over a segment and hides again
            // after 1 s.
            _toolTip = new ToolTipController();
            _toolTip.AutoPopDelay = 1000;
            _toolTip.InitialDelay = 3000;
            _toolTip.ReshowDelay = 2000;
        }

        public List<TimelineSegment> Segments
        {
            get { return _segments; }
            set { _segments = value; }
        }
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Not serialized; positions depend on it, so AddSegment and GetTime give different results
        /// until it is set.
        /// </summary>
        [XmlIgnore]
        public Rectangle Bounds
        {
            get { return _bounds; }
            // The old brush is disposed before a new gradient sized to the new bounds is built, so
            // the fill always spans the current track height.
            set 
            { 
                _bounds = value;
                _trackBrush.Dispose();
                _trackBrush = GetBrush();
                if (TrackDirty != null)
                    TrackDirty(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Changing either colour rebuilds the brush but raises no TrackDirty, so the caller must
        /// repaint.
        /// </summary>
        [XmlIgnore]
        public Color SegmentColor1
        {
            get { return _segmentColor1; }
            set
            {
                _segmentColor1 = value;
                _trackBrush.Dispose();
                _trackBrush = GetBrush();
            }
        }
        [XmlIgnore]
        public Color SegmentColor2
        {
            get { return _segmentColor2; }
            set
            {
                _segmentColor2 = value;
                _trackBrush.Dispose();
                _trackBrush = GetBrush();
            }
        }
        [XmlIgnore]
        public int ScrollOffset
        {
            get { return _scrollOffset; }
            set { _scrollOffset = value; }
        }
        [XmlIgnore]
        public int VisibleWidth
        {
            get { return _visibleWidth; }
            set { _visibleWidth = value; }
        }
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        public double LenPerFrame
        {
            get { return _lenPerFrame; }
            set { _lenPerFrame = value; }
        }
        /// <summary>
        /// Draws the baseline, then each segment's filled box with a white outline, then a centred
        /// label clipped to the visible part of the segment.
        /// </summary>
        public void Draw(Graphics g)
        {
            // Baseline runs along the bottom edge, starting at the track origin shifted by the
            // scroll offset.
            Point pt1 = new Point(Bounds.X - ScrollOffset, Bounds.Bottom);
            Point pt2 = new Point(Bounds.Right, Bounds.Bottom);
            g.DrawLine(_trackLinesPen, pt1, pt2);
           
            foreach (TimelineSegment segment in _segments)
            {
                RectangleF rect = new RectangleF(segment.StartPos - ScrollOffset, Bounds.Y, segment.EndPos - segment.StartPos, Bounds.Height);
                g.FillRectangle(_trackBrush, rect);
                g.DrawRectangle(Pens.White, rect.X, rect.Y, rect.Width, rect.Height);

                // Clamps the label's left edge to the visible area: a segment that begins off
                // screen to the left starts its label at x 0.
                float startVisiblePos = segment.StartPos - ScrollOffset;
                if (startVisiblePos < 0)
                    startVisiblePos = 0;
                // Width of the label box, limited to the segment width. With StartPos 100, EndPos
                // 300 and ScrollOffset 150 this gives x 0 and width 150, the visible part; with
                // ScrollOffset 0 it is x 100 and width 200.
                float endVisiblePos = segment.EndPos - ScrollOffset;
                if (endVisiblePos > segment.EndPos - segment.StartPos) 
                    endVisiblePos = segment.EndPos - segment.StartPos;
                // Stops the label box from running past the visible width.
                if (endVisiblePos >= VisibleWidth)
                    endVisiblePos = VisibleWidth - startVisiblePos;
                // Labels narrower than 10 px are skipped entirely.
                if (endVisiblePos > 10)
                {
                    RectangleF textRect = new RectangleF(startVisiblePos, Bounds.Y, endVisiblePos, Bounds.Height);
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    string text = segment.Name;
                    SizeF stringSize = g.MeasureString(segment.Name, _segmentFont);
                    if (stringSize.Width > textRect.Width)
                    {
                        // Estimates how many characters fit from the width of one "8" glyph. A 60
                        // px box with a 7 px glyph keeps 8 characters and then adds "...".
                        SizeF widthSize = g.MeasureString("8", _segmentFont);
                        int numOfChars = (int)(textRect.Width / widthSize.Width);
                        if (numOfChars > 0)
                        {
                            text = text.Substring(0, numOfChars);
                            text += "...";
                        }
                    }
                    g.DrawString(text, _segmentFont, Brushes.Black, textRect, stringFormat);
                    stringFormat.Dispose();
                }
            }
        }
        /// <summary>
        /// Draws the segments scaled by sx and sy with no scroll offset, label or baseline; the
        /// gradient brush is built for the scaled bounds and disposed at the end.
        /// </summary>
        public void DrawTrack(Graphics g, float sx, float sy)
        {
            Rectangle bounds = new Rectangle(
                (int)(Bounds.X * sx), (int)(Bounds.Y * sy), 
                (int)(Bounds.Width * sx), (int)(Bounds.Height * sy));
            Brush brush = GetBrush(bounds);
            foreach (TimelineSegment segment in _segments)
            {
                RectangleF rect = new RectangleF(
                    segment.StartPos * sx, Bounds.Y * sy,
                    (segment.EndPos - segment.StartPos) * sx, Bounds.Height * sy);
                g.FillRectangle(brush, rect);
            }
            // Outlines are drawn in a second pass so a later fill never covers an earlier
            // segment's outline.
            foreach (TimelineSegment segment in _segments)
            {
                RectangleF rect = new RectangleF(
                    segment.StartPos * sx, Bounds.Y * sy,
                    (segment.EndPos - segment.StartPos) * sx, Bounds.Height * sy);
                g.DrawRectangle(Pens.White, rect.X, rect.Y, rect.Width, rect.Height);
            }
            brush.Dispose();
            brush = null;
        }
        /// <summary>
        /// Unhooks every handler the parent constructor attached. Without this the parent keeps the
        /// track alive and it still reacts to mouse input. Tracks built with the parameterless
        /// constructor have no parent and return at once. Others also free their pen, font, brush
        /// and tooltip.
        /// </summary>
        public void Release()
        {
            if (_parent == null)
                return;
            
            // Removing with a new delegate works because delegates to the same method on the same
            // instance compare equal.
            _parent.Paint -= new PaintEventHandler(Parent_Paint);
            _parent.MouseLeave -= new EventHandler(Parent_MouseLeave);
            _parent.MouseMove -= new MouseEventHandler(Parent_MouseMove);
            _parent.MouseUp -= new MouseEventHandler(Parent_MouseUp);
            _parent.MouseDown -= new MouseEventHandler(Parent_MouseDown);
            _parent.MouseClick -= new MouseEventHandler(Parent_MouseClick);
            _parent.MouseDoubleClick -= new MouseEventHandler(Parent_MouseDoubleClick);
            // After this the track must not be drawn again, as its pen, font, brush and tooltip
            // are gone.
            _trackLinesPen.Dispose();
            _segmentFont.Dispose();
            _trackBrush.Dispose();
            _toolTip.Dispose();
        }
        /// <summary>
        /// The point is in screen coordinates. Over an existing segment it moves that segment's end
        /// to the point; otherwise it starts a new segment there that runs up to the next segment
        /// or the track end.
        /// </summary>
        public void AddPoint(PointF pt)
        {
            TimelineSegment segment = HitTestSegment(pt);
            if (segment != null)
            {
                segment.EndPos = pt.X + ScrollOffset;
                segment.EndTime = GetTime(segment.EndPos);
                if (TrackDirty != null)
                    TrackDirty(this, EventArgs.Empty);
            }
            else
            {
                TimelineSegment newSegment = new TimelineSegment();
                newSegment.StartPos = pt.X + ScrollOffset;
                // Takes the screen x because GetEndOfSegment compares it with on-screen starts;
                // the result is already in stored coordinates.
                newSegment.EndPos = GetEndOfSegment(pt.X);
                newSegment.StartTime = GetTime(newSegment.StartPos);
                newSegment.EndTime = GetTime(newSegment.EndPos);
                newSegment.TrackNumber = _index;
                // The number is the current count plus one.
                newSegment.Name = string.Format("Segment {0}", _segments.Count + 1);
                // Decides which event fires: the first segment on an empty track raises
                // SegmentsAddedOrRemoved, any later one raises TrackDirty.
                bool noSegmentsExists = (_segments.Count == 0);
                _segments.Add(newSegment);
                if (_videoClip != null)
                    _videoClip.TimelineSegments.Add(newSegment);
                if (!noSegmentsExists)
                {
                    if (TrackDirty != null)
                        TrackDirty(this, EventArgs.Empty);
                }
                else if (SegmentsAddedOrRemoved != null)
                    SegmentsAddedOrRemoved(this, EventArgs.Empty);
            }
            _parent.Refresh();
        }
        /// <summary>
        /// Rebuilds pixel positions from the segment's stored times with the current Bounds and
        /// time range, so those must be set first. It raises no event and does not touch the clip
        /// list.
        /// </summary>
        public void AddSegment(TimelineSegment segment)
        {
            segment.StartPos = GetPos(segment.StartTime);
            segment.EndPos = GetPos(segment.EndTime);
            _segments.Add(segment);
        }
        /// <summary>
        /// Takes the clip's segments whose TrackNumber equals Index and keeps the same objects, so
        /// later edits change the clip's segments directly. A null clip only clears the link.
        /// </summary>
        public void LoadClip(VideoClip videoClip)
        {
            _videoClip = videoClip;
            if (_videoClip == null)
                return;
            foreach (TimelineSegment segment in _videoClip.TimelineSegments)
            {
                if (segment.TrackNumber == Index)
                {
                    AddSegment(segment);
                }
            }
            _parent.Refresh();
        }
        
        /// <summary>
        /// Opens frmSegmentName for the segment under the point. When that returns OK the parent
        /// repaints, and the segment is removed first if the form's DeleteSegment flag is set.
        /// </summary>
        public void ChangeName(PointF pt)
        {
            TimelineSegment segment = HitTestSegment(pt);
            if (segment != null)
            {
                frmSegmentName fsn = new frmSegmentName(segment);
                if (fsn.ShowDialog() == DialogResult.OK)
                {
                    if (fsn.DeleteSegment)
                        DeleteSegment(segment);
                    _parent.Refresh();
                }
                fsn.Dispose();
                fsn = null;
            }
        }
        
        
        /// <summary>
        /// The gradient is anchored to the whole track, top to bottom, so every segment shares one
        /// shading rather than each getting its own.
        /// </summary>
        private Brush GetBrush()
        {
            return new LinearGradientBrush(Bounds,SegmentColor1,SegmentColor2,LinearGradientMode.Vertical);
        }
        private Brush GetBrush(Rectangle bounds)
        {
            return new LinearGradientBrush(bounds, SegmentColor1, SegmentColor2, LinearGradientMode.Vertical);
        }
        /// <summary>
        /// Finds the nearest segment that starts to the right of the screen x, and returns its
        /// start minus _lenPerFrame. With starts at 300 and 500, no scroll and x 200, the result is
        /// 300 - 0.141. With no segment to the right it returns Bounds.Right; -1 marks that none
        /// was found yet.
        /// </summary>
        private float GetEndOfSegment(float position)
        {
            float result = -1;
            foreach (TimelineSegment segment in _segments)
            {
                if (segment.StartPos - ScrollOffset > position)
                {
                    if (result == -1)
                        result = segment.StartPos - (float)_lenPerFrame; 
                    else if (segment.StartPos - (float)_lenPerFrame < result)
                        result = segment.StartPos - (float)_lenPerFrame;
                }
            }
            if (result == -1)
                result = Bounds.Right;
            return result;
        }
        /// <summary>
        /// Rectangle test in screen coordinates; RectangleF.Contains includes the left edge and
        /// excludes the right, so a point exactly on EndPos misses.
        /// </summary>
        private TimelineSegment HitTestSegment(PointF pt)
        {
            foreach (TimelineSegment segment in _segments)
            {
                RectangleF rect = new RectangleF(segment.StartPos - ScrollOffset, Bounds.Y, segment.EndPos - segment.StartPos, Bounds.Height); 
                if (rect.Contains(pt))
                    return segment;
            }
            return null;
        }
        /// <summary>
        /// Hits a 6 px strip centred on the start edge. MouseMove tries this before the right-edge
        /// test, so where one segment ends at the next one's start the start edge wins.
        /// </summary>
        private TimelineSegment HitTestSegmentLeft(PointF pt)
        {
            int leeway = 3;
            foreach (TimelineSegment segment in _segments)
            {
                RectangleF rect = new RectangleF(
                    segment.StartPos - ScrollOffset - leeway, Bounds.Y,
                    2*leeway, Bounds.Height);
                if (rect.Contains(pt))
                    return segment;
            }
            return null;
        }
        private TimelineSegment HitTestSegmentRight(PointF pt)
        {
            int leeway = 3;
            foreach (TimelineSegment segment in _segments)
            {
                RectangleF rect = new RectangleF(
                    segment.EndPos - ScrollOffset - leeway, Bounds.Y,
                    2*leeway, Bounds.Height);
                if (rect.Contains(pt))
                    return segment;
            }
            return null;
        }
        private bool IsOnTrack(PointF pt)
        {
            // Coordinates are truncated to whole pixels before the test.
            return Bounds.Contains((int)pt.X, (int)pt.Y); 
        }
        /// <summary>
        /// Linear map from a stored pixel position to a time. A 60 s range over a 600 px track is
        /// 0.1 s per pixel, so position 125 gives 12 s and 500 ms after StartTime; anything below a
        /// millisecond is dropped.
        /// </summary>
        private DateTime GetTime(float pos)
        {
            TimeSpan timeSpan = _endTime.Subtract(_startTime);
            double secsPerPixel = timeSpan.TotalSeconds / Bounds.Width;
            double posSecs = secsPerPixel * pos;
            int secs = (int)posSecs;
            int millisecs = (int)((posSecs - secs) * 1000);
            return _startTime.Add(new TimeSpan(0, 0, 0, secs, millisecs));
        }
        /// <summary>
        /// Inverse of GetTime: 12.5 s on the same track gives 12.5 × 10 px/s = 125.
        /// </summary>
        private float GetPos(DateTime time)
        {
            TimeSpan timeSpan = _endTime.Subtract(_startTime);
            double PixelsPerSec = Bounds.Width / timeSpan.TotalSeconds;
            return (float)(time.Subtract(_startTime).TotalSeconds * PixelsPerSec);
        }
        /// <summary>
        /// True if the stored position falls within any other segment, counting both its ends; the
        /// drag code uses it to keep an edge out of a neighbour.
        /// </summary>
        private bool IsSegmentContained(int pos,TimelineSegment refSegment)
        {
            foreach (TimelineSegment segment in _segments)
            {
                if (segment == refSegment)
                    continue;
                if ((pos >= segment.StartPos) && (pos <= segment.EndPos))
                    return true;
            }
            return false;
        }
        
        
        private void Parent_Paint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }

        /// <summary>
        /// Public so it can also be called directly; without the button down it picks the action
        /// from modifiers and edges, and with it held it drags the armed edge.
        /// </summary>
        public void Parent_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_mouseDown)
            {
                // Cleared on every hover move, so an action only stays armed while the cursor
                // stays on its target.
                _trackAction = TrackAction.None;
                if (Bounds.Contains(e.Location))
                {
                    TimelineSegment segment = HitTestSegment(e.Location);

                    // Exact comparison: Alt together with Shift or Ctrl does not arm delete.
                    if (Control.ModifierKeys == Keys.Alt)
                    {
                        if (segment != null)
                        {
                            _parent.Cursor = Cursors.Cross;
                            _selectedSegment = segment;
                            _trackAction = TrackAction.Delete;
                            _actionOnce = false;
                            return;
                        }
                        else
                        {
                            _parent.Cursor = Cursors.Arrow;
                            _selectedSegment = null;
                            return;
                        }
                    }

                    if (Control.ModifierKeys == Keys.Control)
                    {
                        if (segment != null)
                        {
                            _parent.Cursor = Cursors.VSplit;
                            _selectedSegment = segment;
                            _trackAction = TrackAction.Split;
                            _actionOnce = false;
                            return;
                        }
                        else
                        {
                            _parent.Cursor = Cursors.Arrow;
                            _selectedSegment = null;
                            return;
                        }
                    }

                    // The hint shows only over a segment body with no modifier held, since the Alt
                    // and Ctrl branches return before this.
                    if (segment != null)
                        _toolTip.ShowHint(segment.Name, ToolTipLocation.BottomLeft, _parent.PointToScreen(e.Location));

                    segment = HitTestSegmentLeft(e.Location);
                    if (segment == null)
                    {
                        segment = HitTestSegmentRight(e.Location);
                        if (segment != null)
                            _trackAction = TrackAction.Right;
                    }
                    else
                        _trackAction = TrackAction.Left;
                    if (segment != null)
                    {
                        _selectedSegment = segment;
                        _parent.Cursor = Cursors.SizeWE;
                        return;
                    }
                    else
                    {
                        _trackAction = TrackAction.None;
                        _selectedSegment = null;
                        _parent.Cursor = Cursors.Arrow;
                        return;
                    }
                }
            }
            else
            {
                // Dragging needs an action and a segment armed by the previous hover. Any action
                // other than Left goes through the end-edge branch below.
                if ((_trackAction != TrackAction.None) && (_selectedSegment != null))
                {
                    _actionOnce = true;
                    int pos = e.X + ScrollOffset;
                    if (_trackAction == TrackAction.Left)
                    {
                        // Left edge rules: stay at least 10 px before the end, stay at position 1
                        // or more, stay 1 s or more before EndTime, and don't enter another
                        // segment. A rejected move returns before refreshing or scrolling.
                        if ((_selectedSegment.EndPos - pos) < 10)
                            return;
                        if (pos < 1)
                            return;
                        DateTime time = GetTime(pos);
                        TimeSpan timeSpan = _selectedSegment.EndTime.Subtract(time);
                        if (timeSpan.TotalSeconds < 1)
                            return;

                        if (IsSegmentContained(pos, _selectedSegment))
                            return;

                        _selectedSegment.StartPos = pos;
                        _selectedSegment.StartTime = time;
                        if (TrackDirty != null)
                            TrackDirty(this, EventArgs.Empty);
                    }
                    else
                    {
                        // Right edge rules mirror the left: at least 10 px and 1 s after the
                        // start, no further than Bounds.Width, and not inside another segment.
                        if ((pos - _selectedSegment.StartPos) < 10)
                            return;
                        if (pos > Bounds.Width)
                            return;
                        DateTime time = GetTime(pos);
                        TimeSpan timeSpan = time.Subtract(_selectedSegment.StartTime);
                        if (timeSpan.TotalSeconds < 1)
                            return;

                        if (IsSegmentContained(pos, _selectedSegment))
                            return;

                        _selectedSegment.EndPos = pos;
                        _selectedSegment.EndTime = GetTime(pos);
                        if (TrackDirty != null)
                            TrackDirty(this, EventArgs.Empty);
                    }
                    // Near either side of the visible strip it asks to scroll by 1 % of the hidden
                    // width: a 2000 px track with 800 px visible moves 12 px per mouse move.
                    // ScrollOffset itself is changed only by a TrackScroll handler, and the value
                    // is not clamped here.
                    if ((VisibleWidth - e.X) < 50)
                    {
                        int scrollValue = ScrollOffset + (int)(0.01*(Bounds.Width - VisibleWidth));
                        if (TrackScroll != null)
                            TrackScroll(this, new TrackScrollArgs(scrollValue));
                    }
                    else if (e.X < 50)
                    {
                        int scrollValue = ScrollOffset - (int)(0.01 * (Bounds.Width - VisibleWidth));
                        if (TrackScroll != null)
                            TrackScroll(this, new TrackScrollArgs(scrollValue));
                    }
                    _parent.Refresh();
                }
            }
        }
        /// <summary>
        /// Leaving the parent disarms any action but keeps _mouseDown, which is cleared only on
        /// MouseUp or inside MouseDown.
        /// </summary>
        private void Parent_MouseLeave(object sender, EventArgs e)
        {
            _parent.Cursor = Cursors.Arrow;
            if (_trackAction != TrackAction.None)
            {
                _trackAction = TrackAction.None;
                _selectedSegment = null;
            }
        }
        /// <summary>
        /// Ends a drag; the selected segment stays until the next hover replaces or clears it.
        /// </summary>
        private void Parent_MouseUp(object sender, MouseEventArgs e)
        {
            _mouseDown = false;
            _trackAction = TrackAction.None;
        }
        /// <summary>
        /// Presses outside Bounds are ignored, so a press acts only on the track whose row it hits.
        /// </summary>
        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            if (!Bounds.Contains(e.Location))
                return;
            _mouseDown = true;
            if (_trackAction == TrackAction.Delete)
            {
                if ((_selectedSegment != null) && !_actionOnce)
                {
                    TimelineSegment segment = _selectedSegment;
                    DialogResult result = XtraMessageBox.Show(
                        string.Format("Are you sure you want to delete {0}?",segment.Name), 
                        "ZennoLin Player",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
                    // Cancel and No both leave the segment in place and end the press, as the
                    // modal dialog can swallow the matching MouseUp.
                    if ((result == DialogResult.Cancel) || (result == DialogResult.No))
                    {
                        _trackAction = TrackAction.None;
                        _mouseDown = false;
                        return;
                    }
                    // The segment leaves both this track's list and the clip's list, so it
                    // disappears from the saved data too.
                    _segments.Remove(segment);
                    if (_videoClip != null)
                        _videoClip.TimelineSegments.Remove(segment);
                    // Blocks a second delete from the same arming until hover sets the flag false
                    // again.
                    _actionOnce = true;
                    _parent.Refresh();
                    _trackAction = TrackAction.None;
                    if (_segments.Count > 0)
                    {
                        if (TrackDirty != null)
                            TrackDirty(this, EventArgs.Empty);
                    }
                    else if (SegmentsAddedOrRemoved != null)
                        SegmentsAddedOrRemoved(this, EventArgs.Empty);
                    _mouseDown = false;
                }
            }
            else if ((_trackAction == TrackAction.Split) && !_actionOnce)
            {
                // Cuts the segment so it ends at the click; no segment is created for the part
                // after the cut.
                if (_selectedSegment != null)
                {
                    float pos = e.X + ScrollOffset;
                    DateTime newEndTime = GetTime(pos);
                    TimeSpan timeSpan = newEndTime.Subtract(_selectedSegment.StartTime);
                    // A cut less than 1 s after the segment start is refused and disarms the
                    // action.
                    if (timeSpan.TotalSeconds < 1)
                    {
                        _trackAction = TrackAction.None;
                        return;
                    }
                    _selectedSegment.EndPos = pos;
                    _selectedSegment.EndTime = newEndTime;
                    _parent.Refresh();
                    _trackAction = TrackAction.None;
                    if (TrackDirty != null)
                        TrackDirty(this, EventArgs.Empty);
                }
            }
            else if (_trackAction == TrackAction.Left)
            {
            }
            else if (_trackAction == TrackAction.Right)
            {
            }
            else
            {
                // Plain press: adds a segment only in empty track space, using the same rules as
                // AddPoint. Presses on edges arm Left or Right, which are handled above by doing
                // nothing, so only the button-down flag is set for the drag.
                TimelineSegment segment = HitTestSegment(e.Location);
                if (segment != null)
                    return;
                if (!IsOnTrack(e.Location))
                    return;
                TimelineSegment newSegment = new TimelineSegment();
                newSegment.StartPos = e.X + ScrollOffset;
                newSegment.EndPos = GetEndOfSegment(e.X); 
                newSegment.StartTime = GetTime(newSegment.StartPos);
                newSegment.EndTime = GetTime(newSegment.EndPos);
                newSegment.TrackNumber = _index;
                newSegment.Name = string.Format("Segment {0}", _segments.Count + 1);
                bool noSegmentsExists = (_segments.Count == 0);
                _segments.Add(newSegment);
                if (_videoClip != null)
                    _videoClip.TimelineSegments.Add(newSegment);
                if (!noSegmentsExists)
                {
                    if (TrackDirty != null)
                        TrackDirty(this, EventArgs.Empty);
                }
                else if (SegmentsAddedOrRemoved != null)
                    SegmentsAddedOrRemoved(this, EventArgs.Empty);
                _parent.Refresh();
            }
        }
        /// <summary>
        /// WinForms raises MouseClick after MouseUp, so a completed click always leaves no action
        /// armed.
        /// </summary>
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            if (_trackAction != TrackAction.None)
            {
                _trackAction = TrackAction.None;
                _selectedSegment = null;
            }
        }
        /// <summary>
        /// Same dialog flow as ChangeName, for the segment under the double-click.
        /// </summary>
        private void Parent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TimelineSegment segment = HitTestSegment(e.Location);
            if (segment != null)
            {
                frmSegmentName fsn = new frmSegmentName(segment);
                if (fsn.ShowDialog() == DialogResult.OK)
                {
                    if (fsn.DeleteSegment)
                        DeleteSegment(segment);
                    _parent.Refresh();
                }
                fsn.Dispose();
                fsn = null;
            }
        }
        /// <summary>
        /// Removes the segment from both lists; the last removal raises SegmentsAddedOrRemoved, any
        /// other raises TrackDirty. It does not repaint, so callers refresh.
        /// </summary>
        private void DeleteSegment(TimelineSegment segment)
        {
            _segments.Remove(segment);
            if (_videoClip != null)
                _videoClip.TimelineSegments.Remove(segment);
            if (_segments.Count > 0)
            {
                if (TrackDirty != null)
                    TrackDirty(this, EventArgs.Empty);
            }
            else if (SegmentsAddedOrRemoved != null)
                SegmentsAddedOrRemoved(this, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Carries the scroll offset that a drag near the visible edge requests; the handler applies
    /// it.
    /// </summary>
    public class TrackScrollArgs
    {
        private int _scrollValue;
        public TrackScrollArgs(int scrollValue)
        {
            _scrollValue = scrollValue;
        }
        public int ScrollValue
        {
            get { return _scrollValue; }
        }
    }
    public delegate void TrackScrollEventHandler(object sender, TrackScrollArgs e);
}
