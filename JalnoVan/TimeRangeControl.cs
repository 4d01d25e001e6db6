/*
 * Edits a start and end date-time pair, keeps a derived duration, and drives a player and export
 * tasks from that range. Every change to start or end goes through the StartDateTime/EndDateTime
 * setters or the editors' EditValueChanged handlers into SetDuration, which recomputes the
 * duration and refreshes button enablement. Changes can come from typing, the marker strips, the
 * player position, the calendar or a preset duration. SetPlayer, SetCalendar and SetTimeline
 * inject the collaborators; SetPlayer also subscribes to state changes, and the cached state
 * together with _durationValid decides whether Load range is enabled. Export Clip queues a
 * one-item playlist built from the player's loaded range, while Export Segments queues one clip
 * per segment of the first timeline track that has segments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZennoLin.Data;
using ZennoLin.Timeline;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace JalnoVan
{
    public partial class TimeRangeControl : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Set by SetPlayer and dereferenced by loading, marking and exporting, so SetPlayer must
        /// run before any of those paths.
        /// </summary>
        private PlayerController _player;
        /// <summary>
        /// Read only by the From Calendar button.
        /// </summary>
        private CalendarController _calendar;
        /// <summary>
        /// ExportSegments checks this for null, so a timeline is optional.
        /// </summary>
        private ctrlTimeline _timeline;
        /// <summary>
        /// True only when the last complete SetDuration check found all four editors filled and the
        /// end strictly after the start.
        /// </summary>
        private bool _durationValid;
        /// <summary>
        /// Holds the enum default until the player reports its first state change.
        /// </summary>
        private PlayerController.PlayerState _playerState;
        /// <summary>
        /// Raised while cmbDuration_SelectedIndexChanged changes the selection itself, so the
        /// nested SelectedIndexChanged event does nothing.
        /// </summary>
        private bool _internalChange;

        public TimeRangeControl()
        {
            InitializeComponent();
            _durationValid = false;
        }

        public void SetPlayer(PlayerController Player)
        {
            _player = Player;
            // Each call adds another handler, so calling SetPlayer twice would run the state logic
            // twice per change.
            _player.OnStateChanged += new PlayerController.StateChanged(_player_OnStateChanged);
        }

        public void SetCalendar(CalendarController Calendar)
        {
            _calendar = Calendar;
        }

        public void SetTimeline(ctrlTimeline timeline)
        {
            _timeline = timeline; 
        }

        private void _player_OnStateChanged(PlayerController.PlayerState OldState, PlayerController.PlayerState NewState)
        {
            // Cached before SetLoadRangeButton runs, because that method reads _playerState.
            _playerState = NewState;
            SetLoadRangeButton();
            System.Diagnostics.Trace.WriteLine(string.Format("oldState={0} newState={1}", OldState, NewState));

            // A move into Stopped from a state other than Paused or Playing is taken as a finished
            // range load; stopping playback leaves the editors alone. The setters then run
            // SetDuration for the copied range.
            if((NewState == PlayerController.PlayerState.Stopped) && (OldState != PlayerController.PlayerState.Paused && OldState != PlayerController.PlayerState.Playing))
            {
                    
                    // got here from loading a range - so set the duration
                    StartDateTime = this._player.PlayerStartTime;
                    EndDateTime = this._player.PlayerEndTime;

                    // enable the export clip button
                    cmdExport.Enabled = true;
                    cmdExportSegments.Enabled = true;
             }
        }

        /// <summary>
        /// When any editor is empty, the duration, _durationValid and Set end keep their previous
        /// values, but Load range is still refreshed. Example: start 10:00:00 and end 10:20:00 give
        /// a duration of 00:20:00 and a valid range; equal times mark it invalid.
        /// </summary>
        private void SetDuration()
        {
            // check for a valid status far the duration crtl
            if ((dateStart.EditValue != null) &&
                (timeStart.EditValue != null) &&
                (dateEnd.EditValue != null) &&
                (timeEnd.EditValue != null))
            {
                // Any positive difference passes, since one second is already 1/60 of a minute.
                if ((EndDateTime - StartDateTime).TotalMinutes > 0)
                {
                    // This assignment runs timeDuration_EditValueChanged, whose 10-second rule the
                    // next lines then override by enabling Set end for any positive range.
                    timeDuration.EditValue = EndDateTime - StartDateTime;
                    _durationValid = true;
                    cmdSetEnd.Enabled = true;
                }
                else
                {
                    _durationValid = false;
                    cmdSetEnd.Enabled = false;
                }
            }

            // matchong button enable is here as we need to know about the end date
            SetLoadRangeButton();
        }

        private void SetLoadRangeButton()
        {
            // Load range needs both a valid duration and a player that is Unloaded or Stopped; a
            // state not listed here leaves the button as it was.
            switch (_playerState)
            {
                case PlayerController.PlayerState.Unloaded:
                    this.cmdLoadRange.Enabled = _durationValid;
                    break;
                case PlayerController.PlayerState.Stopped:
                    this.cmdLoadRange.Enabled = _durationValid;
                    break;
                case PlayerController.PlayerState.Paused:
                    // cant load ranges while paused
                    this.cmdLoadRange.Enabled = false;
                    break;
                case PlayerController.PlayerState.Playing :
                    // cant load ranges while playing
                    this.cmdLoadRange.Enabled = false; ;
                    break;
            }
        }

        public DateTime StartDateTime
        {
            get
            {
                // The time part is parsed from the editor's text, which the HH:mm:ss mask formats;
                // if either editor is empty the current time is returned.
                if ((dateStart.EditValue != null) && (timeStart.EditValue != null))
                    return ((DateTime)this.dateStart.EditValue).Date + TimeSpan.Parse(timeStart.Text);
                else
                    return DateTime.Now;
            }
            set
            {
                // Each assignment raises EditValueChanged and so SetDuration, and the setter calls
                // it once more after both parts are in place.
                this.dateStart.EditValue = value.Date;
                this.timeStart.EditValue = value.TimeOfDay;
                SetDuration();
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                if ((dateEnd.EditValue != null) && (timeEnd.EditValue != null))
                    return ((DateTime)this.dateEnd.EditValue).Date + TimeSpan.Parse(timeEnd.Text);
                else
                    return DateTime.Now;
            }
            set
            {
                this.dateEnd.EditValue = value.Date;
                this.timeEnd.EditValue = value.TimeOfDay;
                SetDuration();
            }
        }

        private void cmdSetEnd_Click(object sender, EventArgs e)
        {
            // Example: start 09:50:00 with duration 00:15:00 gives end 10:05:00; a sum past
            // midnight moves the end date to the next day. Only the duration's time of day is
            // used, so it stays under 24 hours.
            this.EndDateTime = this.StartDateTime + timeDuration.Time.TimeOfDay;
        }

        private void markerStripStart_OnMoveMarker(TimeSpan HowMuch)
        {
            // Shifts the start by the offset the strip reports, going through the setter so the
            // duration is recomputed.
            this.StartDateTime = StartDateTime.Add(HowMuch);
        }

        private void markerStripEnd_OnMoveMarker(TimeSpan HowMuch)
        {
            this.EndDateTime = EndDateTime.Add(HowMuch);
        }

        private void cmbDuration_SelectedIndexChanged(object sender, EventArgs e)
        {
            // set the duration time to the given value

            if (!_internalChange)
            {
                // reset selection to 0 to be able to reselect a value
                TimeSpan toSet;
                // Index 0 is the "pick duration" placeholder; indexes 1 to 6 match the listed
                // presets in order.
                switch (cmbDuration.SelectedIndex)
                {
                    case 1:
                        toSet = new TimeSpan(0, 5, 0);
                        break;
                    case 2:
                        toSet = new TimeSpan(0, 10, 0);
                        break;
                    case 3:
                        toSet = new TimeSpan(0, 15, 0);
                        break;
                    case 4:
                        toSet = new TimeSpan(0, 30, 0);
                        break;
                    case 5:
                        toSet = new TimeSpan(0, 45, 0);
                        break;
                    case 6:
                        toSet = new TimeSpan(01, 00, 0);
                        break;
                    default:
                        toSet = new TimeSpan();
                        break;
                }

                // A zero span means the placeholder or no selection, which changes nothing.
                if (!toSet.Equals(new TimeSpan()))
                {
                    this._internalChange = true;
                    // The editor's Time is a DateTime, so the span is stored on today's date;
                    // readers use only its TimeOfDay.
                    this.timeDuration.Time = DateTime.Now.Date + toSet;
                    // This raises SelectedIndexChanged again, which the flag set above turns into
                    // a no-op.
                    this.cmbDuration.SelectedIndex = 0;
                    this._internalChange = false;
                }
            }
        }

        private void timeDuration_EditValueChanged(object sender, EventArgs e)
        {
            // Set end is enabled only for durations of at least 10 seconds.
            if ((timeDuration.Time.TimeOfDay.TotalSeconds >= 10))
            {
                this.cmdSetEnd.Enabled = true;
            }
            else
            {
                this.cmdSetEnd.Enabled = false;
            }
        }

        private void cmdFromCalendar_Click(object sender, EventArgs e)
        {
            // Start is set before end, and each setter recomputes the duration.
            this.StartDateTime = this._calendar.SelectedStartTime;
            this.EndDateTime = this._calendar.SelectedEndTime; 
        }

        private void cmdLoadRange_Click(object sender, EventArgs e)
        {
            DoLoadRange();
        }

        private void DoLoadRange()
        {
            // Export buttons are enabled here only if the player is already Stopped after this
            // call; otherwise _player_OnStateChanged enables them when the load reports Stopped.
            this._player.LoadRange(StartDateTime, EndDateTime);

            // enable the export clip button
            if ( _player.State == PlayerController.PlayerState.Stopped)
            {
                cmdExport.Enabled = true;
                cmdExportSegments.Enabled = true;
            }

        }

        private void timeStart_EditValueChanged(object sender, EventArgs e)
        {
            SetDuration();
        }

        private void timeEnd_EditValueChanged(object sender, EventArgs e)
        {
            SetDuration();
        }

        private void dateStart_EditValueChanged(object sender, EventArgs e)
        {
            SetDuration();
        }

        private void dateEnd_EditValueChanged(object sender, EventArgs e)
        {
            SetDuration();
        } 

        private void cmdExport_Click(object sender, EventArgs e)
        {
            DoExport();
        }

        /// <summary>
        /// The clip uses the player's loaded files and range, not the editors, so edits made after
        /// loading are not exported until the range is reloaded.
        /// </summary>
        private void DoExport()
        {
            // create the playlist
            Playlist currentPlaylist = new Playlist();
            currentPlaylist.PlaylistName = "Temp Playlist";

            VideoClip temp = new VideoClip();

            foreach (VideoFileInfo info in this._player.GetVideoInfos())
            {
                temp.ClipFiles.Add(info);
            }
            temp.ClipName = "Temp Clipname";
            temp.Directory = this._player.Directory;
            temp.EndTime = _player.PlayerEndTime;
            temp.StarTime = _player.PlayerStartTime;
            currentPlaylist.Playitems.Add(temp);

            JalnoVan.Tasks.ExportTasksManager.AddExportTask(currentPlaylist, true);
        }

        private void timeEnd_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the glyph button copies the player position; the editor's default button does
            // nothing here.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                this.GetOutMarker();
            }
        }

        private void GetOutMarker()
        {
            this.EndDateTime = _player.PlayPosition;
        }

        private void timeStart_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                this.GetInMarker();
            }
        }

        private void GetInMarker()
        {
            this.StartDateTime = _player.PlayPosition;
        }

        /// <summary>
        /// Takes the start from the player position, then reloads the player with the new range.
        /// </summary>
        internal void MarkInReload()
        {
            this.GetInMarker();
            DoLoadRange();
        }

        internal void MarkIn()
        {
            this.GetInMarker();
        }

        internal void MarkOutReload()
        {
            GetOutMarker();
            DoLoadRange();
        }

        internal void MarkOut()
        {
            GetOutMarker();
        }

        // export segments - exports a cut list
        private void cmdExportSegments_Click(object sender, EventArgs e)
        {
            ExportSegments();
        }

        // export segments - exports a cut list
        private void ExportSegments()
        {
            // Without a timeline or a current clip the button does nothing.
            if (_timeline != null && _timeline.CurrentVideoClip != null)
            {
                if (_timeline.CurrentVideoClip.TimelineSegments.Count == 0)
                {
                    // no segments to export 
                    DevExpress.XtraEditors.XtraMessageBox.Show(
                        "There's nothing selected for export!",
                        "ZennoLin Player",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                // create new playlist for export
                Playlist currentPlaylist = new Playlist();
                currentPlaylist.PlaylistName = "Segments Playlist";

                VideoClip ori = _timeline.CurrentVideoClip;

                // Only the first track that has segments is exported. The break stops later
                // tracks from being added.
                for (int i = 0; i < ori.ExportType.Length; i++)
                {
                    if (this.HasSegments(ori, i))
                    {
                        List<TimelineSegment> segments = GetSegmentsForTrack(ori, i);

                        foreach (TimelineSegment segment in segments)
                        {
                            // Each segment gets its own clone so that its times and name differ;
                            // the track number passed for naming is 1-based, so track 0 appears as
                            // "Track 1".
                            VideoClip videoClip = (VideoClip)ori.Clone();
                            videoClip.StarTime = segment.StartTime;
                            videoClip.EndTime = segment.EndTime;
                            videoClip.ClipName = this.GetSegmentName(videoClip, i + 1, segment.Name);
                            currentPlaylist.Playitems.Add(videoClip);
                        }
                        break;
                    }
                }

                // take care of zerio segs
                if (currentPlaylist.Playitems.Count > 0)
                {
                    // The cut list is loaded for the playlist before its export task is queued.
                    ContinuousPlayerControl.ucPlayer.LoadCutlistForPlaylist(currentPlaylist, this.ParentForm);
                    JalnoVan.Tasks.ExportTasksManager.AddExportTask(currentPlaylist, false);
                }
            }
        }

        /// <summary>
        /// Linear scan that stops at the first segment on the given track.
        /// </summary>
        private bool HasSegments(VideoClip videoClip, int Index)
        {
            // check if any stracks have segs

            foreach (TimelineSegment segment in videoClip.TimelineSegments)
            {
                if (segment.TrackNumber == Index)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The first line of ClipNames.ini in the current channel's directory is a name template.
        /// Example: "%CHANNEL%_%SEGTRACK%_%SEGNAME%" with channel News, track 1 and segment Intro
        /// gives "News_Track 1_Intro". %CLIPNAME% takes the cloned clip's name, which is the
        /// original clip's name.
        /// </summary>
        private string GetSegmentName(VideoClip videoClip, int TrackNumber, string SegmentName)
        {
            // check file to see if its there
            string file = PlayerState.State.CurrentChannel.Directory + @"\ClipNames.ini";

            if (!System.IO.File.Exists(file))
            {
                // A missing file, an empty file, or a template that resolves to an empty string
                // each fall back to the plain segment name.
                return SegmentName;
            }

            // read thefile 
            StreamReader Reader = new StreamReader(file);
            // Only the first line is read; any further lines are ignored.
            string toReturn = Reader.ReadLine();
            Reader.Close();
            Reader = null;

            if (toReturn == null)
                return SegmentName;

            // replace
            toReturn = toReturn.Replace("%CHANNEL%", PlayerState.State.CurrentChannel.ChannelName);
            toReturn = toReturn.Replace("%CLIPNAME%", videoClip.ClipName);
            toReturn = toReturn.Replace("%SEGTRACK%", string.Format("Track {0}", TrackNumber));
            toReturn = toReturn.Replace("%SEGNAME%", SegmentName);

            if (string.IsNullOrEmpty(toReturn))
                toReturn = SegmentName;

            return toReturn;
        }

        private List<TimelineSegment> GetSegmentsForTrack(VideoClip videoClip, int trackNumber)
        {
            // Segments keep the order in which they appear in TimelineSegments.
            List<TimelineSegment> toreturn = new List<TimelineSegment>();

            foreach (TimelineSegment segment in videoClip.TimelineSegments)
            {
                if (segment.TrackNumber == trackNumber)
                {
                    toreturn.Add(segment);
                }
            }

            return toreturn;
        }

    }
}
