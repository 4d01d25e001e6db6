/*
 * Drives the main window and its dialogs: channel choice, the calendar, range loading, keyboard
 * marking and cutting, playlists, exporting and segment icons. The window reads and writes the
 * static PlayerState. Restart discards it by reflection so the next access reads it from disk, and
 * ReadBack deserializes the data file to check what was written. Dialogs opened modally from a
 * click are answered by a timer started beforehand, and menus are clicked by their item texts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using JalnoVan;
using JalnoVan.Tasks;
using JalnoVan.Tasks.Controls;
using Xunit;
using ZennoLin.Data;
using ZennoLin.Player.UI;
using ZennoLin.Timeline;

/// <summary>
/// xUnit runs classes of the same collection one after another, so tests sharing PlayerState do not
/// run at the same time.
/// </summary>
[Collection("PlayerState")]
public class MainWindowTests : IDisposable
{
    // Two 4 s recordings of the channel "Ch", 10:00:00 and 10:00:10.
    static readonly DateTime A = new DateTime(2020, 1, 1, 10, 0, 0), B = A.AddSeconds(10);
    /// <summary>
    /// The channel's folder: the two recordings, made once, and the playlist files written by the
    /// tests.
    /// </summary>
    static readonly string Rec = MakeRecordings();

    static string MakeRecordings()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        foreach (DateTime t in new[] { A, B })
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25 -f lavfi -i sine -t 4 -c:v wmv2 -c:a wmav2 " +
                Path.Combine(dir, t.ToString("yyyyMMddHHmmss") + ".wmv")) { UseShellExecute = false }).WaitForExit();
        return dir;
    }

    class Main : frmMain
    {
        /// <summary>
        /// Exposes the protected OnKeyDown so shortcuts can be sent without the window having
        /// focus.
        /// </summary>
        public void Key(Keys keys) { OnKeyDown(new KeyEventArgs(keys)); }
    }

    // The task builders are registered once a process, by the window: each window here is the process's first.
    static Main NewMain()
    {
        // Detaching the factory makes this window register the builders as if it were the first in
        // the process.
        ExportTasksFactory.AttachFactory(null);
        Main f = new Main();
        f.Show();
        return f;
    }

    public void Dispose()
    {
        // Detaches again after each test so that no later window finds builders already attached.
        ExportTasksFactory.AttachFactory(null);
    }

    static Main ChannelMain()
    {
        Restart();
        // One channel, "Ch", over the recordings, made current before the window opens and reads
        // it.
        PlayerState.State.Channels = new List<PlayerState.ChannelInfo> { new PlayerState.ChannelInfo("Ch", Rec, null) };
        PlayerState.State.ChannelName = "Ch";
        return NewMain();
    }

    static void LoadRange(Form f, DateTime start, DateTime end)
    {
        TimeRangeControl range = Find<TimeRangeControl>(f, "timeRange");
        range.StartDateTime = start;
        range.EndDateTime = end;
        // Clicking Load fits the range to the recordings it covers and loads it into the player.
        Find<Button>(f, "cmdLoadRange").PerformClick();
    }

    static void Pump(Func<bool> until)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // Unlike the export tests, this loop never sleeps; it stops when the condition holds or
        // after 60 s.
        while (!until() && watch.Elapsed.TotalSeconds < 60)
            Application.DoEvents();
    }

    // Acts on the next window of that title from inside its own message loop.
    static void Answer(string title, Action<Form> act)
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            // The last visible form with that title is the newest one. The timer is disposed
            // before act runs, so act may register a further Answer.
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Text == title && o.Visible);
            if (form == null)
                return;
            timer.Dispose();
            act(form);
        };
        timer.Start();
    }

    // Clicks an item of the control's menu bar, opening the sub menus on the way.
    static void Menu(Control c, params string[] path)
    {
        ToolStripMenuItem item = null;
        // Requires exactly one menu strip on the control and, at every step, exactly one item with
        // the text given; Single throws otherwise.
        ToolStripItemCollection items = c.Controls.OfType<MenuStrip>().Single().Items;
        foreach (string text in path)
        {
            if (item != null)
            {
                item.ShowDropDown();
                items = item.DropDownItems;
            }
            item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }
        item.PerformClick();
    }

    // "New..." with that name; a name in use is refused, and the dialog then cancelled.
    static void NewPlaylist(Control clips, string name, bool refused)
    {
        Answer("Playlist name", d =>
        {
            if (refused)
                Answer("IxreZa Player Warning", m => { m.Close(); Answer("Playlist name", n => ((Button)n.Controls.Find("cmdCancel", true)[0]).PerformClick()); });
            d.Controls.Find("txtName", true)[0].Text = name;
            ((Button)d.Controls.Find("cmdOK", true)[0]).PerformClick();
        });
        Menu(clips, "Playlist operation", "New...");
    }

    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    // A fresh state, as the next start reads it from disk.
    static void Restart()
    {
        // With _state null, the next PlayerState.State reads the saved file, as a new start would.
        typeof(PlayerState).GetField("_state", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static PlayerState ReadBack()
    {
        using (Stream s = File.OpenRead(PlayerState.DataFileName))
            return (PlayerState)new BinaryFormatter().Deserialize(s);
    }

    [Fact]
    public void CalendarGivesChosenHourAndHourAfter()
    {
        using (MonthCalendar cal = new MonthCalendar())
        using (ListBox hours = new ListBox())
        {
            CalendarController c = new CalendarController(cal, hours, new DateTime(2024, 3, 5, 14, 40, 0));
            int raised = 0;
            c.OnSelectionChanged += delegate { raised++; };
            // Hour 23 gives a start at 23:00 of the chosen day and an end at midnight, the start
            // of the next day.
            hours.SelectedIndex = 23;
            Assert.Equal(new DateTime(2024, 3, 5, 23, 0, 0), c.SelectedStartTime);
            Assert.Equal(new DateTime(2024, 3, 6, 0, 0, 0), c.SelectedEndTime);
            Assert.Equal(1, raised);
        }
    }

    [Fact]
    public void ChannelMenuChoosesPersistsAndShowsThumbnailsOfTheHour()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        Restart();
        // "One" points to a folder that does not exist and "Two" to an empty temporary one.
        PlayerState.State.Channels = new List<PlayerState.ChannelInfo> {
            new PlayerState.ChannelInfo("One", "/nowhere", null), new PlayerState.ChannelInfo("Two", dir, null) };
        using (frmMain f = NewMain())
        {
            // The first item of the main menu bar lists the channels by name.
            ToolStripMenuItem menu = (ToolStripMenuItem)f.MainMenuStrip.Items[0];
            menu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Two").PerformClick();
            Assert.Equal("Two", PlayerState.State.CurrentChannel.ChannelName);
            // The choice is written to the data file at once, not only when the window closes.
            Assert.Equal("Two", ReadBack().ChannelName);

            ThumbnailsViewerControl viewer = Find<ThumbnailsViewerControl>(f, "thumbnailsViewer");
            Find<ListBox>(f, "lstHours").SelectedIndex = 7;
            Assert.Equal(dir, viewer.ThumbnailDirectory);
            // Hour index 7 makes the viewer start at 07:00 of the date chosen in the calendar.
            Assert.Equal(Find<MonthCalendar>(f, "calDate").SelectionStart.Date.AddHours(7), viewer.StartTime);
        }
        Restart();
        // A new window after Restart must bring back channel Two from the file.
        using (frmMain f = NewMain())
        {
            Assert.Equal("Two", PlayerState.State.CurrentChannel.ChannelName);
            Assert.Equal(dir, Find<ThumbnailsViewerControl>(f, "thumbnailsViewer").ThumbnailDirectory);
        }
    }

    [Fact]
    public void ChannelsDialogWritesTheListOnOkOnly()
    {
        Restart();
        PlayerState.State.Channels = new List<PlayerState.ChannelInfo> { new PlayerState.ChannelInfo("Old", "/old", null) };
        using (frmChannels dlg = new frmChannels())
        {
            dlg.Show();
            Find<TextBox>(dlg, "txtName").Text = "New";
            Find<TextBox>(dlg, "txtFolder").Text = "/new";
            Find<Button>(dlg, "cmdAdd").PerformClick();
            // Index 0 is "Old". Adding and removing only change the dialog's own list until OK,
            // which the next assertion checks.
            Find<ListView>(dlg, "lvChannels").Items[0].Selected = true;
            Find<Button>(dlg, "cmdRemove").PerformClick();
            Assert.Equal("Old", PlayerState.State.Channels.Single().ChannelName);
            Find<Button>(dlg, "cmdOK").PerformClick();
        }
        PlayerState.ChannelInfo ch = ReadBack().Channels.Single();
        Assert.Equal("New", ch.ChannelName);
        Assert.Equal("/new", ch.Directory);
        Assert.Equal("New", PlayerState.State.Channels.Single().ChannelName);
    }

    [Fact]
    public void LoadedRangeFollowsThePlayerAndTheKeysMarkAndCutIt()
    {
        using (Main f = ChannelMain())
        {
            TimeRangeControl range = Find<TimeRangeControl>(f, "timeRange");
            ctrlTimeline timeline = Find<ctrlTimeline>(f, "timeline");
            // A click on a thumbnail sets the start.
            ThumbnailsViewerControl viewer = Find<ThumbnailsViewerControl>(f, "thumbnailsViewer");
            ((Delegate)typeof(ThumbnailsViewerControl).GetField("OnThumbnailClicked", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer)).DynamicInvoke(A.AddMinutes(-1));
            Assert.Equal(A.AddMinutes(-1), range.StartDateTime);
            range.EndDateTime = A.AddMinutes(1);
            Find<Button>(f, "cmdLoadRange").PerformClick();
            // Cut to the recordings there are.
            Assert.Equal(A, range.StartDateTime);
            // The range is cut to the recordings: A's start, and an end close to 10:00:14, when B
            // ends.
            Assert.InRange(range.EndDateTime, B.AddSeconds(3), B.AddSeconds(5));
            Assert.Equal(A, timeline.CurrentVideoClip.StarTime);

            f.Key(Keys.Space);
            Pump(() => timeline.PlayPosition > A.AddSeconds(1));
            Assert.True(timeline.PlayPosition > A.AddSeconds(1));
            // The second Space stops playback, and the position goes back to the start of the
            // clip.
            f.Key(Keys.Space);
            Assert.Equal(A, timeline.PlayPosition);

            // Ctrl+K steps a second and the player follows; A and S mark from it, Ctrl+1 cuts track 1.
            foreach (Keys key in new[] { Keys.K, Keys.K, Keys.A, Keys.D1, Keys.K, Keys.K, Keys.S, Keys.D1 })
                f.Key(key == Keys.A || key == Keys.S ? key : key | Keys.Control);
            Assert.Equal(new[] { A.AddSeconds(2), A.AddSeconds(4) }, new[] { range.StartDateTime, range.EndDateTime });
            TimelineSegment s = timeline.CurrentVideoClip.TimelineSegments.Single();
            Assert.Equal(new[] { 2.0, 4.0, 0 }, new[] { Math.Round((s.StartTime - A).TotalSeconds, 1), Math.Round((s.EndTime - A).TotalSeconds, 1), s.TrackNumber });
            // Closing saves the state, so a new window after Restart shows the marked end of A + 4
            // s.
            f.Close();
        }
        Restart();
        using (Main f = NewMain())
            Assert.Equal(A.AddSeconds(4), Find<TimeRangeControl>(f, "timeRange").EndDateTime);
    }

    [Fact]
    public void ClipListKeepsTheChannelsPlaylistsAndExportsThem()
    {
        // The export later in this test must be the only task in the shared list, and the queue
        // must be running.
        ExportListManager.TaskList.Clear();
        ExportListManager.TaskList.Paused = false;
        string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        using (Main f = ChannelMain())
        {
            Control clips = Find<Control>(f, "clipList");
            ComboBox lists = Find<ComboBox>(clips, "cmbPlaylists");
            ListBox list = Find<ListBox>(clips, "playlist");
            NewPlaylist(clips, "One", false);
            // The second "One" is refused, so only two playlists exist.
            NewPlaylist(clips, "One", true);
            NewPlaylist(clips, "Two", false);
            Assert.Equal(new[] { "One", "Two" }, lists.Items.Cast<Playlist>().Select(p => p.PlaylistName));
            lists.SelectedIndex = 0;
            Playlist one = (Playlist)lists.SelectedItem;
            LoadRange(f, A, A.AddSeconds(3));
            Menu(clips, "Clip", "Fetch from player");
            LoadRange(f, B, B.AddSeconds(2));
            Menu(clips, "Clip", "Fetch from player");
            // Fetching takes the player's range, so the second clip spans B to B + 2 s.
            Assert.Equal(new[] { B, B.AddSeconds(2) }, new[] { one.Playitems[1].StarTime, one.Playitems[1].EndTime });

            // Loaded into the player, the first clip is the timeline's, and takes its segments.
            list.SetSelected(0, true);
            Menu(clips, "Clip", "Load into player");
            Assert.Same(one.Playitems[0], Find<ctrlTimeline>(f, "timeline").CurrentVideoClip);
            // Ctrl+1 cuts on the player's current clip, which is the same object as the playlist's
            // first item.
            f.Key(Keys.D1 | Keys.Control);
            Assert.Single(one.Playitems[0].TimelineSegments);

            // The second, not for export, moves to Two; a copy of the first follows it.
            list.ClearSelected();
            list.SetSelected(1, true);
            // Clearing "for export" on the moved clip is why the export below writes only "Clip
            // 1".
            Find<CheckBox>(clips, "chkForExport").CheckState = CheckState.Unchecked;
            Menu(clips, "Clip", "Move to playlist", "Two");
            list.SetSelected(0, true);
            Menu(clips, "Clip", "Copy to playlist", "Two");
            Assert.Single(one.Playitems);
            // Two's playlist file is saved in the channel's folder. It lists the moved clip before
            // the copied one.
            Assert.Equal(new[] { "Clip 2", "Clip 1" }, Playlist.Load(Path.Combine(Rec, "Two.vpl")).Playitems.Select(c => c.ClipName));

            lists.SelectedIndex = 1;
            Answer("Add Export Task", d =>
            {
                ((ucSelectTask)d.Controls.Find("ucSelectTask", true)[0]).SelectTaskType("CExportToDirectoryFast");
                Button next = (Button)d.Controls.Find("btnNext", true)[0];
                next.PerformClick();
                ((ucBrowseDir)d.Controls.Find("pnlConfig", true)[0].Controls[0]).OutputDir = output;
                next.PerformClick();
            });
            Menu(clips, "Playlist operation", "Export files...");
            IExportTask task = ExportListManager.TaskList.Single();
            // The window's queue takes the task's end before the window closes: a completion it
            // got later would start the next test's task from the shared list.
            ExportTaskListControl queue = Find<ExportTaskListControl>(f, "taskList");
            Pump(() => task.Finished && queue.Status == ExportTasksStatus.RunningIdle);
            Assert.Equal(new[] { "Clip 1.wmv" }, Directory.GetFiles(output).Select(Path.GetFileName));
        }
        // The channel's last playlist is chosen again.
        Restart();
        using (Main f = NewMain())
        {
            // The channel remembers its last playlist, so after Restart, Two is selected again
            // with both of its clips.
            Assert.Equal("Two", ((Playlist)Find<ComboBox>(f, "cmbPlaylists").SelectedItem).PlaylistName);
            Assert.Equal(2, Find<ListBox>(f, "playlist").Items.Count);
        }
    }

    static int IconWidth(string name)
    {
        // The icons are read from the resources class, whose properties are non-public and static,
        // so reflection is needed to get their widths.
        return ((System.Drawing.Image)typeof(frmMain).Assembly.GetType("JalnoVan.Properties.Resources")
            .GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Width;
    }

    [Fact]
    public void SegmentIconsSetTheirOwnTrackAndShowItAndMovesNeedAPlaylist()
    {
        // A playlist whose clip has a segment on each of the four tracks, and a second one.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        VideoClip clip = new VideoClip { ClipName = "Clip 1", StarTime = A, EndTime = A.AddSeconds(4), Directory = dir };
        for (int t = 0; t < 4; t++)
            clip.TimelineSegments.Add(new TimelineSegment { StartTime = A, EndTime = A.AddSeconds(1), TrackNumber = t });
        foreach (string name in new[] { "Segs", "Other" })
        {
            // Both playlists hold the same clip, with one segment on each of tracks 0 to 3, and
            // are saved into the channel's folder.
            Playlist p = new Playlist { PlaylistName = name };
            p.Playitems.Add(clip);
            p.Save(Path.Combine(dir, name + ".vpl"));
        }
        Restart();
        // The third argument selects "Segs" as the channel's playlist for the window to open.
        PlayerState.State.Channels = new List<PlayerState.ChannelInfo> { new PlayerState.ChannelInfo("Segs", dir, "Segs") };
        PlayerState.State.ChannelName = "Segs";
        using (Main f = NewMain())
        {
            Control clips = Find<Control>(f, "clipList");
            ListBox list = Find<ListBox>(clips, "playlist");
            list.SetSelected(0, true);
            Application.DoEvents();
            int drawn = 0;
            list.DrawItem += delegate { drawn++; };

            // A click on track 0's Split icon and one on track 2's Join icon; a track's cell holds its
            // Join and Split icons side by side, 2 pixels apart, and a pixel of space.
            System.Drawing.Rectangle row = list.GetItemRectangle(0);
            // If both icons were 16 px wide, a cell would be 16 + 2 + 16 + 1 = 35 px. The y
            // coordinate lies 4 px into the line below the item's first ItemHeight.
            int cell = IconWidth("join_black") + 2 + IconWidth("split_black") + 1, y = row.Y + list.ItemHeight + 4;
            MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // x = start + 2 + join width + 4, which lands 2 px into track 0's Split icon, just
            // past the 2 px gap after Join.
            click.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, row.X + 2 + IconWidth("join_black") + 4, y, 0) });
            // 2 * cell + 2 lands 2 px into track 2's cell, where its Join icon starts.
            click.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, row.X + 2 + 2 * cell + 2, y, 0) });
            VideoClip shown = (VideoClip)list.Items[0];
            // Each click sets only its own track's export type; tracks 1 and 3 stay NoExport. The
            // redraws counted show that the new state is painted.
            Assert.Equal(new[] { TimelineExportType.Split, TimelineExportType.NoExport, TimelineExportType.Join, TimelineExportType.NoExport }, shown.ExportType);
            Assert.True(drawn >= 2);

            // With the current playlist deleted none is selected: moving or copying to another does nothing.
            Menu(clips, "Playlist operation", "Delete");
            Assert.Null(Find<ComboBox>(clips, "cmbPlaylists").SelectedItem);
            Menu(clips, "Clip", "Move to playlist", "Other");
            Menu(clips, "Clip", "Copy to playlist", "Other");
            // With no playlist selected, neither the move nor the copy changed Other.vpl, which
            // still holds its single clip.
            Assert.Single(Playlist.Load(Path.Combine(dir, "Other.vpl")).Playitems);
        }
    }
}
