using System;
using System.Windows.Forms;
using ZennoLin.Data;
using ZennoLin.Player.UI;

namespace JalnoVan
{
    /// <summary>
    /// The main window: channel and output settings menus, the calendar and the thumbnails of the
    /// chosen hour.
    /// </summary>
    public partial class frmMain : Form
    {
        private CalendarController m_Calendar;
        private ThumbnailController m_Thumbnails;

        public frmMain()
        {
            InitializeComponent();
            m_Calendar = new CalendarController(calDate, lstHours, PlayerState.State.StartDateTime);
            m_Calendar.OnSelectionChanged += new CalendarController.SelectionChanged(m_Calendar_OnSelectionChanged);
            m_Thumbnails = new ThumbnailController(thumbnailsViewer);
            m_Thumbnails.StartTime = m_Calendar.SelectedStartTime;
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
            FillChannelMenu();
        }

        private void m_Calendar_OnSelectionChanged()
        {
            m_Thumbnails.StartTime = m_Calendar.SelectedStartTime;
        }
    }
}
