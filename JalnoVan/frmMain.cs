using System;
using System.Windows.Forms;
using JalnoVan.Tasks;
using ZennoLin.Data;
using ZennoLin.Player.UI;

namespace JalnoVan
{
    /// <summary>
    /// The main window: channel and output settings menus, the calendar and the thumbnails of the
    /// chosen hour, the player with its time range and timeline, the clip list and the task queue.
    /// </summary>
    public partial class frmMain : Form
    {
        private CalendarController m_Calendar;
        private ThumbnailController m_Thumbnails;
        private PlayerController m_Player;
        private CShortcuts m_Shortcuts;

        public frmMain()
        {
            InitializeComponent();
            ExportTasksManager.Initialize(taskList);
            m_Calendar = new CalendarController(calDate, lstHours, PlayerState.State.StartDateTime);
            m_Calendar.OnSelectionChanged += new CalendarController.SelectionChanged(m_Calendar_OnSelectionChanged);
            m_Thumbnails = new ThumbnailController(thumbnailsViewer);
            m_Thumbnails.StartTime = m_Calendar.SelectedStartTime;
            thumbnailsViewer.OnThumbnailClicked += new ThumbnailsViewerControl.ThumbnailClicked(thumbnailsViewer_OnThumbnailClicked);

            m_Player = new PlayerController(player);
            m_Player.OnStateChanged += new PlayerController.StateChanged(m_Player_OnStateChanged);
            m_Player.OnPositionChanged += new PlayerController.PositionChanged(m_Player_OnPositionChanged);
            timeline.OnPositionChangeRequested += new ZennoLin.Timeline.ctrlTimeline.PositionChangeRequested(timeline_OnPositionChangeRequested);
            timeline.SegmentsAddedOrRemoved += new EventHandler(timeline_SegmentsAddedOrRemoved);
            timeRange.SetPlayer(m_Player);
            timeRange.SetCalendar(m_Calendar);
            timeRange.SetTimeline(timeline);
            timeRange.StartDateTime = PlayerState.State.StartDateTime;
            timeRange.EndDateTime = PlayerState.State.EndDateTime;
            m_Shortcuts = new CShortcuts(m_Player, timeRange, timeline);

            clipList.PlaylistManager = PlayerState.State.PlaylistManager;
            clipList.SetPlayerAndContainer(player, ProfileManager.Profile);
            clipList.SetPlayer(m_Player);
            clipList.OnPlaylistChanged += new ClipListControl.PlaylistChanged(clipList_OnPlaylistChanged);
            PlayerState.OnChannelChanged += new PlayerState.ChannelChanged(PlayerState_OnChannelChanged);

            foreach (CompressionTypes ct in Enum.GetValues(typeof(CompressionTypes)))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(ct.ToString());
                item.Tag = ct;
                item.Click += new EventHandler(mnuOutputItem_Click);
                mnuOutputSettings.DropDownItems.Add(item);
            }
            FillChannelMenu();

            // The channel of the last run is chosen again, unless it has been removed since.
            if (PlayerState.State.Channels.Exists(delegate(PlayerState.ChannelInfo c) { return c.ChannelName == PlayerState.State.ChannelName; }))
            {
                PlayerState.State.SetChannelByName(PlayerState.State.ChannelName);
            }
        }

        /// <summary>
        /// Lists the channels after the "Channels..." item and its separator; the current one is
        /// checked.
        /// </summary>
        private void FillChannelMenu()
        {
            while (mnuChannel.DropDownItems.Count > 2)
            {
                mnuChannel.DropDownItems.RemoveAt(2);
            }
            foreach (PlayerState.ChannelInfo oChannel in PlayerState.State.Channels)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(oChannel.ChannelName);
                item.Tag = oChannel.ChannelName;
                item.Checked = (PlayerState.State.CurrentChannel == oChannel);
                item.Click += new EventHandler(mnuChannelItem_Click);
                mnuChannel.DropDownItems.Add(item);
            }
        }

        private void mnuChannelItem_Click(object sender, EventArgs e)
        {
            PlayerState.State.SetChannelByName((string)((ToolStripMenuItem)sender).Tag);
            PlayerState.State.WriteState();
        }

        private void mnuChannels_Click(object sender, EventArgs e)
        {
            using (frmChannels dlg = new frmChannels())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // CurrentChannel still points into the old list: choose it again from the new one.
                    if (PlayerState.State.Channels.Exists(delegate(PlayerState.ChannelInfo c) { return c.ChannelName == PlayerState.State.ChannelName; }))
                    {
                        PlayerState.State.SetChannelByName(PlayerState.State.ChannelName);
                    }
                    FillChannelMenu();
                }
            }
        }

        private void mnuOutputItem_Click(object sender, EventArgs e)
        {
            using (frmEditProfile dlg = new frmEditProfile((CompressionTypes)((ToolStripMenuItem)sender).Tag))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog(this);
            }
        }

        private void PlayerState_OnChannelChanged()
        {
            m_Thumbnails.Directory = PlayerState.State.VideoDirectory;
            clipList.LoadPlaylists();
            FillChannelMenu();
        }

        /// <summary>
        /// The playlist chosen is the channel's, chosen again at the next start.
        /// </summary>
        private void clipList_OnPlaylistChanged(string PlaylistName)
        {
            if (PlayerState.State.CurrentChannel != null)
            {
                PlayerState.State.CurrentChannel.LastUsedPlaylist = PlaylistName;
                PlayerState.State.WriteState();
            }
        }

        private void thumbnailsViewer_OnThumbnailClicked(DateTime TimeOfPicture)
        {
            timeRange.StartDateTime = TimeOfPicture;
        }

        /// <summary>
        /// At the end of a load, of a range or of a playlist's clip, the timeline shows the clip
        /// loaded, and its segments are that clip's.
        /// </summary>
        private void m_Player_OnStateChanged(PlayerController.PlayerState OldState, PlayerController.PlayerState NewState)
        {
            if (OldState == PlayerController.PlayerState.Loading)
            {
                timeline.CurrentVideoClip = m_Player.CurrentVideoClip;
            }
        }

        private void m_Player_OnPositionChanged(DateTime Position)
        {
            timeline.PlayPosition = Position;
        }

        private void timeline_OnPositionChangeRequested(DateTime Position)
        {
            m_Player.Seek(Position);
        }

        /// <summary>
        /// A clip with segments shows its tracks' export choices in the list: its rows are measured
        /// anew.
        /// </summary>
        private void timeline_SegmentsAddedOrRemoved(object sender, EventArgs e)
        {
            clipList.Refresh();
            clipList.FillPlaylist();
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            m_Shortcuts.OnShortcut(e);
        }

        /// <summary>
        /// Space is the player's (play/stop): its release must not click the focused button too.
        /// </summary>
        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The range is set again at the next start.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            PlayerState.State.StartDateTime = timeRange.StartDateTime;
            PlayerState.State.EndDateTime = timeRange.EndDateTime;
            PlayerState.State.WriteState();
        }

        private void m_Calendar_OnSelectionChanged()
        {
            m_Thumbnails.StartTime = m_Calendar.SelectedStartTime;
        }
    }
}
