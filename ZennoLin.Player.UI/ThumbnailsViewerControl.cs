/*
 * Draws one hour of timed thumbnails as a scrollable grid and lets the user pick one by clicking.
 * Each slot stands for a fixed number of seconds after StartTime, and its picture comes from
 * ThumbnailCache, which is fed by an ImageDb built from the directory and date. Paint and hit
 * testing share one layout walk, PaintOrHittest, so what is drawn and what is clicked always
 * agree. When the cache reports an image ready, a System.Timers timer merges those signals and
 * marshals a repaint back to the UI thread. Changing the hour, date, directory or scroll position
 * clears the cache's request queue and repaints at once.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZennoLin.Common;
using S = System.Timers;

namespace ZennoLin.Player.UI
{
    public class ThumbnailsViewerControl : UserControl
    {
        private IContainer components;
        private VScrollBar scroller;
        ImageDb _imagedb;
        ThumbnailCache _cache;
        string _thumbnailDirectory;
        DateTime _thumbnailDate;
        Int16 _hour;
        /// <summary>
        /// Read only when KickRefresh first builds the timer, so later changes do not reach a
        /// running timer.
        /// </summary>
        int _refreshInterval = 100;
        int _minRefreshInterval = 200;
        S.Timer _refreshTimer;
        DateTime _lastRefreshTime;
        /// <summary>
        /// Set by KickRefresh and cleared by the timer tick that repaints.
        /// </summary>
        bool _shouldRefresh;
        /// <summary>
        /// Zero when no timer tick is running; one while a tick runs or after the handle is
        /// destroyed.
        /// </summary>
        int _inTimer;
        int _thumbWidth = 53;
        int _thumbHeight = 42;
        int _thumbXDistance = 1;
        int _thumbYDistance = 1;
        /// <summary>
        /// 240 slots of 15 seconds each cover 3600 seconds, one full hour after StartTime.
        /// </summary>
        int _thumbCount = 240;
        int _margin = 3;
        int _secondStep = 15;
        int _minuteLargeTicks = 5;
        int _smallTickSize = 5;

        /// <summary>
        /// Kept from the last paint so HitTest can rebuild a PaintEventArgs with the same clip.
        /// </summary>
        Rectangle _lastClipRectangle;
        Point _hitTestPoint;
        /// <summary>
        /// Minus one when the pointer is over no thumbnail; set by HitTest on each mouse move and
        /// read on click.
        /// </summary>
        int _hitTestIndex;

        public ThumbnailsViewerControl()
        {
            // The cache comes first: under Mono the autoscale in InitializeComponent already
            // creates the handle and raises Load, which starts the cache.
            _cache = new ThumbnailCache();
            _cache.OnImageReady += new ThumbnailCache.ImageReady(_cache_OnImageReady);
            InitializeComponent();
            MouseWheel += new MouseEventHandler(ThumbnailsViewerControl_MouseWheel);
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            _lastRefreshTime = DateTime.Now;
        }

        /// <summary>
        /// On form load start the cache thread
        /// </summary>
        private void ThumbnailsViewerControl_Load(object sender, EventArgs e)
        {
            // The cache is not started inside the designer.
            if (!this.DesignMode)
                _cache.Start();
        }

        /// <summary>
        /// When the image cache has a picture ready, schedule a refresh.
        /// </summary>
        void _cache_OnImageReady(DateTime Date, Int16 Hour, Int16 Index)
        {
            Trace.WriteLine(string.Format("date {0} hour {1} index {2}", Date, Hour, Index));
            KickRefresh();
        }

        [Browsable(false)]
        public int RefreshInterval
        {
            get { return _refreshInterval; }
            set { _refreshInterval = value; }
        }

        [Browsable(false)]
        public int MinRefreshInterval
        {
            get { return _minRefreshInterval; }
            set { _minRefreshInterval = value; }
        }

        [Browsable(false)]
        public int CacheCapacity
        {
            get { return _cache.CacheCapacity; }
            set { _cache.CacheCapacity = value; }
        }

        [Browsable(false)]
        public int CacheIdleDelay
        {
            get { return _cache.CacheIdleDelay; }
            set { _cache.CacheIdleDelay = value; }
        }

        [Browsable(false)]
        public int CacheReadDelay
        {
            get { return _cache.CacheReadDelay; }
            set { _cache.CacheReadDelay = value; }
        }

        public string ThumbnailDirectory
        {
            get { return _thumbnailDirectory; }
            set
            {
                _thumbnailDirectory = value;
                // Only a directory change empties the cache; a date change keeps what is cached.
                ResetImageDb(true);
            }
        }

        public DateTime ThumbnailDate
        {
            get { return _thumbnailDate; }
            set
            {
                _thumbnailDate = value;
                ResetImageDb(false);
            }
        }

        public Int16 Hour
        {
            get { return _hour; }
            set
            {
                _hour = value;
                _cache.ResetRequestQueue();
                // Refresh paints at once, so the cache is asked for the new hour's images straight
                // away.
                Refresh();
            }
        }

        /// <summary>
        /// dump the image database and cache to load new images
        /// </summary>
        private void ResetImageDb(bool ClearCache)
        {
            _imagedb = new ImageDb(_thumbnailDirectory, _thumbnailDate);
            _cache.SetImageDb(_imagedb, ClearCache);
            _cache.ResetRequestQueue();
            Refresh();
        }

        /// <summary>
        /// capture the mouse wheel event and apply it to the scroller
        /// </summary>
        private void ThumbnailsViewerControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel delta is positive when rolling away from the user, so subtracting it scrolls
            // up; the result is clamped to the bar's range before assignment.
            int val = scroller.Value - e.Delta;
            if (val < scroller.Minimum)
                val = scroller.Minimum;
            if (val > scroller.Maximum)
                val = scroller.Maximum;
            scroller.Value = val;
            Trace.WriteLine(val.ToString());
        }

        public DateTime StartTime
        {
            // The hour must be 0 to 23, or the DateTime constructor throws
            // ArgumentOutOfRangeException.
            get { return new DateTime(_thumbnailDate.Year, _thumbnailDate.Month, _thumbnailDate.Day, _hour, 0, 0); }
        }

        private void ThumbnailsViewerControl_Paint(object sender, PaintEventArgs e)
        {
            _lastClipRectangle = e.ClipRectangle;
            PaintOrHittest(e, true);
        }

        /// <summary>
        /// deal with the design, paint, and a little bit hit test.
        /// </summary>
        private void PaintOrHittest(PaintEventArgs e, bool Paint)
        {
            // The outer border is drawn only when painting, not during a hit test.
            if (Paint)
                e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(0, 0, Width - 1, Height - 1));

            Graphics g = e.Graphics;
            SizeF textSize = g.MeasureString("88:88", this.Font);
            int TotalDisplayHeight;
            int thumbXStart;
            int thumbsPerWidth;
            CalculateMetrics(textSize, out TotalDisplayHeight, out thumbXStart, out thumbsPerWidth);

            // A control too narrow for one column leaves just the border.
            if (thumbsPerWidth > 0)
            {
                Pen thumbRectanglePen = Pens.Green;
                Pen tick = Pens.Gray;
                Brush textBrush = Brushes.Gray;

                int thumbCounter = 0;
                int thumbXCount = 0;
                int thumbYCount = 0;
                DateTime now = StartTime;
                DateTime ticker = StartTime;
                // Slots are visited in time order, filling each row left to right and shifting
                // every row up by the scroll value.
                while (thumbCounter < _thumbCount)
                {
                    Rectangle thumbRect = new Rectangle(
                        thumbXStart + thumbXCount * (_thumbWidth + _thumbXDistance)
                        , _margin + thumbYCount * (_thumbHeight + _thumbYDistance) - scroller.Value
                        , _thumbWidth - 1
                        , _thumbHeight - 1);

                    // Rows only move downward, so once one starts below the control, every later
                    // one does too and the walk can stop.
                    if (thumbRect.Y > Height)
                        return;

                    if (thumbRect.Bottom > 0)
                    {
                        if (Paint)
                            DrawThumbnail(g, thumbRectanglePen, thumbCounter, thumbRect);
                        else
                        {
                            // The first slot that holds the point wins, and the walk stops there.
                            if (thumbRect.Contains(_hitTestPoint))
                            {
                                _hitTestIndex = thumbCounter;
                                return; // don't bother drawing any more
                            }
                        }
                        
                    }
    

                    if (thumbXCount == 0) // print the time at the start of each line
                    {
                        // A row that begins a five-minute block gets a long tick and an HH:mm
                        // label, then ticker moves to the next block; other rows get only a short
                        // tick.
                        if (now >= ticker)
                        {
                            if (thumbRect.Bottom > 0)
                            {
                                if (Paint)
                                {
                                    g.DrawLine(tick, _margin, thumbRect.Y, _margin + textSize.Width, thumbRect.Y);
                                    g.DrawString(ticker.ToString("HH:mm"), Font, textBrush, _margin, thumbRect.Y + 1);
                                }
                            }
                            ticker = ticker.AddMinutes(_minuteLargeTicks);
                        }
                        else
                        {
                            if (thumbRect.Bottom > 0)
                            {
                                if (Paint)
                                    g.DrawLine(tick, _margin, thumbRect.Y, _margin + _smallTickSize, thumbRect.Y);
                            }
                        }
                    }

                    now = now.AddSeconds(_secondStep);
                    thumbXCount++;
                    // A row also breaks whenever time reaches the next label. With 3 columns, each
                    // block of 20 slots splits into rows of 3,3,3,3,3,3,2, so every block starts
                    // on a new labeled row.
                    if ((thumbXCount == thumbsPerWidth) || (now >= ticker))
                    {
                        thumbXCount = 0;
                        thumbYCount++;
                    }
                    thumbCounter++;
                }
            }
        }

        /// <summary>
        /// Determine the width of the line, the RH start pos.
        /// </summary>
        private void CalculateMetrics(SizeF textSize, out int totalDisplayHeight, out int thumbXStart, out int thumbsPerWidth)
        {
            // With 5-minute labels and 15-second steps this gives 20 slots per labeled block.
            int thumbsPerBlock = _minuteLargeTicks * 60 / _secondStep;
            thumbXStart = (int)textSize.Width + (_margin * 2) + _thumbXDistance;
            // Example: text width 30 gives thumbXStart 37; in a 268-wide control with a 16-wide
            // scroller, (268-37-16-1)/54 gives 3 columns.
            thumbsPerWidth = (Width - thumbXStart - scroller.Width - _thumbXDistance)
                / (_thumbWidth + _thumbXDistance);
            // Counts the empty cells left by each block's short last row: 20 % 3 = 2, so 1 extra;
            // that is then scaled by 60/5 to 12.
            int extrathumbs = thumbsPerWidth > 0 ? thumbsPerWidth - (thumbsPerBlock % thumbsPerWidth) : 0;
            if (extrathumbs == thumbsPerWidth)
                extrathumbs = 0;
            extrathumbs = extrathumbs * 60 / _minuteLargeTicks;
            if (thumbsPerWidth > 0)
                totalDisplayHeight = (_thumbHeight + _thumbYDistance) * ((extrathumbs + _thumbCount + (thumbsPerWidth - 1)) / thumbsPerWidth)
                    + _margin + _thumbXDistance;
            else
                totalDisplayHeight = Height;
        }

        private void DrawThumbnail(Graphics g, Pen thumbRectanglePen, int thumbCounter, Rectangle thumbRect)
        {
            // A null result means the image is not ready yet; the ready event later triggers a
            // repaint.
            Image thumb = _cache.GetImage(_thumbnailDate, _hour, (Int16)thumbCounter);
            if (thumb != null)
            {
                g.DrawImage(thumb, thumbRect);
            }
            else
            {
                // A missing image is shown as a green outline with its slot index centered inside.
                g.DrawRectangle(thumbRectanglePen, thumbRect);
                SizeF stringSize = g.MeasureString(thumbCounter.ToString(), Font);
                g.DrawString(thumbCounter.ToString(), Font, Brushes.Green,
                    thumbRect.X + thumbRect.Width / 2 - stringSize.Width / 2,
                    thumbRect.Y + thumbRect.Height / 2 - stringSize.Height / 2);
            }
        }

        private void ThumbnailsViewerControl_Resize(object sender, EventArgs e)
        {
            // Keeps the scrollbar flush with the right edge inside the one-pixel border.
            scroller.Location = new Point(Width - scroller.Width - 1, 1);
            scroller.Height = Height - 2;

            using (Graphics g = CreateGraphics())
            {
                SizeF textSize = g.MeasureString("88:88", this.Font);
                int TotalDisplayHeight;
                int thumbXStart;
                int thumbsPerWidth;
                CalculateMetrics(textSize, out TotalDisplayHeight, out thumbXStart, out thumbsPerWidth);

                if (TotalDisplayHeight > Height)
                {
                    // LargeChange is 1, so Value can reach Maximum; the example height 3616 in a
                    // 341-high control gives 3275.
                    scroller.Maximum = TotalDisplayHeight - Height;
                    scroller.Enabled = true;
                }
                else
                {
                    scroller.Enabled = false;
                    scroller.Value = 0;
                    // The old range goes too, or the mouse wheel would shift them up again.
                    scroller.Maximum = 0;
                }
            }
        }

        private void scroller_ValueChanged(object sender, EventArgs e)
        {
            // Queued requests were for slots that may now be off screen.
            _cache.ResetRequestQueue();
            Refresh();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            _cache.Dispose();
            // Leaves the timer's compare-exchange always failing, so no late tick calls Invoke
            // after the handle is gone.
            _inTimer = 1;
            if (_refreshTimer != null)
                _refreshTimer.Stop();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// main method for getting the refresh cycle going
        /// </summary>
        internal void KickRefresh()
        {
            // The timer is created lazily on the first ready image and then keeps ticking; later
            // calls only set the flag.
            if (_refreshTimer == null)
            {
                _refreshTimer = new S.Timer();
                _refreshTimer.Elapsed += new S.ElapsedEventHandler(_refreshTimer_Elapsed);
                _refreshTimer.Interval = _refreshInterval;
                _refreshTimer.Start();
            }
            _shouldRefresh = true;
        }

        private void _refreshTimer_Elapsed(object sender, S.ElapsedEventArgs e)
        {
            // Elapsed runs on a pool thread, and ticks can overlap; this flag, taken atomically,
            // lets only one run at a time.
            if (Interlocked.CompareExchange(ref _inTimer, 1, 0) == 0)
            {
                TimeSpan elapsed = DateTime.Now - _lastRefreshTime;
                // Example: with the default 200 ms minimum, a tick 150 ms after the last repaint
                // skips, leaving the flag set for a later tick.
                int elapsedms = (int)elapsed.TotalMilliseconds;
                // Image-ready events that arrive in a burst collapse into one repaint at most
                // every MinRefreshInterval ms.
                if (_shouldRefresh && (elapsedms > _minRefreshInterval))
                {
                    _lastRefreshTime = DateTime.Now;
                    _shouldRefresh = false;
                    // Invoke blocks this pool thread until Refresh has run on the UI thread.
                    Invoke(new MethodInvoker(Refresh));
                }
                // Released only on the path that took the flag, so a skipped tick does not clear
                // another tick's claim.
                _inTimer = 0;
            }
        }

        private void ThumbnailsViewerControl_MouseMove(object sender, MouseEventArgs e)
        {
            HitTest(e.Location);
        }

        private int HitTest(Point point)
        {
            _hitTestPoint = point;
            _hitTestIndex = -1;
            // The hit test runs the same layout walk with painting off, on a Graphics created here
            // and disposed after the walk.
            PaintEventArgs paintArgs = new PaintEventArgs(CreateGraphics(), _lastClipRectangle);
            PaintOrHittest(paintArgs, false);
            paintArgs.Graphics.Dispose();
            return _hitTestIndex;
        }

        public delegate void ThumbnailClicked(DateTime TimeOfPicture);
        public event ThumbnailClicked OnThumbnailClicked;
        private void ThumbnailsViewerControl_MouseClick(object sender, MouseEventArgs e)
        {
            // The index comes from the last mouse move. Example: slot 10 reports StartTime plus
            // 150 seconds, 2:30 past the hour.
            if ((_hitTestIndex != -1) && (OnThumbnailClicked != null))
                OnThumbnailClicked(StartTime.AddSeconds(_secondStep * _hitTestIndex));
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The scroller's ValueChanged and the control's Load, Paint, mouse and Resize events are
        /// wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.scroller = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // scroller
            this.scroller.LargeChange = 1;
            this.scroller.Location = new System.Drawing.Point(251, 1);
            this.scroller.Name = "scroller";
            this.scroller.Size = new System.Drawing.Size(16, 339);
            this.scroller.TabIndex = 0;
            this.scroller.ValueChanged += new System.EventHandler(this.scroller_ValueChanged);
            // ThumbnailsViewerControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scroller);
            this.Name = "ThumbnailsViewerControl";
            this.Size = new System.Drawing.Size(268, 341);
            this.Load += new System.EventHandler(this.ThumbnailsViewerControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ThumbnailsViewerControl_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ThumbnailsViewerControl_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ThumbnailsViewerControl_MouseClick);
            this.Resize += new System.EventHandler(this.ThumbnailsViewerControl_Resize);
            this.ResumeLayout(false);

        }
    }
}
