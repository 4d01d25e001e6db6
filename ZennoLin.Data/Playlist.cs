/*
 * Holds a named, ordered list of video clips and supports reordering, moving or copying clips to
 * another playlist, XML save and load, deep cloning and a trace dump. When clips are moved or
 * copied, a name that already exists in the target gets a numeric suffix, found by probing the
 * target with CheckIfClipNameExists. The XmlInclude attributes let XmlSerializer handle the
 * VideoClip and VideoFileInfo types reached through the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZennoLin.Data {
    [XmlInclude(typeof(VideoClip))]
    [XmlInclude(typeof(VideoFileInfo))]
    [Serializable]
    public class Playlist : ICloneable {
        private string m_PlaylistName = string.Empty;
        private List<VideoClip> m_Playitems = new List<VideoClip>();

        public Playlist() {
        }

        public string PlaylistName {
            get { return m_PlaylistName; }
            set { m_PlaylistName = value; }
        }

        public List<VideoClip> Playitems {
            get { return m_Playitems; }
            set { m_Playitems = value; }
        }

        /// <summary>
        /// Swaps the clip with its predecessor: at index 2 it is removed and reinserted at 1. A
        /// clip at index 0, or one not found (index -1), is left alone.
        /// </summary>
        public void MoveUp(VideoClip Clip) {
            int index = this.Playitems.IndexOf(Clip);
            if ((index - 1) >= 0) {
                Playitems.Remove(Clip);
                Playitems.Insert(index - 1, Clip);
            }
        }

        public void MoveDown(VideoClip Clip) {
            int index = this.Playitems.IndexOf(Clip);
            if ((index + 1) < Playitems.Count) {
                Playitems.Remove(Clip);
                Playitems.Insert(index + 1, Clip);
            }
        }

        /// <summary>
        /// Only clips currently in this playlist are moved; each is removed here, renamed if the
        /// target already has its name, and appended to the target, so the same object now belongs
        /// to the target.
        /// </summary>
        public void MoveItemsToPlaylist(IEnumerable<VideoClip> Items, Playlist playList) {
            foreach (VideoClip clip in Items) {
                if (Playitems.Contains(clip)) {
                    Playitems.Remove(clip);
                    if (playList.CheckIfClipNameExists(clip.ClipName)) {
                        clip.ClipName = CreateNonExistentName(clip.ClipName, playList);
                    }
                    playList.Playitems.Add(clip);
                }
            }

        }

        /// <summary>
        /// Unlike MoveItemsToPlaylist, each clip is deep-cloned, so the source list and its clips
        /// stay untouched and only the copy may be renamed.
        /// </summary>
        public void CopyItemsToPlaylist(IEnumerable<VideoClip> Items, Playlist playList) {
            VideoClip curClip;
            foreach (VideoClip clip in Items) {
                curClip = (VideoClip)clip.Clone();
                if (playList.CheckIfClipNameExists(curClip.ClipName)) {
                    curClip.ClipName = CreateNonExistentName(curClip.ClipName, playList);
                }
                playList.Playitems.Add(curClip);
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. Open failures propagate to the caller.
        /// Serialization errors are shown in a message box and are not thrown: Save then returns
        /// false.
        /// </summary>
        public bool Save(string FileName) {
            FileStream stream = new FileStream(FileName, FileMode.Create, FileAccess.Write);
            try {
                XmlSerializer ser = new XmlSerializer(typeof(Playlist));
                ser.Serialize(stream, this);
                return true;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "ZennoLin Player");
                return false;
            } finally {
                if (stream != null) {
                    stream.Close();
                    stream = null;
                }
            }
        }

        /// <summary>
        /// An open failure throws to the caller because the stream is created outside the try; any
        /// deserialization failure is swallowed and null is returned.
        /// </summary>
        public static Playlist Load(string FileName) {
            FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            Playlist playlist = null;
            try {
                XmlSerializer ser = new XmlSerializer(typeof(Playlist));
                playlist = (Playlist)ser.Deserialize(stream);
            } catch {
            } finally {
                if (stream != null) {
                    stream.Close();
                    stream = null;
                }
            }
            return playlist;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every clip; an empty playlist returns false.
        /// </summary>
        public bool CheckIfClipNameExists(string Name) {
            foreach (VideoClip clip in Playitems) {
                if (clip.ClipName == Name) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Probes Clip 1, Clip 2 and so on until a free name is found; with Clip 1 and Clip 2
        /// present it returns Clip 3. The initial value is always overwritten before use.
        /// </summary>
        public string GetNewClipName() {
            string NewName = "Clip";
            int i = 1;
            do {
                NewName = "Clip " + i.ToString();
                i++;
            } while (CheckIfClipNameExists(NewName));
            return NewName;
        }

        /// <summary>
        /// Appends _1, _2 and so on to the original name, not to the last attempt: if Intro and
        /// Intro_1 exist in the target, the result is Intro_2.
        /// </summary>
        private string CreateNonExistentName(string Name, Playlist playlist) {
            string NewName = Name;
            int i = 1;
            do {
                NewName = Name + "_" + i.ToString();
                i++;
            } while (playlist.CheckIfClipNameExists(NewName));
            return NewName;
        }

        /// <summary>
        /// Deep copy: each clip is cloned, so edits to the copy do not reach this playlist's clips.
        /// </summary>
        public object Clone() {
            Playlist playlist = new Playlist();
            playlist.PlaylistName = m_PlaylistName;
            foreach (VideoClip clip in Playitems) {
                playlist.Playitems.Add((VideoClip)clip.Clone());
            }
            return playlist;
        }

        /// <summary>
        /// Writes each clip's start and end and, one indent level deeper, each of its files' times
        /// and names to the Trace listeners.
        /// </summary>
        public void Dump() {
            Trace.WriteLine("==== dumping playlist for export ====");

            foreach (VideoClip vc in m_Playitems) {
                Trace.Indent();
                Trace.WriteLine("video clip");
                Trace.WriteLine(String.Format("start = {0}", vc.StarTime));
                Trace.WriteLine(String.Format("end = {0}", vc.EndTime));
                foreach (VideoFileInfo vfi in vc.ClipFiles) {
                    Trace.Indent();
                    Trace.WriteLine("video file info");
                    Trace.WriteLine(String.Format("start = {0}", vfi.StartTime));
                    Trace.WriteLine(String.Format("end = {0}", vfi.EndTime));
                    Trace.WriteLine(String.Format("file = {0}", vfi.FileName));
                    Trace.Unindent();
                }
                Trace.Unindent();
            }
        }
    }
}
