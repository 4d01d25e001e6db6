/*
 * Exercises the player control, its controller and the position slider against real recordings in
 * a temporary folder. The folder is made once, when the class's static fields are set up, by
 * running ffmpeg twice to write two four-second clips named by their start time, with a six-second
 * gap between them; every test reads that same folder. The [Collection] attribute places the tests
 * in the PlayerState collection, since the controller test changes the shared PlayerState.State.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContinuousPlayerControl;
using JalnoVan;
using Xunit;
using ZennoLin.Data;

[Collection("PlayerState")]
public class PlayerTests
{
    // Two 4 s recordings, 10:00:00 and 10:00:10, with a gap between.
    static readonly DateTime A = new DateTime(2020, 1, 1, 10, 0, 0), B = A.AddSeconds(10);
    /// <summary>
    /// Static initializers run in textual order, so A and B are set before this call; declared
    /// above them, the file names would be built from DateTime's default value.
    /// </summary>
    static readonly string Dir = MakeRecordings();

    static string MakeRecordings()
    {
        // A fresh GUID-named folder keeps files from any other run out of the listings.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        // An empty .wmv whose name is not a timestamp; the expected listings hold only the two
        // recordings, so loading has to pass over it.
        File.WriteAllText(Path.Combine(dir, "notes.wmv"), "");
        foreach (DateTime t in new[] { A, B })
        {
            // Each clip is 4 s of 160x120 test pattern at 25 frames a second with a sine tone,
            // encoded as WMV; its name, e.g. 20200101100010.wmv for B, is where the assertions
            // expect the player to take the recording's start time from.
            Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25 -f lavfi -i sine -t 4 -c:v wmv2 -c:a wmav2 " +
                Path.Combine(dir, t.ToString("yyyyMMddHHmmss") + ".wmv")) { UseShellExecute = false });
            // Waiting lets each encode finish before the next starts and before any test reads the
            // folder.
            p.WaitForExit();
        }
        return dir;
    }

    // Runs action, closing (and counting) the message boxes it shows.
    static int CountMessageBoxes(Action action)
    {
        int shown = 0;
        // A Forms timer ticks through the UI thread's message loop, which a modal message box
        // keeps pumping, so the tick runs while action is still blocked inside the box.
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += delegate
            {
                // Boxes are matched by title; the list is copied first so that closing a form does
                // not change the collection being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "ZennoLin Player").ToList())
                {
                    shown++;
                    f.Close();
                }
            };
            timer.Start();
            action();
        }
        return shown;
    }

    /// <summary>
    /// Pumps messages until the condition holds or 15 seconds pass; it does not fail on timeout, so
    /// the caller's own assertion reports it.
    /// </summary>
    static void Pump(Func<bool> until)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!until() && watch.Elapsed.TotalSeconds < 15)
            Application.DoEvents();
    }

    [Fact]
    public void LoadsTheRecordingsOfARangeCutToThem()
    {
        using (ucPlayer player = new ucPlayer())
        {
            // The range reaches a minute either side of A, so both recordings load, the start is
            // cut forward to A, where the first recording begins, and the end becomes the second
            // recording's end.
            Assert.True(player.LoadRange(Dir, A.AddMinutes(-1), A.AddMinutes(1)));
            Assert.Equal(new[] { "20200101100000.wmv", "20200101100010.wmv" }, player.GetVideoInfos().Select(i => i.FileName));
            // The duration is measured in milliseconds: a 4 s clip gives about 4000.
            Assert.InRange(player.GetVideoInfos()[1].Duration, 3900, 4200);
            Assert.Equal(A, player.StartTime);
            Assert.Equal(player.GetVideoInfos()[1].EndTime, player.EndTime);
            Assert.Equal(Dir, player.Directory);

            // A range inside B's recording keeps only that file and cuts the start and end to the
            // range itself.
            Assert.True(player.LoadRange(Dir, B.AddSeconds(1), B.AddSeconds(2)));
            Assert.Equal("20200101100010.wmv", player.GetVideoInfos().Single().FileName);
            Assert.Equal(B.AddSeconds(1), player.StartTime);
            Assert.Equal(B.AddSeconds(2), player.EndTime);

            // A range within the gap has nothing to play.
            Assert.False(player.LoadRange(Dir, A.AddSeconds(5), A.AddSeconds(9)));
            // The failed load also clears the recordings the earlier calls had loaded.
            Assert.False(player.FilesLoaded);
        }
    }

    [Fact]
    public void CutlistForPlaylistRefillsEachClipAndReportsClipsWithoutRecordings()
    {
        // Clip 0 runs from 2 s to 12 s and spans both recordings; clip 1 runs from 5 s to 9 s,
        // inside the gap. Each begins with a placeholder file entry, so the assertions show the
        // lists are replaced rather than added to.
        Playlist pl = new Playlist();
        foreach (int start in new[] { 2, 5 })
        {
            VideoClip clip = new VideoClip();
            clip.Directory = Dir;
            clip.StarTime = A.AddSeconds(start);
            clip.EndTime = A.AddSeconds(start == 2 ? 12 : 9);
            clip.ClipFiles.Add(new VideoFileInfo());
            pl.Playitems.Add(clip);
        }
        // Only clip 1 lacks recordings, so exactly one message box is expected, and it is closed.
        Assert.Equal(1, CountMessageBoxes(() => ucPlayer.LoadCutlistForPlaylist(pl, null)));
        Assert.Equal(new[] { "20200101100000.wmv", "20200101100010.wmv" }, pl.Playitems[0].ClipFiles.Select(i => i.FileName));
        // The clip without recordings is left with an empty list, its placeholder gone.
        Assert.Empty(pl.Playitems[1].ClipFiles);
    }

    [Fact]
    public void ControllerGoesThroughLoadPlayPauseStopAndStopsAtTheEnd()
    {
        // The controller's LoadRange takes no folder, so the shared state's current channel is
        // pointed at the temporary folder.
        PlayerState.State.Channels.Add(new PlayerState.ChannelInfo("PlayerTests", Dir, null));
        PlayerState.State.SetChannelByName("PlayerTests");
        using (Form form = new Form())
        {
            ucPlayer ucPlayer = new ucPlayer();
            form.Controls.Add(ucPlayer);
            // The player control sits in a shown form so it has a window and a message loop to
            // play in.
            form.Show();
            PlayerController player = new PlayerController(ucPlayer);
            List<string> states = new List<string>();
            List<DateTime> positions = new List<DateTime>();
            player.OnStateChanged += (o, n) => states.Add(o + ">" + n);
            player.OnPositionChanged += p => positions.Add(p);

            // Starts 2 s into B's recording; the end, a minute later, lies past the recording's
            // end.
            player.LoadRange(B.AddSeconds(2), B.AddMinutes(1));
            Assert.Equal(B.AddSeconds(2), player.PlayerStartTime);
            Assert.Equal(B.AddSeconds(2), player.CurrentVideoClip.StarTime);
            // The sequence is play, pause on the control itself, seek while paused, resume, then
            // stop; stopping returns the position to the range start, B + 2 s, not to the seek
            // point.
            player.PlayStop();
            ucPlayer.Pause();
            player.Seek(B.AddSeconds(3));
            Assert.Equal(B.AddSeconds(3), player.PlayPosition);
            player.PlayStop();
            player.PlayStop();
            Assert.Equal(B.AddSeconds(2), player.PlayPosition);
            Assert.Equal(new[] { "Unloaded>Loading", "Loading>Stopped", "Stopped>Playing", "Playing>Paused", "Paused>Playing", "Playing>Stopped" }, states);

            // Played to its end, the range stops; the position follows the clock on the way.
            positions.Clear();
            // Plays on from B + 2 s; B's recording ends at B + 4 s, so the controller should stop
            // itself well within Pump's 15 s.
            player.PlayStop();
            Pump(() => player.State == PlayerController.PlayerState.Stopped);
            Assert.Equal(PlayerController.PlayerState.Stopped, player.State);
            Assert.Contains(positions, p => p > B.AddSeconds(3) && p < player.PlayerEndTime);

            // A range in the gap unloads the controller and drops its clip.
            player.LoadRange(A.AddSeconds(5), A.AddSeconds(9));
            Assert.Equal(PlayerController.PlayerState.Unloaded, player.State);
            Assert.Null(player.CurrentVideoClip);
        }
    }

    class Slider : talrizo.common.ImageSlider
    {
        /// <summary>
        /// With Capture set beforehand, a left-button move reaches the slider as a drag to X, at
        /// height 5 inside its 10-pixel bitmaps.
        /// </summary>
        public void DragTo(int X) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, X, 5, 0)); }
    }

    /// <summary>
    /// Makes a one-colour bitmap 10 pixels high for the slider's caps, track and tracker.
    /// </summary>
    static System.Drawing.Bitmap Plain(int Width, System.Drawing.Color Colour)
    {
        System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Width, 10);
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            g.Clear(Colour);
        return bmp;
    }

    [Fact]
    public void PositionSliderDrawsAndDragsFromItsMinimum()
    {
        using (Form form = new Form())
        using (Slider slider = new Slider())
        {
            form.Controls.Add(slider);
            form.Show();
            // Dragging before the pictures and the step are set does nothing.
            slider.Capture = true;
            slider.DragTo(30);
            Assert.Equal(0, slider.Value);

            // Caps 10 wide and a track of 80: limits 10 to 60, value 35 is the middle of the track.
            slider.LeftBitmap = Plain(10, System.Drawing.Color.Gray);
            slider.CenterBitmap = Plain(10, System.Drawing.Color.Gray);
            slider.RightBitmap = Plain(10, System.Drawing.Color.Gray);
            slider.TrackerBitmap = Plain(2, System.Drawing.Color.Lime);
            slider.Width = 100;
            slider.MinimumValue = 10;
            slider.MaximumValue = 60;
            slider.Step = 1;
            slider.Value = 35;
            using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(100, 10))
            {
                slider.DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, 100, 10));
                // Pixel 50 is 10 + 80 / 2, the middle of the track, so the lime tracker shows
                // there only if value 35 is drawn at the midpoint of 10 to 60.
                Assert.Equal(System.Drawing.Color.Lime.ToArgb(), shot.GetPixel(50, 5).ToArgb());
            }
            slider.Capture = true;
            // Dragging to x 50, where the tracker already sits, must map back to 35: a linear
            // mapping from the track to the range gives (50 − 10) / 80 × 50 + 10 = 35, and leaving
            // out the minimum would give 25.
            slider.DragTo(50);
            Assert.Equal(35, slider.Value);
        }
    }
}
