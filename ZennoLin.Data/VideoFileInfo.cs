/*
 * Describes one video file by name, start time and a duration in milliseconds, and derives its end
 * time and a TimeSpan view of that duration.
 */
using System;

namespace ZennoLin.Data
{
	[Serializable()]
	public class VideoFileInfo : ICloneable
	{
		private int m_Duration;
		private DateTime m_StartTime = DateTime.Now;
		private string m_FileName = string.Empty;

		public VideoFileInfo()
		{ }


		public DateTime StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}

		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}

		public int Duration
		{
			get
			{
				return m_Duration;
			}
			set
			{
				m_Duration = value;
			}
		}

		/// <summary>
		/// Duration counts milliseconds: a start of 10:00:00 with Duration 1500 gives an end of
		/// 10:00:01.5.
		/// </summary>
		public DateTime EndTime
		{
			get
			{
				TimeSpan ts = new TimeSpan(0, 0, 0, 0, m_Duration);
				return m_StartTime.Add(ts);
			}
		}

		public TimeSpan DurationTs
		{
			get
			{
				return new TimeSpan(0, 0, 0, 0, m_Duration);
			}
		}

		public object Clone()
		{
			VideoFileInfo info = new VideoFileInfo();
			info.Duration = this.Duration;
			info.FileName = this.FileName;
			info.StartTime = this.StartTime;
			return info;
		}
	}
}
