using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using JalnoVan;
using Xunit;
using ZennoLin.Data;
using ZennoLin.Player.UI;

[Collection("PlayerState")]
public class MainWindowTests
{
    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    // A fresh state, as the next start reads it from disk.
    static void Restart()
    {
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
        PlayerState.State.Channels = new List<PlayerState.ChannelInfo> {
            new PlayerState.ChannelInfo("One", "/nowhere", null), new PlayerState.ChannelInfo("Two", dir, null) };
        using (frmMain f = new frmMain())
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)f.MainMenuStrip.Items[0];
            menu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Two").PerformClick();
            Assert.Equal("Two", PlayerState.State.CurrentChannel.ChannelName);
            Assert.Equal("Two", ReadBack().ChannelName);

            ThumbnailsViewerControl viewer = Find<ThumbnailsViewerControl>(f, "thumbnailsViewer");
            Find<ListBox>(f, "lstHours").SelectedIndex = 7;
            Assert.Equal(dir, viewer.ThumbnailDirectory);
            Assert.Equal(Find<MonthCalendar>(f, "calDate").SelectionStart.Date.AddHours(7), viewer.StartTime);
        }
        Restart();
        using (frmMain f = new frmMain())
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
}
