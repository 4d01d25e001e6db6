/*
 * A named clip made of a list of video files, with start and end times, a directory, an export
 * flag, timeline segments and a four-slot export-type array; Clone yields an independent deep
 * copy.
 */
using System;
using System.Collections.Generic;

namespace ZennoLin.Data
{
	[Serializable]	
	public class VideoClip : ICloneable
	{
		private List<VideoFileInfo> m_ClipFiles = new List<VideoFileInfo>();
		private string m_ClipName = string.Empty;
		private DateTime m_StarTime = DateTime.Now;
		private DateTime m_EndTime = DateTime.Now;
		private string m_Directory = string.Empty;
		private bool m_ForExport = true;
		private List<TimelineSegment> _timelineSegments = new List<TimelineSegment>();
		/// <summary>
		/// Four slots, each set to NoExport by the constructor; Clone copies the array so a clone
		/// never shares it with the original.
		/// </summary>
		TimelineExportType[] _ExportType = new TimelineExportType[4];
		public VideoClip()
		{
			for (int i=0; i<4; i++)
				_ExportType[i] = TimelineExportType.NoExport;
		}

		public List<VideoFileInfo> ClipFiles
		{
			get { return m_ClipFiles; }
            set { m_ClipFiles = value; }
		}

		public DateTime StarTime
		{
			get { return m_StarTime; }
			set { m_StarTime = value; }
		}

		public DateTime EndTime
		{
			get { return m_EndTime; }
			set { m_EndTime = value; }
		}

		public string ClipName
		{
			get { return m_ClipName; }
			set { m_ClipName = value; }
		}

		public string Directory
		{
			get { return m_Directory; }
			set { m_Directory = value; }
		}

        public TimelineExportType[] ExportType
        {
            get { return _ExportType; }
            set { _ExportType = value; }
        }

		public bool ForExport
		{
			get { return m_ForExport; }
			set { m_ForExport = value; }
		}

		public List<TimelineSegment> TimelineSegments
		{
			get { return _timelineSegments; }
			set {_timelineSegments = value; }
		}
        
		/// <summary>
		/// Files and timeline segments are cloned item by item and the export-type array is copied,
		/// so changing the clone's lists or array leaves this clip unchanged; names, directory and
		/// times are plain value or string copies.
		/// </summary>
		public object Clone()
		{
			VideoClip clip = new VideoClip();
			foreach (VideoFileInfo info in ClipFiles)
			{
				clip.ClipFiles.Add((VideoFileInfo)info.Clone());
			}
			clip.ClipName = ClipName;
			clip.EndTime = EndTime;
			clip.StarTime = StarTime;
			clip.Directory = Directory;
			clip.ForExport = ForExport;
			foreach (TimelineSegment segment in _timelineSegments)
			{
				clip.TimelineSegments.Add((TimelineSegment)segment.Clone());
			}
			clip.ExportType = (TimelineExportType[])ExportType.Clone();
			return clip;
		}
	}
}
