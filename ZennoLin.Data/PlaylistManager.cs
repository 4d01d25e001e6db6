using System;
using System.Collections.Generic;
using System.IO;

namespace ZennoLin.Data
{
    /// <summary>
    /// Manages playlists
    /// </summary>
    [Serializable]
    public class PlaylistManager
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private PlayerState _parent;

        /// <summary>
        /// Directory holding the playlist files.
        /// </summary>
        private string m_PlayListDir = string.Empty;

        /// <summary>
        /// Playlists loaded from the directory.
        /// </summary>
        private List<Playlist> m_Playlists = new List<Playlist>();

        /// <summary>
        /// Creates a manager for the given state.
        /// </summary>
        public PlaylistManager(PlayerState Parent)
        {
            _parent = Parent;
        }

        /// <summary>
        /// Gets and sests the playlists
        /// </summary>
        public List<Playlist> Playlists
        {
            get
            {
                return m_Playlists;
            }
            set
            {
                m_Playlists = value;
            }
        }

        private string m_LastUsedPlaylist;
        /// <summary>
        /// Gets or sets the last used playlist name.
        /// </summary>
        public string LastUsedPlaylist
        {
            get
            {
                return m_LastUsedPlaylist;
            }
            set
            {
                m_LastUsedPlaylist = value;
            }
        }

        /// <summary>
        /// Setting this also creates the directory if needed and reloads all playlists, dropping
        /// any unsaved in-memory ones.
        /// </summary>
        public string PlaylistsDirectory
        {
            get
            {
                return m_PlayListDir;
            }
            set
            {
                m_PlayListDir = value;
                LoadPlaylists();
            }
        }

        /// <summary>
        /// Contains the location and name of the last used playlist.
        /// </summary>
        public string LastUsedPlaylistFile
        {
            get
            {
                return string.Format(@"{0}\last_playlist_used.dat", PlaylistsDirectory);
            }
        }


        /// <summary>
        /// Removes the specified playlist from the list.
        /// </summary>
        /// <param name="playlist"></param>
        public void DeletePlaylist(Playlist playlist)
        {
            // Only a playlist in the list is touched; its file name comes from the current
            // PlaylistName.
            if (Playlists.Contains(playlist))
            {
                string fileName = string.Format(@"{0}\{1}.vpl", PlaylistsDirectory, playlist.PlaylistName);
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }

                Playlists.Remove(playlist);
            }
        }
        /// <summary>
        /// Returns the first available playlist name. The name constructs like "Playlist'" + 'Counter'
        /// </summary>
        /// <returns></returns>
        public string GetPlaylistNewName()
        {
            // Tries "Playlist 1", "Playlist 2" and so on, returning the first name no loaded
            // playlist uses; the starting value is always overwritten.
            string name = "Playlist";
            int counter = 1;

            do
            {
                name = "Playlist " + counter.ToString();
                counter++;
            } while (CheckIfPlaylistNameExists(name));

            return name;
        }

        private void LoadPlaylists()
        {
            Playlist p;

            // An empty or null directory makes the create call throw.
            if (!Directory.Exists(PlaylistsDirectory))
            {
                Directory.CreateDirectory(PlaylistsDirectory);
            }

            Playlists.Clear();
            string[] playListFiles = Directory.GetFiles(PlaylistsDirectory, "*.vpl", SearchOption.TopDirectoryOnly);
            foreach (string file in playListFiles)
            {
                // Files Playlist.Load returns null for are skipped.
                p = Playlist.Load(file);
                if (p != null)
                {
                    Playlists.Add(p);
                }
            }
        }

        /// <summary>
        /// The new playlist is neither saved nor added to the list until SavePlaylist is called.
        /// </summary>
        public Playlist NewPlaylist()
        {
            Playlist p = new Playlist();
            p.PlaylistName = GetPlaylistNewName();
            return p;
        }
        /// <summary>
        /// Renames the specified playlist
        /// </summary>
        /// <param name="playlist"></param>
        public void RenamePlaylist(Playlist playlist, string newName)
        {
            // No check that newName is free; an existing file with that name is overwritten by the
            // save.
            string OldFile = string.Format(@"{0}\{1}.vpl", PlaylistsDirectory, playlist.PlaylistName);
            string NewFile = string.Format(@"{0}\{1}.vpl", PlaylistsDirectory, newName);

            playlist.PlaylistName = newName;
            bool saved = playlist.Save(NewFile);

            // The equal-name check stops a rename to the same name from deleting the file just
            // written; on Windows names that differ only in letter case are the same file. A failed
            // save keeps the old file.
            if (saved && !IsSameFile(OldFile, NewFile) && System.IO.File.Exists(OldFile))
            {
                System.IO.File.Delete(OldFile);
            }
        }

        /// <summary>
        /// Paths name the same file when equal, ignoring letter case on Windows.
        /// </summary>
        internal static bool IsSameFile(string First, string Second)
        {
            return string.Equals(First, Second, Environment.OSVersion.Platform == PlatformID.Win32NT
                ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>
        /// Saves the specified playlist to disk.
        /// </summary>
        /// <param name="playlist"></param>
        public void SavePlaylist(Playlist playlist)
        {
            // The file name comes from PlaylistName, so two playlists with the same name share one
            // file.
            string fileName = string.Format(@"{0}\{1}.vpl", PlaylistsDirectory, playlist.PlaylistName);
            playlist.Save(fileName);

            // Compared by reference, so a saved playlist is added only once.
            if (!Playlists.Contains(playlist))
            {
                Playlists.Add(playlist);
            }

        }

        /// <summary>
        /// Checks if a playlist with the specified name exists. Returns true when the playlist exists.
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public bool CheckIfPlaylistNameExists(string Name)
        {
            // Exact, case-sensitive comparison over the loaded playlists only, not the files on
            // disk.
            foreach (Playlist p in Playlists)
            {
                if (p.PlaylistName == Name)
                {
                    return true;
                }
            }

            return false;
        }

    }
}
