using System;
using System.Collections.Generic;
using ContinuousPlayerControl;
using ZennoLin.Data;

namespace JalnoVan
{
    /// <summary>
    /// The main window's player: loads ranges and clips into the ucPlayer and reports its state
    /// and play position.
    /// </summary>
    public class PlayerController
    {
        public enum PlayerState
        {
            Unloaded,
            Loading,
            Stopped,
            Paused,
            Playing
        }

        public delegate void StateChanged(PlayerState OldState, PlayerState NewState);
        public event StateChanged OnStateChanged;

        public delegate void PositionChanged(DateTime Position);
        public event PositionChanged OnPositionChanged;

        private ucPlayer m_Player;
        private PlayerState m_State = PlayerState.Unloaded;
        private VideoClip m_CurrentVideoClip;

        public PlayerController(ucPlayer Player)
        {
            m_Player = Player;
            m_Player.StateChanged += new EventHandler(m_Player_StateChanged);
            m_Player.PositionChanged += new EventHandler(m_Player_PositionChanged);
        }

        public PlayerState State
        {
            get { return m_State; }
        }

        public DateTime PlayerStartTime
        {
            get { return m_Player.StartTime; }
        }

        public DateTime PlayerEndTime
        {
            get { return m_Player.EndTime; }
        }

        /// <summary>
        /// The clock time being shown.
        /// </summary>
        public DateTime PlayPosition
        {
            get { return m_Player.Position; }
        }

        public string Directory
        {
            get { return m_Player.Directory; }
        }

        /// <summary>
        /// The clip loaded: the playlist's own clip, or for a range a new clip over the range
        /// loaded. Null when nothing is loaded.
        /// </summary>
        public VideoClip CurrentVideoClip
        {
            get { return m_CurrentVideoClip; }
        }

        public List<VideoFileInfo> GetVideoInfos()
        {
            return m_Player.GetVideoInfos();
        }

        /// <summary>
        /// Loads a range of the current channel's recordings.
        /// </summary>
        public void LoadRange(DateTime Start, DateTime End)
        {
            VideoClip clip = null;
            SetState(PlayerState.Loading);
            try
            {
                if (m_Player.LoadRange(ZennoLin.Data.PlayerState.State.CurrentChannel.Directory, Start, End))
                {
                    clip = new VideoClip();
                    clip.StarTime = m_Player.StartTime;
                    clip.EndTime = m_Player.EndTime;
                    clip.ClipFiles.AddRange(m_Player.GetVideoInfos());
                    clip.Directory = m_Player.Directory;
                }
            }
            finally
            {
                Loaded(clip);
            }
        }

        /// <summary>
        /// Loads a playlist's clip from its own folder.
        /// </summary>
        public void LoadRange(VideoClip Clip, Playlist Playlist)
        {
            bool loaded = false;
            SetState(PlayerState.Loading);
            try
            {
                loaded = m_Player.LoadRange(Clip.Directory, Clip.StarTime, Clip.EndTime);
            }
            finally
            {
                Loaded(loaded ? Clip : null);
            }
        }

        /// <summary>
        /// Ends a load, also one that failed, with the player's state.
        /// </summary>
        private void Loaded(VideoClip Clip)
        {
            m_CurrentVideoClip = Clip;
            SetState(PlayerStateOf());
        }

        /// <summary>
        /// Plays when not playing, else stops.
        /// </summary>
        public void PlayStop()
        {
            if (m_State == PlayerState.Playing)
                m_Player.Stop();
            else
                m_Player.Play();
        }

        public void Seek(DateTime Position)
        {
            m_Player.Seek(Position);
        }

        private PlayerState PlayerStateOf()
        {
            if (!m_Player.FilesLoaded)
                return PlayerState.Unloaded;
            if (m_Player.Playing)
                return PlayerState.Playing;
            if (m_Player.Paused)
                return PlayerState.Paused;
            return PlayerState.Stopped;
        }

        private void SetState(PlayerState NewState)
        {
            PlayerState old = m_State;
            if (old == NewState)
                return;
            m_State = NewState;
            if (OnStateChanged != null)
                OnStateChanged(old, NewState);
        }

        private void m_Player_StateChanged(object sender, EventArgs e)
        {
            // While loading, the state is set once the load is done.
            if (m_State != PlayerState.Loading)
                SetState(PlayerStateOf());
        }

        private void m_Player_PositionChanged(object sender, EventArgs e)
        {
            if (OnPositionChanged != null)
                OnPositionChanged(m_Player.Position);
        }
    }
}
