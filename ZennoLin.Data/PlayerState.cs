/*
 * Holds the player's settings, mainly a list of named channels each with a directory and last used
 * playlist, as one shared instance stored by the binary formatter in the user's application-data
 * folder. State loads it on first use, falling back to a default when the file is missing or
 * unreadable, and attaches a new PlaylistManager, which is not serialized. SetChannelByName copies
 * one channel's values into the state and its playlist manager, which reloads playlists from that
 * directory, then raises a static event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace ZennoLin.Data
{
    /// <summary>
    /// Filter for which video's are shown.
    /// </summary>
    [Serializable]
    public class PlayerState
    {
        /// <summary>
        /// CloneChannels copies these three values into new objects, so a value added here is not
        /// cloned unless it is added there too.
        /// </summary>
        [Serializable]
        public class ChannelInfo
        {
            public ChannelInfo(string ChannelName, string Directory, string LastUsedPlaylist)
            {
                _channelName = ChannelName;
                _directory = Directory;
                _lastUsedPlaylist = LastUsedPlaylist;
            }

            private string _channelName;
            public string ChannelName
            {
                get { return _channelName; }
                set { _channelName = value; }
            }
            private string _directory;
            public string Directory
            {
                get { return _directory; }
                set { _directory = value; }
            }
            private string _lastUsedPlaylist;
            public string LastUsedPlaylist
            {
                get { return _lastUsedPlaylist; }
                set { _lastUsedPlaylist = value; }
            }
        }

        /// <summary>
        /// Only lets the state's own types be read back from disk.
        /// </summary>
        private sealed class StateBinder : SerializationBinder
        {
            /// <summary>
            /// Type.GetType with false returns null for a name it cannot resolve, and null matches
            /// none of the four allowed types, so both unknown and other types end in a
            /// SerializationException, which ReadStateFromDisk catches and turns into a default
            /// state.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == typeof(PlayerState) || type == typeof(ChannelInfo) || type == typeof(ChannelInfo[]) || type == typeof(List<ChannelInfo>))
                {
                    return type;
                }
                throw new SerializationException(string.Format("Type '{0}' is not allowed in the state file", typeName));
            }
        }

        /// <summary>
        /// Singleton for the class.
        /// </summary>
        private static PlayerState _state;
        /// <summary>
        /// Returns the current state.
        /// 
        /// Reads the state from disk if one doesn't exists in memory.
        /// </summary>
        public static PlayerState State
        {
            get
            {
                // Loaded once; later calls return the same object, so changes made through it are
                // seen everywhere until WriteState stores them.
                if (_state == null)
                {
                    _state = ReadState();
                }
                return _state;
            }
        }

        /// <summary>
        /// Used only for new states: deserialization does not run this constructor, which is why
        /// ReadState builds the playlist manager itself.
        /// </summary>
        public PlayerState()
        {
            Channels = new List<ChannelInfo>();
            _playlistManager = new PlaylistManager(this);
        }
        private string _videoDirectory;
        public string VideoDirectory
        {
            get
            {
                return _videoDirectory;
            }
            set
            {
                _videoDirectory = value;
            }
        }

        private DateTime _startDateTime;
        public DateTime StartDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                _startDateTime = value;
            }
        }
        private DateTime _endDateTime;
        public DateTime EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                _endDateTime = value;
            }
        }

        private string _channelName;
        public string ChannelName
        {
            get
            {
                return _channelName;
            }
            set
            {
                _channelName = value;
            }
        }

        public void WriteState()
        {
            BinaryFormatter Serializer = new BinaryFormatter();
            FileInfo fInfo = new FileInfo(DataFileName);
            if (!Directory.Exists(fInfo.DirectoryName))
            {
                Directory.CreateDirectory(fInfo.DirectoryName);
            }

            // File.Create replaces any existing file, and an error while serializing reaches the
            // caller.
            using (Stream s = System.IO.File.Create(DataFileName))
            {
                Serializer.Serialize(s, this);
            }
        }
        private static PlayerState ReadState()
        {
            //Check if the disk contains a serialized state.
            PlayerState DiskState = ReadStateFromDisk();
            if (DiskState == null)
            {
                //We couldn't read a state from disk. 
                //Let use the default state.
                PlayerState DefaultState = new PlayerState();
                DefaultState.Channels = new List<ChannelInfo>();
                // The default window is ten minutes ending fifty minutes ago: at 12:00 it runs
                // from 11:00 to 11:10.
                DefaultState.StartDateTime = DateTime.Now.AddHours(-1);
                DefaultState.EndDateTime = DateTime.Now.AddMinutes(-50);
                return DefaultState;
            }
            else
            {
                // The playlist manager is NonSerialized, so a state read from disk has none until
                // this line sets one.
                DiskState._playlistManager = new PlaylistManager(DiskState);
            }
            return DiskState;
        }
        private static PlayerState ReadStateFromDisk()
        {
            try
            {
                // A missing file, any exception and a stored object that is not a PlayerState all
                // give null, which ReadState treats as no saved state.
                if (System.IO.File.Exists(DataFileName))
                {
                    BinaryFormatter Deserializer = new BinaryFormatter();
                    Deserializer.Binder = new StateBinder();
                    using (Stream s = System.IO.File.OpenRead(DataFileName))
                    {
                        return Deserializer.Deserialize(s) as PlayerState;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        public static string DataFileName
        {
            get
            {
                // Built on each call, so reading and writing use the same path.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ZennoLin Player\JalnoVan.dat";
            }
        }

        public List<PlayerState.ChannelInfo> Channels;

        /// <summary>
        /// Contains the list with playlists.
        /// </summary>
        [NonSerialized]
        private PlaylistManager _playlistManager;
        /// <summary>
        /// Contains the playlists manager. 
        /// </summary>
        public PlaylistManager PlaylistManager
        {
            get
            {
                return _playlistManager;
            }
        }

        /// <summary>
        /// return a deep clone of the channels collection
        /// </summary>
        /// <returns></returns>
        public List<ChannelInfo> CloneChannels()
        {
            // Each channel is copied into a new ChannelInfo, so changing the clones leaves
            // Channels untouched; the string values are shared, as strings are immutable.
            List<ChannelInfo> NewList = new List<ChannelInfo>(this.Channels.Count);
            foreach (ChannelInfo oChannel in this.Channels)
            {
                NewList.Add(new ChannelInfo(oChannel.ChannelName, oChannel.Directory, oChannel.LastUsedPlaylist));
            }
            return NewList;
        }
        //Events
        public delegate void ChannelChanged();
        /// <summary>
        /// Static, so handlers hear channel changes from any PlayerState instance and stay attached
        /// until removed.
        /// </summary>
        public static event ChannelChanged OnChannelChanged;

        [NonSerialized]
        private ChannelInfo _currentChannel;
        public ChannelInfo CurrentChannel
        {
            get
            {
                return _currentChannel;
            }
        }
        public void SetChannelByName(string NewChannelName)
        {
            //Loop through each channel
            foreach (ChannelInfo oChannel in Channels)
            {
                // Names are compared case-sensitively and the first match wins; with no match the
                // method throws and no field is changed.
                if (oChannel.ChannelName == NewChannelName)
                {
                    //Set the Videodirectory. 
                    _videoDirectory = oChannel.Directory;
                    _channelName = NewChannelName;
                    // Set before PlaylistsDirectory, whose setter reloads the playlists from the
                    // new directory and creates it if missing.
                    this.PlaylistManager.LastUsedPlaylist = oChannel.LastUsedPlaylist;
                    this.PlaylistManager.PlaylistsDirectory = oChannel.Directory;
                    _currentChannel = oChannel;

                    // Raised only after all fields are set, so handlers see the new channel.
                    if (OnChannelChanged != null)
                    {
                        OnChannelChanged();
                    }
                    return;
                }
            }

            throw new ArgumentException(string.Format("Channel with name '{0}' doesn't exist", NewChannelName));
        }
    }


}
