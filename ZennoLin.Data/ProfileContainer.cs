/*
 * Keeps in-memory lists of playlists and video export profiles in step with files under a
 * "ZennoLin Player" folder in the user's application-data directory. Each playlist is a file named
 * after its PlaylistName in the Playlists folder, and each profile is a file named after its
 * ProfileName inside a Profiles subfolder named for its compression type. The constructor creates
 * the folders, then fills both lists from disk. After that, the save, delete and rename methods
 * change a file and the matching list together, and the name generators pick the first free
 * numbered name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZennoLin.Data
{
    [XmlInclude(typeof(Playlist))]
    [XmlInclude(typeof(VideoExportProfile))]
    public class ProfileContainer
    {
        /// <summary>
        /// Filled from disk by LoadPlaylists and added to by SavePlaylist; the public setter
        /// replaces the list without touching any file.
        /// </summary>
        List<Playlist> m_Playlists = new List<Playlist>();
        List<VideoExportProfile> m_Profiles = new List<VideoExportProfile>();

        /// <summary>
        /// Both directory paths end with a backslash and are set once in the constructor.
        /// </summary>
        string m_PlayListDir = String.Empty;
        string m_ProfileDir = String.Empty;

        /// <summary>
        /// LoadLastUsedPlaylist reads this path; it starts empty.
        /// </summary>
        string m_LastUsedPlaylistFile = String.Empty;
        string m_LastUsedPlaylist = String.Empty;

        public ProfileContainer()
        {
            // Paths are joined with backslashes, Windows style, rather than with Path.Combine.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ZennoLin Player";
            m_ProfileDir = dir + "\\Profiles\\";
            m_PlayListDir = dir + "\\Playlists\\";

            if (!Directory.Exists(m_ProfileDir))
            {
                Directory.CreateDirectory(m_ProfileDir);
            }

            // Makes one subfolder per CompressionTypes member name. LoadProfiles calls
            // Directory.GetFiles on each of them, which throws if a subfolder is missing, so this
            // must run before LoadProfiles.
            string[] CTs = Enum.GetNames(typeof(CompressionTypes));
            foreach (string CT in CTs)
            {
                string CTPath = m_ProfileDir + CT;
                if (!Directory.Exists(CTPath))
                {
                    Directory.CreateDirectory(CTPath);
                }
            }

            // Both loaders append to the lists, so they are meant to run once, here.
            LoadProfiles();
            LoadPlaylists();
        }

        ~ProfileContainer()
        {
        }

        public List<Playlist> Playlists
        {
            get { return m_Playlists; }
            set { m_Playlists = value; }
        }

        public List<VideoExportProfile> Profiles
        {
            get { return m_Profiles; }
            set { m_Profiles = value; }
        }

        public string PlaylistsDirectory
        {
            get { return m_PlayListDir; }
        }

        public string ProfilesDirectory
        {
            get { return m_ProfileDir; }
        }

        public string LastUsedPlaylist
        {
            get { return m_LastUsedPlaylist; }
            set { m_LastUsedPlaylist = value; }
        }

        /// <summary>
        /// Compares with string ==, so the match is exact and case-sensitive.
        /// </summary>
        public bool CheckIfPlaylistNameExists(string Name)
        {
            foreach (Playlist playlist in Playlists)
            {
                if (playlist.PlaylistName == Name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries "Playlist 1", "Playlist 2" and so on, and returns the first name not in use. For
        /// example, if "Playlist 1" and "Playlist 2" exist, the loop runs three times and returns
        /// "Playlist 3".
        /// </summary>
        public string GetPlaylistNewName()
        {
            string title = "Playlist";
            int count = 1;

            do
            {
                title = "Playlist " + count.ToString();
                count++;
            } while (CheckIfPlaylistNameExists(title));

            return title;
        }

        /// <summary>
        /// A name only has to be unique within one compression type. The same name under a
        /// different type does not count as a clash.
        /// </summary>
        public bool CheckIfProfileNameExists(string Name, CompressionTypes CT)
        {
            foreach (VideoExportProfile profile in Profiles)
            {
                if (profile.CompressionType == CT)
                {
                    if (profile.ProfileName == Name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Works like GetPlaylistNewName, but it only checks profiles of the given type, so each
        /// type can have its own "Profile 1".
        /// </summary>
        public string GetProfileNewName(CompressionTypes CT)
        {
            string title = "Profile";
            int count = 1;

            do
            {
                title = "Profile " + count.ToString();
                count++;
            } while (CheckIfProfileNameExists(title, CT));

            return title;
        }

        /// <summary>
        /// The new playlist is not added to Playlists. It joins the list only when SavePlaylist is
        /// called.
        /// </summary>
        public Playlist NewPlaylist()
        {
            Playlist playlist = new Playlist();
            playlist.PlaylistName = GetPlaylistNewName();
            return playlist;
        }

        /// <summary>
        /// The file path comes from the current PlaylistName. Nothing happens unless List.Contains
        /// finds the playlist in Playlists.
        /// </summary>
        public void DeletePlaylist(Playlist playlist)
        {
            if (Playlists.Contains(playlist))
            {
                string file = PlaylistsDirectory + "\\" + playlist.PlaylistName;
                if (File.Exists(file))
                {
                    File.Delete(file);
                }

                Playlists.Remove(playlist);
            }
        }

        /// <summary>
        /// Save writes to a path built from the name, so saving again overwrites the same file. The
        /// Contains check keeps the object from being listed twice.
        /// </summary>
        public void SavePlaylist(Playlist playlist)
        {
            string file = PlaylistsDirectory + "\\" + playlist.PlaylistName;
            playlist.Save(file);

            if (!Playlists.Contains(playlist))
            {
                Playlists.Add(playlist);
            }
        }

        /// <summary>
        /// The name is set before Save so that the file written under newFile holds the new name.
        /// The old file is deleted only after Save succeeds, so if Save throws or returns false,
        /// the old file stays in place; it is not deleted either when it is the file just written.
        /// </summary>
        public void RenamePlaylist(Playlist playlist, string newName)
        {
            string oldFile = PlaylistsDirectory + "\\" + playlist.PlaylistName;
            string newFile = PlaylistsDirectory + "\\" + newName;

            playlist.PlaylistName = newName;
            bool saved = playlist.Save(newFile);

            if (saved && !PlaylistManager.IsSameFile(oldFile, newFile) && File.Exists(oldFile))
            {
                File.Delete(oldFile);
            }
        }

        /// <summary>
        /// Like NewPlaylist, the result stays out of Profiles until SaveProfile is called.
        /// </summary>
        public VideoExportProfile NewProfile(CompressionTypes CT)
        {
            VideoExportProfile vep = new VideoExportProfile();
            vep.ProfileName = GetProfileNewName(CT);
            return vep;
        }

        /// <summary>
        /// The path is built from the profile's current compression type and name, the same way
        /// SaveProfile builds it.
        /// </summary>
        public void DeleteProfile(VideoExportProfile profile)
        {
            if (Profiles.Contains(profile))
            {
                string CT = Enum.GetName(typeof(CompressionTypes), profile.CompressionType);
                string file = ProfilesDirectory + "\\" + CT + "\\" + profile.ProfileName;
                if (File.Exists(file))
                {
                    File.Delete(file);
                }

                Profiles.Remove(profile);
            }
        }

        public void SaveProfile(VideoExportProfile profile)
        {
            string CT = Enum.GetName(typeof(CompressionTypes), profile.CompressionType);
            string file = ProfilesDirectory + "\\" + CT + "\\" + profile.ProfileName;
            profile.Save(file);

            if (!Profiles.Contains(profile))
            {
                Profiles.Add(profile);
            }
        }

        /// <summary>
        /// Uses the same order as RenamePlaylist, but inside the profile's compression-type
        /// subfolder. The new name is not checked for clashes, so an existing file with that name
        /// is overwritten by Save.
        /// </summary>
        public void RenameProfile(VideoExportProfile profile, string NewName)
        {
            string CT = Enum.GetName(typeof(CompressionTypes), profile.CompressionType);
            string oldFile = ProfilesDirectory + "\\" + CT + "\\" + profile.ProfileName;
            string newFile = ProfilesDirectory + "\\" + CT + "\\" + NewName;

            profile.ProfileName = NewName;
            bool saved = profile.Save(newFile);

            if (saved && !PlaylistManager.IsSameFile(oldFile, newFile) && File.Exists(oldFile))
            {
                File.Delete(oldFile);
            }
        }

        /// <summary>
        /// Every file in the folder is tried, whatever its extension. Files for which Playlist.Load
        /// returns null are skipped, not reported.
        /// </summary>
        private void LoadPlaylists()
        {
            if (!Directory.Exists(PlaylistsDirectory))
            {
                Directory.CreateDirectory(PlaylistsDirectory);
            }

            string[] files = Directory.GetFiles(PlaylistsDirectory);
            foreach (string file in files)
            {
                Playlist playlist = Playlist.Load(file);
                if (playlist != null)
                {
                    Playlists.Add(playlist);
                }
            }
        }

        /// <summary>
        /// The subfolders read here are the ones the constructor created from the same enum names.
        /// </summary>
        private void LoadProfiles()
        {
            if (!Directory.Exists(ProfilesDirectory))
            {
                Directory.CreateDirectory(ProfilesDirectory);
            }

            string[] CTs = Enum.GetNames(typeof(CompressionTypes));
            foreach (string CT in CTs)
            {
                string CTPath = ProfilesDirectory + "\\" + CT + "\\";
                string[] files = Directory.GetFiles(CTPath);
                foreach (string file in files)
                {
                    VideoExportProfile profile = VideoExportProfile.Load(file);
                    if (profile != null)
                    {
                        Profiles.Add(profile);
                    }
                }
            }
        }

        /// <summary>
        /// A missing file gives an empty string. On an existing but empty file, ReadLine returns
        /// null, so LastUsedPlaylist can end up null.
        /// </summary>
        private void LoadLastUsedPlaylist()
        {
            if (!File.Exists(m_LastUsedPlaylistFile))
            {
                LastUsedPlaylist = String.Empty;
                return;
            }

            TextReader tr = new StreamReader(m_LastUsedPlaylistFile);
            LastUsedPlaylist = tr.ReadLine();
            tr.Close();
            tr = null;
        }

        private void SaveLastUsedPlaylist()
        {
        }
    }
}
