namespace JalnoVan
{
    partial class ClipListControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbPlaylists = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.playlist = new DoubleBufferedListBox();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.cmdNewPlaylist = new DevExpress.XtraBars.BarButtonItem();
            this.cmdDeletePlaylist = new DevExpress.XtraBars.BarButtonItem();
            this.cmdRenamePlaylist = new DevExpress.XtraBars.BarButtonItem();
            this.cmdErasePlaylist = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExportPlaylist = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExportSegments = new DevExpress.XtraBars.BarButtonItem();
            this.cmdSavePlaylist = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.cmdFetchFromPlayer = new DevExpress.XtraBars.BarButtonItem();
            this.cmdUpdateFromPlayer = new DevExpress.XtraBars.BarButtonItem();
            this.cmdLoadIntoPlayer = new DevExpress.XtraBars.BarButtonItem();
            this.cmdRename = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.cmdMoveToPlaylist = new DevExpress.XtraBars.BarListItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.cmdCopyToPlaylist = new DevExpress.XtraBars.BarListItem();
            this.cmdMoveToPlaylistDialog = new DevExpress.XtraBars.BarButtonItem();
            this.cmdCopyToPlaylistDialog = new DevExpress.XtraBars.BarButtonItem();
            this.cmdDelete = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExportSelectedClips = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExportSelectedSegments = new DevExpress.XtraBars.BarButtonItem();
            this.cmdMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.cmdMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem5 = new DevExpress.XtraBars.BarSubItem();
            this.barSelectForJoin = new DevExpress.XtraBars.BarButtonItem();
            this.barSelectforSplit = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.chkForExport = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForExport.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbPlaylists
            // 
            this.cmbPlaylists.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPlaylists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlaylists.FormattingEnabled = true;
            this.cmbPlaylists.Location = new System.Drawing.Point(3, 43);
            this.cmbPlaylists.Name = "cmbPlaylists";
            this.cmbPlaylists.Size = new System.Drawing.Size(256, 21);
            this.cmbPlaylists.TabIndex = 5;
            this.cmbPlaylists.SelectedIndexChanged += new System.EventHandler(this.cmbPlaylists_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Playlist:";
            // 
            // playlist
            // 
            this.playlist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.playlist.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.playlist.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.playlist.FormattingEnabled = true;
            this.playlist.IntegralHeight = false;
            this.playlist.Location = new System.Drawing.Point(3, 70);
            this.playlist.Name = "playlist";
            this.playlist.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.playlist.Size = new System.Drawing.Size(256, 316);
            this.playlist.TabIndex = 18;
            this.playlist.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.playlist_MouseDoubleClick);
            this.playlist.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.playlist_DrawItem);
            this.playlist.MouseClick += new System.Windows.Forms.MouseEventHandler(this.playlist_MouseClick);
            this.playlist.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.playlist_MeasureItem);
            this.playlist.SelectedIndexChanged += new System.EventHandler(this.playlist_SelectedIndexChanged);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItem1,
            this.cmdNewPlaylist,
            this.cmdDeletePlaylist,
            this.cmdRenamePlaylist,
            this.cmdErasePlaylist,
            this.barSubItem2,
            this.cmdExportPlaylist,
            this.cmdMoveUp,
            this.cmdMoveDown,
            this.cmdLoadIntoPlayer,
            this.cmdDelete,
            this.cmdFetchFromPlayer,
            this.cmdUpdateFromPlayer,
            this.cmdRename,
            this.cmdSavePlaylist,
            this.barSubItem3,
            this.barSubItem4,
            this.cmdMoveToPlaylist,
            this.cmdCopyToPlaylist,
            this.cmdMoveToPlaylistDialog,
            this.cmdCopyToPlaylistDialog,
            this.barCheckItem1,
            this.barSubItem5,
            this.barSelectForJoin,
            this.barSelectforSplit,
            this.cmdExportSelectedSegments,
            this.cmdExportSelectedClips,
            this.cmdExportSegments});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 37;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1});
            // 
            // bar2
            // 
            this.bar2.BarItemHorzIndent = 3;
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdMoveDown)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.Text = "Main menu";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Playlist operation";
            this.barSubItem1.Id = 1;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdNewPlaylist),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDeletePlaylist),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdRenamePlaylist),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdErasePlaylist),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExportPlaylist, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExportSegments),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSavePlaylist)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // cmdNewPlaylist
            // 
            this.cmdNewPlaylist.Caption = "New...";
            this.cmdNewPlaylist.Id = 2;
            this.cmdNewPlaylist.Name = "cmdNewPlaylist";
            this.cmdNewPlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdNewPlaylist_ItemClick);
            // 
            // cmdDeletePlaylist
            // 
            this.cmdDeletePlaylist.Caption = "Delete";
            this.cmdDeletePlaylist.Id = 3;
            this.cmdDeletePlaylist.Name = "cmdDeletePlaylist";
            this.cmdDeletePlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdDeletePlaylist_ItemClick);
            // 
            // cmdRenamePlaylist
            // 
            this.cmdRenamePlaylist.Caption = "Rename...";
            this.cmdRenamePlaylist.Id = 4;
            this.cmdRenamePlaylist.Name = "cmdRenamePlaylist";
            this.cmdRenamePlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdRenamePlaylist_ItemClick);
            // 
            // cmdErasePlaylist
            // 
            this.cmdErasePlaylist.Caption = "Erase";
            this.cmdErasePlaylist.Id = 5;
            this.cmdErasePlaylist.Name = "cmdErasePlaylist";
            this.cmdErasePlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdErasePlaylist_ItemClick);
            // 
            // cmdExportPlaylist
            // 
            this.cmdExportPlaylist.Caption = "Export files...";
            this.cmdExportPlaylist.Id = 9;
            this.cmdExportPlaylist.Name = "cmdExportPlaylist";
            this.cmdExportPlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExportPlaylist_ItemClick);
            // 
            // cmdExportSegments
            // 
            this.cmdExportSegments.Caption = "Export segments...";
            this.cmdExportSegments.Id = 36;
            this.cmdExportSegments.Name = "cmdExportSegments";
            this.cmdExportSegments.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExportSegments_ItemClick);
            // 
            // cmdSavePlaylist
            // 
            this.cmdSavePlaylist.Caption = "Save";
            this.cmdSavePlaylist.Id = 17;
            this.cmdSavePlaylist.Name = "cmdSavePlaylist";
            this.cmdSavePlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdSavePlaylist_ItemClick);
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Clip";
            this.barSubItem2.Id = 7;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdFetchFromPlayer),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdUpdateFromPlayer),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdLoadIntoPlayer),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdRename, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExportSelectedClips, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExportSelectedSegments)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // cmdFetchFromPlayer
            // 
            this.cmdFetchFromPlayer.Caption = "Fetch from player";
            this.cmdFetchFromPlayer.Id = 14;
            this.cmdFetchFromPlayer.Name = "cmdFetchFromPlayer";
            this.cmdFetchFromPlayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdFetchFromPlayer_ItemClick);
            // 
            // cmdUpdateFromPlayer
            // 
            this.cmdUpdateFromPlayer.Caption = "Update from player";
            this.cmdUpdateFromPlayer.Id = 15;
            this.cmdUpdateFromPlayer.Name = "cmdUpdateFromPlayer";
            this.cmdUpdateFromPlayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdUpdateFromPlayer_ItemClick);
            // 
            // cmdLoadIntoPlayer
            // 
            this.cmdLoadIntoPlayer.Caption = "Load into player";
            this.cmdLoadIntoPlayer.Id = 12;
            this.cmdLoadIntoPlayer.Name = "cmdLoadIntoPlayer";
            this.cmdLoadIntoPlayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdLoadIntoPlayer_ItemClick);
            // 
            // cmdRename
            // 
            this.cmdRename.Caption = "Rename ...";
            this.cmdRename.Id = 16;
            this.cmdRename.Name = "cmdRename";
            this.cmdRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdRename_ItemClick);
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "Move to playlist";
            this.barSubItem3.Id = 19;
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdMoveToPlaylist),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdMoveToPlaylistDialog, true)});
            this.barSubItem3.Name = "barSubItem3";
            // 
            // cmdMoveToPlaylist
            // 
            this.cmdMoveToPlaylist.Caption = "Playlists";
            this.cmdMoveToPlaylist.Id = 21;
            this.cmdMoveToPlaylist.Name = "cmdMoveToPlaylist";
            this.cmdMoveToPlaylist.GetItemData += new System.EventHandler(this.cmdMoveToPlaylist_GetItemData);
            this.cmdMoveToPlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdMoveToPlaylist_ItemClick);
            // 
            // cmdMoveToPlaylistDialog
            // 
            this.cmdMoveToPlaylistDialog.Caption = "Choose playlist ...";
            this.cmdMoveToPlaylistDialog.Id = 37;
            this.cmdMoveToPlaylistDialog.Name = "cmdMoveToPlaylistDialog";
            this.cmdMoveToPlaylistDialog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdMoveToPlaylistDialog_ItemClick);
            // 
            // barSubItem4
            // 
            this.barSubItem4.Caption = "Copy to playlist";
            this.barSubItem4.Id = 20;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdCopyToPlaylist),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdCopyToPlaylistDialog, true)});
            this.barSubItem4.Name = "barSubItem4";
            // 
            // cmdCopyToPlaylist
            // 
            this.cmdCopyToPlaylist.Caption = "Playlists";
            this.cmdCopyToPlaylist.Id = 22;
            this.cmdCopyToPlaylist.Name = "cmdCopyToPlaylist";
            this.cmdCopyToPlaylist.GetItemData += new System.EventHandler(this.cmdCopyToPlaylist_GetItemData);
            this.cmdCopyToPlaylist.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdCopyToPlaylist_ItemClick);
            // 
            // cmdCopyToPlaylistDialog
            // 
            this.cmdCopyToPlaylistDialog.Caption = "Choose playlist ...";
            this.cmdCopyToPlaylistDialog.Id = 38;
            this.cmdCopyToPlaylistDialog.Name = "cmdCopyToPlaylistDialog";
            this.cmdCopyToPlaylistDialog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdCopyToPlaylistDialog_ItemClick);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Caption = "Delete";
            this.cmdDelete.Id = 13;
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdDelete_ItemClick);
            // 
            // cmdExportSelectedClips
            // 
            this.cmdExportSelectedClips.Caption = "Export selected clips...";
            this.cmdExportSelectedClips.Id = 32;
            this.cmdExportSelectedClips.Name = "cmdExportSelectedClips";
            this.cmdExportSelectedClips.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExportSelectedClips_ItemClick);
            // 
            // cmdExportSelectedSegments
            // 
            this.cmdExportSelectedSegments.Caption = "Export selected segments...";
            this.cmdExportSelectedSegments.Id = 31;
            this.cmdExportSelectedSegments.Name = "cmdExportSelectedSegments";
            this.cmdExportSelectedSegments.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExportSelectedSegments_ItemClick);
            // 
            // cmdMoveUp
            // 
            this.cmdMoveUp.Caption = "Move up";
            this.cmdMoveUp.Id = 10;
            this.cmdMoveUp.Name = "cmdMoveUp";
            this.cmdMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdMoveUp_ItemClick);
            // 
            // cmdMoveDown
            // 
            this.cmdMoveDown.Caption = "Move down";
            this.cmdMoveDown.Id = 11;
            this.cmdMoveDown.Name = "cmdMoveDown";
            this.cmdMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdMoveDown_ItemClick);
            // 
            // barSubItem5
            // 
            this.barSubItem5.Caption = "Edit";
            this.barSubItem5.Id = 26;
            this.barSubItem5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSelectForJoin),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSelectforSplit)});
            this.barSubItem5.Name = "barSubItem5";
            // 
            // barSelectForJoin
            // 
            this.barSelectForJoin.Caption = "Select for join";
            this.barSelectForJoin.Id = 29;
            this.barSelectForJoin.Name = "barSelectForJoin";
            this.barSelectForJoin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSelectForJoin_ItemClick);
            // 
            // barSelectforSplit
            // 
            this.barSelectforSplit.Caption = "Select for split";
            this.barSelectforSplit.Id = 30;
            this.barSelectforSplit.Name = "barSelectforSplit";
            this.barSelectforSplit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSelectforSplit_ItemClick);
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Id = 23;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // chkForExport
            // 
            this.chkForExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkForExport.EditValue = null;
            this.chkForExport.Enabled = false;
            this.chkForExport.Location = new System.Drawing.Point(3, 392);
            this.chkForExport.Name = "chkForExport";
            this.chkForExport.Properties.AllowGrayed = true;
            this.chkForExport.Properties.Caption = "For export";
            this.chkForExport.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            this.chkForExport.Size = new System.Drawing.Size(75, 19);
            this.chkForExport.TabIndex = 19;
            this.chkForExport.CheckedChanged += new System.EventHandler(this.chkForExport_CheckedChanged);
            this.chkForExport.CheckStateChanged += new System.EventHandler(this.chkForExport_CheckStateChanged);
            // 
            // ClipListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkForExport);
            this.Controls.Add(this.playlist);
            this.Controls.Add(this.cmbPlaylists);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ClipListControl";
            this.Size = new System.Drawing.Size(262, 410);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ClipListControl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForExport.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbPlaylists;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private DoubleBufferedListBox playlist;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem cmdNewPlaylist;
        private DevExpress.XtraBars.BarButtonItem cmdDeletePlaylist;
        private DevExpress.XtraBars.BarButtonItem cmdRenamePlaylist;
        private DevExpress.XtraBars.BarButtonItem cmdErasePlaylist;
        private DevExpress.XtraBars.BarButtonItem cmdExportPlaylist;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem cmdFetchFromPlayer;
        private DevExpress.XtraBars.BarButtonItem cmdUpdateFromPlayer;
        private DevExpress.XtraBars.BarButtonItem cmdLoadIntoPlayer;
        private DevExpress.XtraBars.BarButtonItem cmdRename;
        private DevExpress.XtraBars.BarButtonItem cmdDelete;
        private DevExpress.XtraBars.BarButtonItem cmdMoveUp;
        private DevExpress.XtraBars.BarButtonItem cmdMoveDown;
        private DevExpress.XtraBars.BarButtonItem cmdSavePlaylist;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarListItem cmdMoveToPlaylist;
        private DevExpress.XtraBars.BarListItem cmdCopyToPlaylist;
        private DevExpress.XtraBars.BarButtonItem cmdMoveToPlaylistDialog;
        private DevExpress.XtraBars.BarButtonItem cmdCopyToPlaylistDialog;
        private DevExpress.XtraEditors.CheckEdit chkForExport;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem5;
        private DevExpress.XtraBars.BarButtonItem barSelectForJoin;
        private DevExpress.XtraBars.BarButtonItem barSelectforSplit;
        private DevExpress.XtraBars.BarButtonItem cmdExportSegments;
        private DevExpress.XtraBars.BarButtonItem cmdExportSelectedClips;
        private DevExpress.XtraBars.BarButtonItem cmdExportSelectedSegments;
    }
}
