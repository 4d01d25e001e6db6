using System;
using System.Xml.Serialization;

namespace ZennoLin.Data
{
    /// <summary>
    /// Represents a segment in a timeline for export.
    /// </summary>
    [Serializable]
    public class TimelineSegment : ICloneable
    {
        /// <summary>
        /// Fraction of the timeline, 0 to 1; XmlIgnore keeps it out of XML, so only the times
        /// persist there.
        /// </summary>
        private float _startPos = 0;
        /// <summary>
        /// Contains the starting position of the segment. (between 1 and 0).
        /// </summary>
        [XmlIgnore]
        public float StartPos
        {
            get
            {
                return _startPos;
            }
            set
            {
                _startPos = value;
            }
        }
        private float _endPos = 0;
        /// <summary>
        /// Gets the end position of the segment. (between 1 and 0)
        /// </summary>
        [XmlIgnore]
        public float EndPos
        {
            get
            {
                return _endPos;
            }
            set
            {
                _endPos = value;
            }
        }

        /// <summary>
        /// Both times default to the moment of construction, giving a zero-length segment until
        /// set.
        /// </summary>
        private DateTime _startTime = DateTime.Now;
        /// <summary>
        /// Gets or set the starting time of the segment.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
            }
        }
        private DateTime _endTime = DateTime.Now;
        /// <summary>
        /// Gets or sets the end time of the segment.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                _endTime = value;
            }
        }

        private string _name = string.Empty;
        /// <summary>
        /// Gets or sets a name for this specific segment.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// 0 means "use the track selected at export time" rather than a real track number.
        /// </summary>
        private int _trackNumber = 0;
        /// <summary>
        /// Gets or sets the track number selected when the export was started.
        /// </summary>
        /// <remarks>If the value is set to 0, the current selected track will be used to produce the vieo.</remarks>
        public int TrackNumber
        {
            get
            {
                return _trackNumber;
            }
            set
            {
                _trackNumber = value;
            }
        }


        #region ICloneable Members

        /// <summary>
        /// A shallow copy; every field is a value type or an immutable string, so the clone shares
        /// no mutable state.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
