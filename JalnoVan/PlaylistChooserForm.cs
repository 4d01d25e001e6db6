using DevExpress.XtraEditors;
using ZennoLin.Data;

namespace JalnoVan
{
    /// <summary>
    /// Picks the target playlist for "move to" and "copy to"; SelectedPlaylist is null when none is chosen.
    /// </summary>
    public partial class PlaylistChooserForm : XtraForm
    {
        public PlaylistChooserForm(PlaylistManager Playlists)
        {
            InitializeComponent();
            foreach (Playlist pl in Playlists.Playlists)
            {
                lstPlaylists.Items.Add(pl);
            }
        }

        public Playlist SelectedPlaylist
        {
            get { return lstPlaylists.SelectedItem as Playlist; }
        }
    }
}
