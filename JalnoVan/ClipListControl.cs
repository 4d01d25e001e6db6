/*
 * Shows the clips of one playlist from a PlaylistManager, lets the user edit playlists and clips,
 * and queues exports. The combo box picks the playlist; choosing one runs
 * OnSelectedPlaylistChanged, which records it as last used and refills the owner-drawn list with
 * the playlist's own VideoClip objects. Commands change those Playlist and VideoClip objects in
 * place and then call OnSelectedPlaylistChanged again so the list shows the change. Each clip row
 * shows two text lines and, for clips with timeline segments, a row of per-track join, split and
 * no-export icons; one method both paints that row and handles clicks on it. PlaylistManager must
 * be set before SetPlayerAndContainer, which loads the playlists.
 */
using System;
using System.Windows.Forms;
using ZennoLin.Timeline;
using ZennoLin.Data;
using System.Collections.Generic;
using JalnoVan.Tasks;
using System.IO;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraBars;
using JalnoVan.Properties;
using ContinuousPlayerControl;

namespace JalnoVan
{
    internal partial class ClipListControl : XtraUserControl
    {
        

        /// <summary>
        /// Shared with every command; LoadPlaylists and GetPlaylistByName dereference it, so it
        /// must be non-null before SetPlayerAndContainer runs.
        /// </summary>
        private PlaylistManager _currentPlaylists;
        public PlaylistManager PlaylistManager
        {
            get { return _currentPlaylists; }
            set { _currentPlaylists = value; }
        }
        /// <summary>
        /// Double buffering here covers the control's own surface; the clip list is a
        /// DoubleBufferedListBox of its own.
        /// </summary>
        public ClipListControl()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }
        /// <summary>
        /// Player that ShowClip hands the selected clip's range to; set through SetPlayer and
        /// separate from m_Player.
        /// </summary>
        private PlayerController _player;

        /// <summary>
        /// Source of the start time, end time, video files and directory that AddNewClip and
        /// UpdateClip copy into clips.
        /// </summary>
        private ucPlayer m_Player;
        private ProfileContainer m_ProfileContainer;
        /// <summary>
        /// Order matters: the item height is set before LoadPlaylists adds items, because with
        /// OwnerDrawVariable each item is measured as it is added, starting from ItemHeight.
        /// </summary>
        public void SetPlayerAndContainer(ucPlayer Player, ProfileContainer Container)
        {
            m_Player = Player;
            m_ProfileContainer = Container;
            SetListItemHeight();
            // Matches the list background to the control so the gaps around the drawn rows blend
            // in.
            playlist.BackColor = this.BackColor;
            LoadPlaylists();
            
        }
        private void SetListItemHeight()
        {
            int Height;
            // A temporary Graphics is needed only to measure text and is disposed at once by the
            // using block.
            using (Graphics g = this.CreateGraphics())
            {
                Height = GetListItemHeight(g);
            }

            playlist.ItemHeight = Height;
        }
        /// <summary>
        /// Each row's text area holds two lines (name and duration, then start and end), so the
        /// height is twice one line. For example a measured height of 13.6 is cast down to 13,
        /// giving 26.
        /// </summary>
        private int GetListItemHeight(Graphics g)
        {
            int Height = (int)g.MeasureString("ABC", this.Font).Height;
            return Height * 2;
        }
        public void SetPlayer(PlayerController Player)
        {
            _player = Player;
        }
        /// <summary>
        /// Raised by ShowClip only when the player reports Stopped after the clip's range has been
        /// loaded.
        /// </summary>
        public event EventHandler NewVideosLoaded;
        /// <summary>
        /// Rebuilds the combo box from the manager's list and selects the playlist named by
        /// LastUsedPlaylist; if no name matches, nothing is selected and the clip list is emptied.
        /// </summary>
        public void LoadPlaylists()
        {
            cmbPlaylists.Items.Clear();
            // Combo box items are Playlist objects, so the displayed text comes from their
            // PlaylistName property.
            cmbPlaylists.DisplayMember = "PlaylistName";
            cmbPlaylists.Items.AddRange(_currentPlaylists.Playlists.ToArray());
            cmbPlaylists.SelectedItem = GetPlaylistByName(_currentPlaylists.LastUsedPlaylist);

            // Called directly as well, so the clip list matches the last used playlist whether or
            // not setting SelectedItem fired the change handler.
            FillPlaylist(GetPlaylistByName(_currentPlaylists.LastUsedPlaylist));
        }
        public delegate void PlaylistChanged(string PlaylistName);
        public event PlaylistChanged OnPlaylistChanged;
        /// <summary>
        /// Central refresh after any change: with a playlist selected it stores its name as last
        /// used, raises OnPlaylistChanged, then refills the list; with none it only disables the
        /// check box and leaves the list as it is.
        /// </summary>
        private void OnSelectedPlaylistChanged()
        {
            if (cmbPlaylists.SelectedItem != null)
            {
                chkForExport.Enabled = true;
                Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                _currentPlaylists.LastUsedPlaylist = pl.PlaylistName;
                if (OnPlaylistChanged != null)
                {
                    OnPlaylistChanged(pl.PlaylistName);
                }
                FillPlaylist(pl);
            }
            else
            {
                chkForExport.Enabled = false;
            }
        }
        /// <summary>
        /// The list box holds the playlist's VideoClip objects themselves, so selected items are
        /// the same objects as in Playitems and edits through the list change the playlist. A null
        /// playlist just leaves the list empty.
        /// </summary>
        private void FillPlaylist(Playlist pl)
        {
            playlist.Items.Clear();
            if (pl != null)
            {
                foreach (VideoClip clip in pl.Playitems)
                {
                    playlist.Items.Add(clip);    
                }
                // Refilling clears the selection, so the check box is disabled and shown as
                // indeterminate until playlist_SelectedIndexChanged sees a selection again.
                chkForExport.Enabled = false;
                chkForExport.CheckState = CheckState.Indeterminate;
            }
        }

        /// <summary>
        /// Public refresh that keeps the user's selection across a refill by remembering positions,
        /// not objects.
        /// </summary>
        public void FillPlaylist()
        {
            if (cmbPlaylists.SelectedItem != null)
            {
                // Selected positions are saved before the refill clears them; for example, with
                // rows 1 and 3 selected, rows 1 and 3 are selected again afterwards.
                List<int> indexes = new List<int>();
                for (int i = 0; i < playlist.Items.Count; i++)
                {
                    if (playlist.GetSelected(i))
                    {
                        indexes.Add(i);
                    }
                }
                // If the list does not contain enough items to be auto scrolled without the AutoScroll we lose the autoscroll position.
                // To be sure we get it back, we read it out first, and restore it afterwards
                Point p = playlist.AutoScrollOffset;
                Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                FillPlaylist(pl);

                // Positions are reapplied as they were, so the refilled list is expected to have
                // at least as many items as before.
                for (int i = 0; i < indexes.Count; i++)
                {
                    playlist.SetSelected(indexes[i], true);
                }
                playlist.AutoScrollOffset = p;
            }
        }
        /// <summary>
        /// Every public command catches its exceptions and shows them here as a modal message, so
        /// errors do not propagate out of menu handlers.
        /// </summary>
        private void ShowError(string Message)
        {
            MessageBox.Show(Message, "IxreZa Player Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Linear search returning the first playlist whose name matches exactly (case-sensitive);
        /// null when none does, which MoveTo and CopyTo treat as nothing to do.
        /// </summary>
        private Playlist GetPlaylistByName(string Name)
        {
            foreach (Playlist pl in _currentPlaylists.Playlists)
            {
                if (pl.PlaylistName == Name)
                {
                    return pl;
                }
            }
            return null;
        }

        /// <summary>
        /// The cutlist for the playlist is loaded before the export task is queued with it; the
        /// whole selected playlist is exported as it stands.
        /// </summary>
        public void Export()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    ucPlayer.LoadCutlistForPlaylist(pl, ParentForm);
                    ExportTasksManager.AddExportTask(pl,false);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Only the single SelectedItem is loaded, even with several rows selected; it goes to the
        /// player together with its playlist.
        /// </summary>
        public void ShowClip()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null && playlist.SelectedItem != null)
                {
                    VideoClip clip = (VideoClip)playlist.SelectedItem;
                    _player.LoadRange(clip, (Playlist)cmbPlaylists.SelectedItem);
                    if (_player.State == PlayerController.PlayerState.Stopped)
                    {
                        if (NewVideosLoaded != null)
                        {
                            NewVideosLoaded(this, new EventArgs());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }

        }
        /// <summary>
        /// Removal works on the playlist's Playitems, not on the list box, so enumerating the
        /// list's SelectedItems stays valid during the loop. The playlist is not saved here; the
        /// refill at the end drops the deleted rows from view.
        /// </summary>
        public void DeleteClip()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    if (playlist.SelectedItems.Count > 0)
                    {
                        foreach (VideoClip item in playlist.SelectedItems)
                        {
                            pl.Playitems.Remove(item);
                        }
                    }
                    OnSelectedPlaylistChanged();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Does nothing when the player has no files loaded. Otherwise builds a new clip from the
        /// player's current range, files and directory, appends it to the selected playlist and
        /// refreshes; the playlist is not saved here.
        /// </summary>
        public void AddNewClip()
        {
            try
            {
                if (!m_Player.FilesLoaded) { return; }
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist selPlaylist = (Playlist)cmbPlaylists.SelectedItem;
                    // The playlist supplies the candidate name so the new clip gets a name chosen
                    // by the playlist itself.
                    string CandidateName = selPlaylist.GetNewClipName();
                    VideoClip newClip = new VideoClip();
                    newClip.ClipName = CandidateName;
                    newClip.StarTime = m_Player.StartTime;
                    newClip.EndTime = m_Player.EndTime;

                    foreach (VideoFileInfo inf in m_Player.GetVideoInfos())
                    {
                        newClip.ClipFiles.Add(inf);
                    }
                    newClip.Directory = m_Player.Directory;
                    selPlaylist.Playitems.Add(newClip);
                    OnSelectedPlaylistChanged();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Overwrites the one selected clip with the player's current range, files and directory;
        /// with zero or several rows selected the clip is left alone and only the list is
        /// refreshed.
        /// </summary>
        public void UpdateClip()
        {
            try
            {
                if (!m_Player.FilesLoaded) { return; }
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;

                    if (playlist.SelectedItems.Count == 1)
                    {
                        VideoClip clip = (VideoClip)playlist.SelectedItems[0];
                        clip.StarTime = m_Player.StartTime;
                        clip.EndTime = m_Player.EndTime;
                        // Emptied before refilling so files from the old range do not stay in the
                        // clip.
                        clip.ClipFiles.Clear();
                        foreach (VideoFileInfo inf in m_Player.GetVideoInfos())
                        {
                            clip.ClipFiles.Add(inf);
                        }
                        clip.Directory = m_Player.Directory;
                    }
                    OnSelectedPlaylistChanged();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Removes every clip but keeps the playlist itself; no save is done here.
        /// </summary>
        public void ErasePlaylist()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    pl.Playitems.Clear();
                    OnSelectedPlaylistChanged();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The selection is copied into a separate list first, so the move works on a fixed set of
        /// clips. Both playlists are saved because both change: the target gains the clips and the
        /// current one loses them.
        /// </summary>
        private void MoveTo(Playlist SelectedPlaylist)
        {
            Playlist CurrentPlaylist = (Playlist)cmbPlaylists.SelectedItem;
            if (CurrentPlaylist == null || SelectedPlaylist == null) { return; }
            List<VideoClip> _selectedItems = new List<VideoClip>();
            foreach (VideoClip item in playlist.SelectedItems)
            {
                _selectedItems.Add(item);
            }
            CurrentPlaylist.MoveItemsToPlaylist(_selectedItems, SelectedPlaylist);
            _currentPlaylists.SavePlaylist(SelectedPlaylist);
            _currentPlaylists.SavePlaylist(CurrentPlaylist);
            OnSelectedPlaylistChanged();
        }
        /// <summary>
        /// Same as MoveTo, but only the target is saved because the current playlist keeps its
        /// clips.
        /// </summary>
        private void CopyTo(Playlist SelectedPlaylist)
        {
            Playlist CurrentPlaylist = (Playlist)cmbPlaylists.SelectedItem;
            if (CurrentPlaylist == null || SelectedPlaylist == null) { return; }
            List<VideoClip> _selectedItems = new List<VideoClip>();

            foreach (VideoClip item in playlist.SelectedItems)
            {
                _selectedItems.Add(item);
            }
            CurrentPlaylist.CopyItemsToPlaylist(_selectedItems, SelectedPlaylist);
            _currentPlaylists.SavePlaylist(SelectedPlaylist);
            OnSelectedPlaylistChanged();
        }
        /// <summary>
        /// Needs a selected playlist and at least one selected clip; the move happens only when the
        /// dialog returns OK with a non-null choice, and the dialog is disposed either way.
        /// </summary>
        public void MoveToPlaylist()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null && playlist.SelectedItems.Count > 0)
                {
                    PlaylistChooserForm frm = new PlaylistChooserForm(_currentPlaylists);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        Playlist SelectedPlaylist = frm.SelectedPlaylist;

                        if (SelectedPlaylist != null)
                        {
                            MoveTo(SelectedPlaylist);
                        }
                    }
                    frm.Dispose();
                    frm = null;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }
        /// <summary>
        /// Copy counterpart of MoveToPlaylist with the same preconditions and dialog handling.
        /// </summary>
        public void CopyToPlaylist()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null && playlist.SelectedItems.Count > 0)
                {
                    PlaylistChooserForm frm = new PlaylistChooserForm(_currentPlaylists);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        Playlist SelectedPlaylist = frm.SelectedPlaylist;

                        if (SelectedPlaylist != null)
                        {
                            CopyTo(SelectedPlaylist);
                        }
                    }
                    frm.Dispose();
                    frm = null;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// After the dialog, the combo box is rebuilt from the manager's list and NewPlaylist is
        /// selected by reference, so the selection takes effect only if NewPlaylist is in that
        /// list; it is then saved.
        /// </summary>
        public void NewPlaylist()
        {
            try
            {
                Playlist NewPlaylist = new Playlist();
                using (PlaylistNameForm f = new PlaylistNameForm(_currentPlaylists, NewPlaylist, false))
                {
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        LoadPlaylists();
                        cmbPlaylists.SelectedItem = NewPlaylist;
                        _currentPlaylists.SavePlaylist(NewPlaylist);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Writes the selected playlist through the manager; clip edits elsewhere in this control
        /// are only persisted by this, MoveTo or CopyTo.
        /// </summary>
        public void SavePlaylist()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    _currentPlaylists.SavePlaylist(pl);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Clears the list, then reloads the combo box, which selects by LastUsedPlaylist and shows
        /// an empty list when that name no longer exists.
        /// </summary>
        public void DeletePlaylist()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    _currentPlaylists.DeletePlaylist(pl);
                    playlist.Items.Clear();
                    LoadPlaylists();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// SelectedItems enumerates in list order, top to bottom, and the list box is not reordered
        /// during the loop, so each selected clip moves up in turn. For example, with rows 2 and 3
        /// selected, row 2 moves to 1 and then row 3 moves to 2, keeping the block together.
        /// </summary>
        public void MoveClipUp()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    List<VideoClip> SelectedClips = new List<VideoClip>();


                    if (playlist.SelectedItems.Count > 0)
                    {
                        foreach (VideoClip item in playlist.SelectedItems)
                        {
                            pl.MoveUp(item);
                            SelectedClips.Add(item);
                        }
                        // The refill clears the selection, so the moved clips are found again by
                        // object identity and reselected below.
                        OnSelectedPlaylistChanged();

                        foreach (VideoClip item in pl.Playitems)
                        {
                            if (SelectedClips.Contains(item))
                            {
                                playlist.SelectedItems.Add(item);
                            }
                            else
                            {
                                if (playlist.SelectedItems.Contains(item))
                                {
                                    playlist.SelectedItems.Remove(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Matches by Text only: it returns true for the first item with equal text, so two items
        /// with the same text are treated as the same.
        /// </summary>
        private bool GetIfItemIsSelected(List<ListViewItem> items, ListViewItem item)
        {
            foreach (ListViewItem lvItem in items)
            {
                if (lvItem.Text == item.Text)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the selection bottom-up so the lowest clip moves first and makes room. For
        /// example, in a five-clip list with rows 2 and 3 selected, row 3 moves to 4 and then row 2
        /// moves to 3.
        /// </summary>
        public void MoveClipDown()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    List<VideoClip> SelectedClips = new List<VideoClip>();


                    if (playlist.SelectedItems.Count > 0)
                    {
                        for (int i = playlist.SelectedItems.Count - 1; i >= 0; i--)
                        {
                            VideoClip item = (VideoClip)playlist.SelectedItems[i];
                            pl.MoveDown(item);
                            SelectedClips.Add(item);
                        }
                        OnSelectedPlaylistChanged();

                        foreach (VideoClip item in pl.Playitems)
                        {
                            if (SelectedClips.Contains(item))
                            {
                                playlist.SelectedItems.Add(item);
                            }
                            else
                            {
                                if (playlist.SelectedItems.Contains(item))
                                {
                                    playlist.SelectedItems.Remove(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Renames only the first selected clip. Refresh repaints the owner-drawn rows because they
        /// read ClipName at draw time; the playlist is not saved here.
        /// </summary>
        public void RenameClip()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null && playlist.SelectedItems != null && playlist.SelectedItems.Count > 0)
                {
                    using (VideoclipNameForm f = new VideoclipNameForm())
                    {
                        VideoClip Clip = (VideoClip)playlist.SelectedItems[0];
                        f.txtName.Text = Clip.ClipName;
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            Clip.ClipName = f.txtName.Text;
                            playlist.Refresh();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }
        /// <summary>
        /// The combo box is rebuilt so it shows the new name, and the same Playlist object is
        /// selected again by reference.
        /// </summary>
        public void RenamePlaylist()
        {
            try
            {
                if (cmbPlaylists.SelectedItem != null)
                {
                    Playlist pl = (Playlist)cmbPlaylists.SelectedItem;
                    using (PlaylistNameForm f = new PlaylistNameForm(_currentPlaylists, pl, true))
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            LoadPlaylists();
                            cmbPlaylists.SelectedItem = pl;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Wrapped so an exception while switching playlists shows a message instead of escaping
        /// the event.
        /// </summary>
        private void cmbPlaylists_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                OnSelectedPlaylistChanged();
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        private void lstClips_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            EditClipName(e);
        }

        private void EditClipName(LabelEditEventArgs e)
        {

        }

        /// <summary>
        /// Draws one row: a gradient band of ItemHeight holding two text lines, an export icon when
        /// the clip is marked for export, and the segment controls below the band. The guard skips
        /// drawing when no item is being drawn (Index is -1).
        /// </summary>
        private void playlist_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                VideoClip videoClip = (VideoClip)playlist.Items[e.Index];

                var rect = e.Bounds;

                // The band uses ItemHeight rather than the item bounds, because the bounds also
                // include the segment row added by playlist_MeasureItem.
                Rectangle firstLineRect = new Rectangle(rect.X, e.Bounds.Y, e.Bounds.Width, playlist.ItemHeight);

                bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

                Brush b, fill;
                if (selected)
                {
                    // Selected rows get a darker gradient, so the text is drawn in the control's
                    // background color to contrast with it.
                    b = new SolidBrush(this.BackColor);
                   
                    fill = new LinearGradientBrush(firstLineRect, Color.FromArgb(0x8A, 0x6E, 0x61), Color.FromArgb(0xB6, 0x91, 0x80), LinearGradientMode.Vertical);    
                }
                else
                {
                    b = new SolidBrush(this.ForeColor);

                    fill = new LinearGradientBrush(firstLineRect, Color.FromArgb(0xE9, 0xE1, 0xD1), Color.FromArgb(0xF4, 0xF2, 0xEB), LinearGradientMode.Vertical);  
                }

                e.Graphics.FillRectangle(fill, firstLineRect);


                // The duration is EndTime minus StarTime, a TimeSpan, shown after the name.
                e.Graphics.DrawString(String.Format("{0} ({1})", videoClip.ClipName, videoClip.EndTime - videoClip.StarTime), this.Font, b, firstLineRect.X, firstLineRect.Y);

                // The second line starts halfway down the band, matching the two-line height from
                // GetListItemHeight.
                e.Graphics.DrawString(String.Format("{0} - {1}", videoClip.StarTime, videoClip.EndTime), this.Font, b, firstLineRect.X, firstLineRect.Y + playlist.ItemHeight / 2);
                b.Dispose();
                fill.Dispose();

                if (videoClip.ForExport)
                { 
                    // Right-aligned and vertically centred in the band; for example a band 26 high
                    // and an icon 16 high put the icon 5 pixels below the band's top.
                    e.Graphics.DrawImageUnscaled(Resources.for_export, new Point(firstLineRect.Right - Resources.for_export.Width, firstLineRect.Y + (firstLineRect.Height - Resources.for_export.Height) / 2));
                }

                DrawSegmentsControlOrHitTest(e.Bounds, selected, e.Graphics, e.Index,true);
            }
        }
        /// <summary>
        /// Only clips with timeline segments get extra height: two icon heights plus 3. For example
        /// ItemHeight 26 and an icon 10 high give 49. Heights are set as items are added, so they
        /// are next recalculated at the next refill.
        /// </summary>
        private void playlist_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            VideoClip videoClip = (VideoClip)playlist.Items[e.Index];
            if (videoClip.TimelineSegments.Count > 0)
            {
                e.ItemHeight += Resources.join_black.Height * 2 + 3;
            }
        }

        /// <summary>
        /// One routine for both painting and click handling, so the drawn icons and the clickable
        /// areas always share the same geometry. It lays out four track columns below the text
        /// band; each has join and split icons side by side and a no-export icon below them. With
        /// Paint true it draws; with Paint false it tests _hitTest and sets that track's
        /// ExportType.
        /// </summary>
        private void DrawSegmentsControlOrHitTest(Rectangle itemBounds, bool selected, Graphics g, int ItemIndex,bool Paint)
        {
            VideoClip videoClip = (VideoClip)playlist.Items[ItemIndex];
            // Clips without segments have no segment row, so there is nothing to draw or hit.
            if (videoClip.TimelineSegments.Count <= 0)
            {
                return;
            }
            // Column width is the no-export icon width plus 1; for example a 16-pixel icon gives
            // 17, so the four columns start 2, 19, 36 and 53 pixels from the row's left edge.
            int size = Resources.noexport_black.Width+1;

            int SingleHeight = Resources.join_black.Height * 2 + 1;
            // The segment row starts one pixel below the text band.
            var rect2 = new Rectangle(itemBounds.X, itemBounds.Y + playlist.ItemHeight + 1, itemBounds.Width, (Resources.join_black.Height * 2 + 1));
            for (int i = 0; i < 4; i++)
            {
                Rectangle controlRect = new Rectangle(itemBounds.X + 2 + i * size, rect2.Y, size, SingleHeight);

                Image JoinImage = Resources.join_gray;
                Image SplitImage = Resources.split_gray;
                Image NoExportImage = Resources.noexport_gray;

                Rectangle JoinRect = new Rectangle(controlRect.X, controlRect.Y + 1, JoinImage.Width, JoinImage.Height);
                Rectangle SplitRect = new Rectangle(controlRect.X + JoinImage.Width + 2, controlRect.Y + 1, SplitImage.Width, SplitImage.Height);
                // The no-export icon sits under the join icon, one icon height plus 2 pixels below
                // the column's top.
                Rectangle NoExportRect = new Rectangle(controlRect.X, controlRect.Y + JoinImage.Height + 1 + 1 , NoExportImage.Width, NoExportImage.Height);

                if (Paint)
                {
                    Color color1;
                    Color color2;
                    // Each track column gets its own gradient color pair, darker on selected rows.
                    GetSegmentsControlColor(i, selected, out color1, out color2);
                    Brush b = null;
                    b = new LinearGradientBrush(JoinRect, color1, color2, LinearGradientMode.Horizontal);
                    g.FillRectangle(b, JoinRect);
                    b.Dispose();
                    b = null;

                    b = new LinearGradientBrush(SplitRect, color1, color2, LinearGradientMode.Horizontal);
                    g.FillRectangle(b, SplitRect);
                    b.Dispose();
                    b = null;

                    b = new LinearGradientBrush(NoExportRect, color1, color2, LinearGradientMode.Horizontal);
                    g.FillRectangle(b, NoExportRect);
                    b.Dispose();
                    b = null;
                }
                // Indexing ExportType by i up to 3 assumes every clip carries at least four
                // export-type entries.
                bool hasSegments = HasSegments(videoClip, i);

                if (Paint)
                {
                    if (hasSegments)
                    {
                        // Only the icon for the track's current export type switches to black
                        // (white on selected rows); the other two stay gray, so the active choice
                        // stands out. Tracks without segments stay all gray.
                        if (videoClip.ExportType[i] == TimelineExportType.Join)
                        {
                            if (selected)
                            {
                                JoinImage = Resources.join_white;
                            }
                            else
                            {
                                JoinImage = Resources.join_black;
                            }
                        }
                        else if (videoClip.ExportType[i] == TimelineExportType.Split)
                        {
                            if (selected)
                            {
                                SplitImage = Resources.split_white;
                            }
                            else
                            {
                                SplitImage = Resources.split_black;
                            }
                        }
                        else if (videoClip.ExportType[i] == TimelineExportType.NoExport)
                        {
                            if (selected)
                            {
                                NoExportImage = Resources.noexport_white;
                            }
                            else
                            {
                                NoExportImage = Resources.noexport_black;
                            }
                        }
                    }



                    g.DrawImageUnscaled(JoinImage, JoinRect);
                    g.DrawImageUnscaled(SplitImage, SplitRect);
                    g.DrawImageUnscaled(NoExportImage, NoExportRect);
                }
                else
                {
                    // Clicks only change tracks that have segments. The first rectangle containing
                    // the point wins, and Refresh redraws the row with the new choice.
                    if (hasSegments)
                    {
                        if (JoinRect.Contains(_hitTest))
                        {
                            videoClip.ExportType[i] = TimelineExportType.Join;
                            playlist.Refresh();
                        }
                        else if (SplitRect.Contains(_hitTest))
                        {
                            videoClip.ExportType[i] = TimelineExportType.Split;
                            playlist.Refresh();
                        }
                        else if (NoExportRect.Contains(_hitTest))
                        {
                            videoClip.ExportType[i] = TimelineExportType.NoExport;
                            playlist.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the gradient pair for track column 0 to 3; any other index keeps black to white,
        /// which the four-column loop never asks for.
        /// </summary>
        private void GetSegmentsControlColor(int Index,bool selected, out Color color1, out Color color2)
        {
            color1 = Color.Black;
            color2 = Color.White;
            switch (Index)
            {
                case 0:
                    if (selected)
                    {
                        color1 = Color.FromArgb(0x90, 0x72, 0x65);
                        color2 = Color.FromArgb(0xB0, 0x8D, 0x7C);

                    }
                    else
                    {
                        color1 = Color.FromArgb(0xD6, 0xB8, 0xAB);
                        color2 = Color.FromArgb(0xF6, 0xD3, 0xC2);
                    }
                    break;
                case 1:
                    if (selected)
                    {
                        color1 = Color.FromArgb(0x7C, 0x8F, 0x64);
                        color2 = Color.FromArgb(0x99, 0xB1, 0x7B);
                    }
                    else
                    {
                        
                        color1 = Color.FromArgb(0xC2, 0xD5, 0xAA);
                        color2 = Color.FromArgb(0xDF, 0xF6, 0xC1);
                    }
                    break;
                case 2:
                    if (selected)
                    {
                        color1 = Color.FromArgb(0x6E, 0x65, 0x90);
                        color2 = Color.FromArgb(0x88, 0x7C, 0xB0);
                    }
                    else
                    {
                        
                        color1 = Color.FromArgb(0xB4, 0xAB, 0xD6);
                        color2 = Color.FromArgb(0xCE, 0xC2, 0xF6);
                    }
                    break;
                case 3:
                    if (selected)
                    {
                        color1 = Color.FromArgb(0x66, 0x8A, 0x91);
                        color2 = Color.FromArgb(0x7D, 0xAB, 0xB3);
                    }
                    else
                    {
                        
                        color1 = Color.FromArgb(0xAC, 0xD0, 0xD7);
                        color2 = Color.FromArgb(0xC4, 0xF0, 0xF9);
                    }
                    break;
                default:
                    break;
            }
        }
       
        /// <summary>
        /// True if any segment has TrackNumber equal to Index. Track numbers are zero-based here;
        /// GetSegmentName is given Index plus 1 for display.
        /// </summary>
        private bool HasSegments(VideoClip videoClip, int Index)
        {
            foreach (TimelineSegment item in videoClip.TimelineSegments)
            {
                if (item.TrackNumber == Index)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears the selection, then selects every clip that has at least one Join track with
        /// segments. Matches are collected first and selected afterwards, so Items is not
        /// enumerated while the selection changes.
        /// </summary>
        private void SelectForJoin()
        {
            playlist.SelectedItem = null;
            List<object> itemsToSelect = new List<object>();
            foreach (object item in playlist.Items)
            {
                VideoClip clip = (VideoClip)item;
                if (HasExportTypeTrack(clip, TimelineExportType.Join))
                {
                    itemsToSelect.Add(item);
                }
            }
            foreach (object item in itemsToSelect)
            {
                playlist.SelectedItems.Add(item);
            }

        }
        /// <summary>
        /// Same as SelectForJoin, but for tracks set to Split.
        /// </summary>
        private void SelectForSplit()
        {
            playlist.SelectedItem = null;
            List<object> itemsToSelect = new List<object>();
            foreach (object item in playlist.Items)
            {
                VideoClip clip = (VideoClip)item;
                if (HasExportTypeTrack(clip, TimelineExportType.Split))
                {
                    itemsToSelect.Add(item);
                }
            }
            foreach (object item in itemsToSelect)
            {
                playlist.SelectedItems.Add(item);
            }
        }
        /// <summary>
        /// A track counts only if it has the requested export type and also has segments; a Join
        /// setting on an empty track is ignored.
        /// </summary>
        private bool HasExportTypeTrack(VideoClip videoClip, TimelineExportType exportType)
        {
            for (int i = 0; i < videoClip.ExportType.Length; i++)
            {
                if (videoClip.ExportType[i] == exportType)
                {
                    if (HasSegments(videoClip, i))
                    {
                        return true;
                    }
                }
            }
            return false;
           
        }

        private void playlist_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowClip();
        }

        /// <summary>
        /// The menu handlers below each forward to one command method.
        /// </summary>
        private void cmdSavePlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            SavePlaylist();
        }

        private void cmdNewPlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            NewPlaylist();
        }

        private void cmdDeletePlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeletePlaylist();
        }

        private void cmdRenamePlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            RenamePlaylist();
        }

        private void cmdErasePlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            ErasePlaylist();
        }
        private void cmdExportPlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            Export();
        }
        private void cmdFetchFromPlayer_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddNewClip();
        }

        private void cmdUpdateFromPlayer_ItemClick(object sender, ItemClickEventArgs e)
        {
            UpdateClip();
        }

        private void cmdLoadIntoPlayer_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowClip();
        }

        private void cmdRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            RenameClip();
        }
        private void cmdMoveToPlaylistDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveToPlaylist();
        }
        private void cmdCopyToPlaylistDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopyToPlaylist();
        }
        private void cmdDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteClip();
        }

        private void cmdMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveClipUp();
        }
        private void cmdMoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveClipDown();
        }

        /// <summary>
        /// Filled each time the submenu asks for its data, so it lists the manager's current
        /// playlists.
        /// </summary>
        private void cmdCopyToPlaylist_GetItemData(object sender, EventArgs e)
        {
            FillPlaylists(cmdCopyToPlaylist);
        }

        private void cmdMoveToPlaylist_GetItemData(object sender, EventArgs e)
        {
            FillPlaylists(cmdMoveToPlaylist);
        }

        /// <summary>
        /// The clicked link's caption is a playlist name; it is mapped back to a Playlist by name,
        /// and an unknown name yields null, which MoveTo ignores.
        /// </summary>
        private void cmdMoveToPlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveTo(GetPlaylistByName(e.Link.Caption));
        }

        private void cmdCopyToPlaylist_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopyTo(GetPlaylistByName(e.Link.Caption));
        }

        private void barSelectForJoin_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectForJoin();
        }

        private void barSelectforSplit_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectForSplit();
        }

        private void cmdExportSegments_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportAllSegments();
        }

        private void cmdExportSelectedClips_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportSelectedVideoClips();
        }

        private void cmdExportSelectedSegments_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportSelectedSegments();
        }

        /// <summary>
        /// Exports the segments of every clip in the selected playlist, regardless of selection.
        /// </summary>
        private void ExportAllSegments()
        {
            if (cmbPlaylists.SelectedItem == null) { return; }

            Playlist pl = (Playlist)cmbPlaylists.SelectedItem;

            ExportSegments(pl.Playitems);
        }
        private void ExportSelectedSegments()
        {
            List<VideoClip> items = new List<VideoClip>();
            for (int i = 0; i < playlist.SelectedItems.Count; i++)
            {
                items.Add((VideoClip)playlist.SelectedItems[i]);
            }
            ExportSegments(items);
        }

        /// <summary>
        /// Builds a separate export playlist: a clone of the current one with its items replaced by
        /// one clip per segment. Every track that is not NoExport and has segments contributes, and
        /// each clone takes the segment's start, end and a name from GetSegmentName. For example, a
        /// clip with two segments on track 0 (Join) and one on track 1 (NoExport) yields two clips
        /// named with "Track 1". The result then goes through the same cutlist-and-queue path as
        /// Export.
        /// </summary>
        private void ExportSegments(List<VideoClip> videoClips)
        {
            if (cmbPlaylists.SelectedItem == null) { return; }

            // An empty clip list stops here with an error message and nothing is queued.
            if (videoClips.Count == 0)
            {
                XtraMessageBox.Show("There's nothing selected for export!", "ZennoLin Player", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Playlist pl = (Playlist)cmbPlaylists.SelectedItem;

            Playlist exportPlaylist = (Playlist)pl.Clone();
            exportPlaylist.Playitems.Clear();

            foreach (VideoClip item in videoClips)
            {
                for (int i = 0; i < item.ExportType.Length; i++)
                {
                    if (item.ExportType[i] != TimelineExportType.NoExport)
                    {
                        if (HasSegments(item, i))
                        {
                            List<TimelineSegment> segments = GetSegmentsForTrack(item, i);

                            foreach (TimelineSegment s in segments)
                            {
                                // Each segment becomes a clone of the whole clip, so files,
                                // directory and export types carry over while the range is
                                // narrowed to the segment.
                                VideoClip newclip = (VideoClip)item.Clone();
                                newclip.StarTime = s.StartTime;
                                newclip.EndTime = s.EndTime;

                                // The clone is passed, so %START% and %END% in the template use
                                // the segment's times, not the whole clip's.
                                newclip.ClipName = GetSegmentName(newclip, i + 1, s.Name);

                                exportPlaylist.Playitems.Add(newclip);
                            }
                        }
                    }
                }
            }
            ucPlayer.LoadCutlistForPlaylist(exportPlaylist, ParentForm);
            ExportTasksManager.AddExportTask(exportPlaylist,false);
        }

        /// <summary>
        /// Collects a clip's segments on one track, keeping their order in TimelineSegments.
        /// </summary>
        private List<TimelineSegment> GetSegmentsForTrack(VideoClip videoClip, int trackNumber)
        {
            List<TimelineSegment> list = new List<TimelineSegment>();
            foreach (TimelineSegment item in videoClip.TimelineSegments)
            {
                if (item.TrackNumber == trackNumber)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the first line of ClipNames.ini in the current channel's directory as a name
        /// template and fills its placeholders. %START% does not match inside %START1% (the
        /// character after START differs), so the two forms do not clash. For example, "%CLIPNAME%
        /// %SEGTRACK%" for a clip named Intro on track 2 gives "Intro Track 2". A missing file or
        /// an empty result falls back to the segment name.
        /// </summary>
        private string GetSegmentName(VideoClip videoClip, int TrackNumber, string SegmentName)
        {
            string FilePath = PlayerState.State.CurrentChannel.Directory + @"\ClipNames.ini";

            if (File.Exists(FilePath))
            {
                String Line = String.Empty;
                StreamReader tr = new StreamReader(FilePath);
                // An empty file makes ReadLine return null, which becomes an empty template and so
                // falls back below.
                Line = tr.ReadLine() ?? String.Empty;
                tr.Close();
                tr = null;
               
                Line = Line.Replace("%CHANNEL%", PlayerState.State.CurrentChannel.ChannelName);
                Line = Line.Replace("%CLIPNAME%", videoClip.ClipName);
                Line = Line.Replace("%SEGTRACK%", String.Format("Track {0}", TrackNumber));
                Line = Line.Replace("%SEGNAME%", SegmentName);
                Line = Line.Replace("%START%", FormatTime(videoClip.StarTime));
                Line = Line.Replace("%END%", FormatTime(videoClip.EndTime));

                Line = Line.Replace("%START1%", FormatTime1(videoClip.StarTime));
                Line = Line.Replace("%END1%", FormatTime1(videoClip.EndTime));
                
                if (String.IsNullOrEmpty(Line))
                {
                    Line = SegmentName;
                }
                return Line;
            }
            else
            {
                return SegmentName;
            }
        }
        /// <summary>
        /// Uses the second line of the same file as the whole-clip name template, with only the
        /// channel, clip name, start and end placeholders; the first line is read and skipped. A
        /// missing file or empty result falls back to the clip's own name.
        /// </summary>
        private string GetClipName(VideoClip videoClip)
        {
            string FilePath = PlayerState.State.CurrentChannel.Directory + @"\ClipNames.ini";

            if (File.Exists(FilePath))
            {
                String Line = String.Empty;
                StreamReader tr = new StreamReader(FilePath);
                tr.ReadLine();
                Line = tr.ReadLine() ?? String.Empty;
                tr.Close();
                tr = null;

                Line = Line.Replace("%CHANNEL%", PlayerState.State.CurrentChannel.ChannelName);
                Line = Line.Replace("%CLIPNAME%", videoClip.ClipName);
                Line = Line.Replace("%START%", FormatTime(videoClip.StarTime));
                Line = Line.Replace("%END%", FormatTime(videoClip.EndTime));

                if (String.IsNullOrEmpty(Line))
                {
                    Line = videoClip.ClipName;
                }
                return Line;
            }
            else
            {
                return videoClip.ClipName ;
            }

        }

        /// <summary>
        /// Digits only, no separators; each field is padded to at least two digits, so a month of 3
        /// becomes 03, while a four-digit year stays four digits. A time of 9:05:30 ends the string
        /// with 090530.
        /// </summary>
        private string FormatTime(DateTime dt)
        {
            return dt.Year.ToString("00") + dt.Month.ToString("00") + dt.Day.ToString("00") + dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00");
        }
        /// <summary>
        /// Day.month.year, then the time with '#' between fields, so 9:05:30 ends the string with
        /// 09#05#30.
        /// </summary>
        private string FormatTime1(DateTime dt)
        {
            return dt.Day.ToString("00") + "." + dt.Month.ToString("00") + "." + dt.Year.ToString("00") + " " + dt.Hour.ToString("00") + "#" + dt.Minute.ToString("00") + "#" + dt.Second.ToString("00");
        }
        /// <summary>
        /// Exports the selected clips whole rather than split into segments: each is cloned and
        /// renamed through the second template line, then queued through the same cutlist-and-queue
        /// path.
        /// </summary>
        private void ExportSelectedVideoClips()
        {
            if (playlist.SelectedItems == null) { return; }
            if (playlist.SelectedItems.Count == 0)
            {
                XtraMessageBox.Show("There's nothing selected for export!", "ZennoLin Player", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            List<VideoClip> items = new List<VideoClip>();
            for (int i = 0; i < playlist.SelectedItems.Count; i++)
            {
                items.Add((VideoClip)playlist.SelectedItems[i]);
            }

            Playlist pl = (Playlist)cmbPlaylists.SelectedItem;

            Playlist exportPlaylist = (Playlist)pl.Clone();
            exportPlaylist.Playitems.Clear();

            foreach (VideoClip item in items)
            {
                VideoClip newclip = (VideoClip)item.Clone();
                // The name is computed from the original clip, which has the same values as its
                // clone.
                newclip.ClipName = GetClipName(item);
                exportPlaylist.Playitems.Add(newclip);
            }
            ucPlayer.LoadCutlistForPlaylist(exportPlaylist, ParentForm);
            ExportTasksManager.AddExportTask(exportPlaylist,false);
        }

        /// <summary>
        /// Cleared first so repeated openings of the submenu do not duplicate names; names follow
        /// the manager's order.
        /// </summary>
        private void FillPlaylists(BarListItem ListItem)
        {
            ListItem.Strings.Clear();

            ListItem.Strings.AddRange(_currentPlaylists.Playlists.ConvertAll<string>(delegate(Playlist pl) { return pl.PlaylistName; }).ToArray());
        }

        private void chkForExport_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Set while playlist_SelectedIndexChanged shows the selection's state in the check box, so
        /// that programmatic change is not written back onto the clips.
        /// </summary>
        bool IsInsideChange = false;
        /// <summary>
        /// Applies the user's click to every selected clip's ForExport flag. Because grayed states
        /// are allowed, a click can land on Indeterminate, which is turned into the opposite of the
        /// current Checked value; that assignment re-enters this handler with a concrete state.
        /// Refresh redraws the export icons.
        /// </summary>
        private void chkForExport_CheckStateChanged(object sender, EventArgs e)
        {
            if (IsInsideChange)
            { return; }

            if (playlist.SelectedItems != null && playlist.SelectedItems.Count > 0)
            {
                if (chkForExport.CheckState == CheckState.Indeterminate)
                {
                    if (chkForExport.Checked)
                    {
                        chkForExport.CheckState = CheckState.Unchecked;
                    }
                    else
                    {
                        chkForExport.CheckState = CheckState.Checked;
                    }
                }
                for (int i = 0; i < playlist.SelectedItems.Count; i++)
                {
                    VideoClip clip = (VideoClip)playlist.SelectedItems[i];
                    clip.ForExport = chkForExport.Checked;
                }
                playlist.Refresh();
            }
        }

        /// <summary>
        /// Keeps the check box in step with the selection: enabled only with at least one clip
        /// selected, and showing whether all, none or some of them are marked for export.
        /// </summary>
        private void playlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (playlist.SelectedItems != null && playlist.SelectedItems.Count > 0)
            {
                chkForExport.Enabled = true;
                List<VideoClip> SelectedClips = new List<VideoClip>();
                for (int i = 0; i < playlist.SelectedItems.Count; i++)
                {
                    SelectedClips.Add((VideoClip)playlist.SelectedItems[i]);
                }
                IsInsideChange = true;
                chkForExport.CheckState = GetCheckState(SelectedClips);
                IsInsideChange = false;
            }
            else
            {
                chkForExport.Enabled = false;
            }
        }
        /// <summary>
        /// All marked gives Checked, none marked gives Unchecked, a mix gives Indeterminate. An
        /// empty list also gives Indeterminate, though the only caller passes at least one clip.
        /// </summary>
        private CheckState GetCheckState(List<VideoClip> SelectedClips)
        {
            bool HasTrue = false;
            bool HasFalse = false;
            foreach (VideoClip item in SelectedClips)
            {
                if (item.ForExport)
                {
                    HasTrue = true;
                }
                else
                {
                    HasFalse = true;
                }
            }
            if (HasTrue && !HasFalse)
            {
                return CheckState.Checked;
            }
            else
            {
                if (!HasTrue && HasFalse)
                {
                    return CheckState.Unchecked;
                }
                else
                {
                    return CheckState.Indeterminate;
                }
            }
        }

        /// <summary>
        /// Last click position in the list box's own coordinates, the same space as
        /// GetItemRectangle; read by the hit-test pass of DrawSegmentsControlOrHitTest.
        /// </summary>
        private Point _hitTest = new Point();
        /// <summary>
        /// Runs the segment layout in hit-test mode for the row at SelectedIndex; the Graphics is
        /// only needed to satisfy the shared method's signature and is disposed at once.
        /// </summary>
        private void playlist_MouseClick(object sender, MouseEventArgs e)
        {
            if (playlist.SelectedIndex >= 0)
            {
                _hitTest = e.Location;
                Rectangle itemBounds = playlist.GetItemRectangle(playlist.SelectedIndex);
                using (Graphics g = this.CreateGraphics())
                {
                    DrawSegmentsControlOrHitTest(itemBounds, true, g, playlist.SelectedIndex, false);
                }
            }
        }

        /// <summary>
        /// Repaints the owner-drawn list whenever the control itself paints, so the rows are
        /// redrawn along with it.
        /// </summary>
        private void ClipListControl_Paint(object sender, PaintEventArgs e)
        {
            playlist.Refresh();
        }
    }
}
