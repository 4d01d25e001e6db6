/*
 * Drives the timeline control with synthetic mouse events and keyboard state to check how clicks,
 * drags, double clicks and shortcuts create, resize, rename and delete a clip's segments, and how
 * the control asks the player to move. The nested subclass reaches the protected mouse handlers,
 * Hold edits Mono's keyboard table through reflection so Control.ModifierKeys sees Ctrl or Alt,
 * and Answer handles modal dialogs from a timer, because ShowDialog blocks the test until the
 * dialog closes. Every clip is laid out the same way, so x divided by 10 gives seconds.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZennoLin.Data;
using ZennoLin.Timeline;

namespace JalnoVan.Tests
{
    public class TimelineTests
    {
        // Mouse input as the control receives it. A 62 s clip on a 620 pixel wide control gives
        // 10 pixels a second; track i is the row 16 + 20 * i, 18 pixels high.
        class Timeline : ctrlTimeline
        {
            public void Hover(int x, int track) { OnMouseMove(Args(MouseButtons.None, x, track, 0)); }
            public void Down(int x, int track) { OnMouseDown(Args(MouseButtons.Left, x, track, 1)); }
            public void Press(int x, int track) { OnMouseDown(Args(MouseButtons.Left, x, track, 1)); OnMouseUp(Args(MouseButtons.Left, x, track, 1)); }
            public void Drag(int x, int toX, int track)
            {
                OnMouseDown(Args(MouseButtons.Left, x, track, 1));
                OnMouseMove(Args(MouseButtons.Left, toX, track, 0));
                OnMouseUp(Args(MouseButtons.Left, toX, track, 1));
            }
            public void Open(int x, int track) { OnMouseDoubleClick(Args(MouseButtons.Left, x, track, 2)); }
            /// <summary>
            /// y is 25 + 20 × track, the middle of row 16 + 20 × track with its 18 pixels; track 1
            /// is hit at y 45.
            /// </summary>
            static MouseEventArgs Args(MouseButtons b, int x, int track, int clicks) { return new MouseEventArgs(b, clicks, x, 25 + 20 * track, 0); }
        }

        static readonly DateTime Start = new DateTime(2024, 3, 5, 14, 0, 0);

        /// <summary>
        /// Fixes the layout that the worked numbers rely on: x pixels from the left are x / 10
        /// seconds after Start, so x 150 is 15 s.
        /// </summary>
        static Timeline Show(VideoClip clip)
        {
            clip.StarTime = Start;
            clip.EndTime = Start.AddSeconds(62);
            Timeline t = new Timeline { Width = 620 };
            t.CurrentVideoClip = clip;
            return t;
        }

        /// <summary>
        /// Rounded to a tenth so that times from pixel arithmetic compare exactly.
        /// </summary>
        static double Seconds(DateTime time) { return Math.Round((time - Start).TotalSeconds, 1); }

        // Holds Ctrl (0x11) or Alt (0x12) in Mono's keyboard state, which Control.ModifierKeys reads.
        static void Hold(int virtualKey, bool down)
        {
            const BindingFlags all = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            // Private members reached by reflection: XplatUI's static driver, its Keyboard object
            // and the byte table indexed by virtual key, where 0x80 marks a key as held.
            object driver = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetField("driver", all).GetValue(null);
            object keyboard = driver.GetType().GetField("Keyboard", all).GetValue(driver);
            ((byte[])keyboard.GetType().GetField("key_state_table", all).GetValue(keyboard))[virtualKey] = (byte)(down ? 0x80 : 0);
        }

        // Acts on the next modal dialog from inside its own message loop.
        static void Answer(Action<Form> act)
        {
            // The timer polls every 50 ms; it must be started before the call that opens the
            // dialog, since that call does not return until the dialog closes, and the tick then
            // runs inside the dialog's own loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // Disposed before acting, so it answers only one dialog.
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
        }

        static void Rename(Form dialog, string name)
        {
            // Finds the dialog's controls by name at any nesting depth; indexing [0] throws if a
            // name is missing.
            dialog.Controls.Find("txtName", true)[0].Text = name;
            ((Button)dialog.Controls.Find("cmdOK", true)[0]).PerformClick();
        }

        [Fact]
        public void MouseGesturesEditTheClipsSegments()
        {
            VideoClip clip = new VideoClip();
            using (Timeline t = Show(clip))
            {
                int emptied = 0;
                t.SegmentsAddedOrRemoved += delegate { emptied++; };
                // A click on an empty track at x 100 starts a segment at 10 s that runs to the
                // clip's end at 62 s.
                for (int i = 0; i < 4; i++)
                    t.Press(100, i);
                Assert.Equal(new[] { 0, 1, 2, 3 }, clip.TimelineSegments.Select(s => s.TrackNumber));
                TimelineSegment a = clip.TimelineSegments[1];
                Assert.Equal(10, Seconds(a.StartTime));
                Assert.Equal(62, Seconds(a.EndTime));

                // Hovering over the right edge first, then dragging it from x 619 to 400, moves
                // the end to 40 s.
                t.Hover(619, 1);
                t.Drag(619, 400, 1);
                Assert.Equal(40, Seconds(a.EndTime));
                // A click on empty space at x 500, past a's new end, makes a second segment on
                // track 1 from 50 s to 62 s.
                t.Press(500, 1);
                TimelineSegment b = clip.TimelineSegments.Last();
                Assert.Equal(new[] { 50.0, 62.0, 1 }, new[] { Seconds(b.StartTime), Seconds(b.EndTime), b.TrackNumber });

                try
                {
                    // With Ctrl held, a click at x 200 inside a's span sets its end to 20 s.
                    Hold(0x11, true);
                    t.Hover(200, 1);
                    t.Press(200, 1);
                    Assert.Equal(20, Seconds(a.EndTime));
                    Hold(0x11, false);

                    Answer(d => Rename(d, "Goal"));
                    // A double click opens a dialog for the segment under the cursor: x 150 hits a
                    // (10–20 s) and x 550 hits b (50–62 s).
                    t.Open(150, 1);
                    Assert.Equal("Goal", a.Name);
                    Answer(d => ((Button)d.Controls.Find("cmdDelete", true)[0]).PerformClick());
                    t.Open(550, 1);
                    Assert.DoesNotContain(b, clip.TimelineSegments);

                    Hold(0x12, true);
                    // With Alt held, a click asks before deleting the segment under the cursor.
                    t.Hover(150, 1);
                    // No keeps the segment; the dialog takes the release, and a hover then resizes nothing.
                    Answer(d => d.DialogResult = DialogResult.No);
                    t.Down(150, 1);
                    t.Hover(300, 1);
                    Assert.Equal(20, Seconds(a.EndTime));
                    t.Hover(150, 1);
                    Answer(d => d.DialogResult = DialogResult.Yes);
                    t.Press(150, 1);
                    Assert.DoesNotContain(a, clip.TimelineSegments);
                }
                finally
                {
                    // Released again even on failure, so later tests do not see the keys as held.
                    Hold(0x11, false);
                    Hold(0x12, false);
                }
                // Tracks 0, 2 and 3 keep one segment each.
                Assert.Equal(3, clip.TimelineSegments.Count);
                // Once when each track got its first segment, once when track 1 lost its last.
                Assert.Equal(5, emptied);
            }
        }

        [Fact]
        public void LayingOutTracksLeavesSharedBrushesUsable()
        {
            // Building a timeline must leave the shared Brushes.Red able to paint; the pixel check
            // fails if the shared brush was disposed or changed.
            using (new Timeline())
            using (Bitmap shot = new Bitmap(2, 2))
            using (Graphics g = Graphics.FromImage(shot))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 2, 2);
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void ShortcutsActAtTheCursorAndAskThePlayerToMove()
        {
            VideoClip clip = new VideoClip();
            using (Timeline t = Show(clip))
            {
                DateTime asked = DateTime.MinValue;
                t.OnPositionChangeRequested += delegate(DateTime position) { asked = position; };
                // The cursor is at 10 s: the first AddSegment opens a segment on track 3 there,
                // the move asks for 10 + 15 = 25 s, and the second AddSegment closes the segment
                // at 25 s.
                t.PlayPosition = Start.AddSeconds(10);
                t.AddSegment(3);
                t.MoveForASecond(15);
                Assert.Equal(Start.AddSeconds(25), asked);
                t.AddSegment(3);
                TimelineSegment s = clip.TimelineSegments.Single();
                Assert.Equal(new[] { 10.0, 25.0, 3 }, new[] { Seconds(s.StartTime), Seconds(s.EndTime), s.TrackNumber });

                // One frame back from 25 s lands at 24.96 s, a step of 0.04 s.
                t.MoveForAFrame(-1);
                Assert.Equal(Start.AddSeconds(24.96), t.PlayPosition);
                Answer(d => Rename(d, "Kick-off"));
                // Renames the segment on track 3 at the cursor through the same dialog.
                t.ChangeSegmentName(3);
                Assert.Equal("Kick-off", s.Name);
            }
        }
    }
}
