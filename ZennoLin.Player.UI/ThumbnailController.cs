/*
 * Passes the directory and start time it is given to a ThumbnailsViewerControl, which then shows
 * thumbnails for that directory and hour.
 */
using System;

namespace ZennoLin.Player.UI
{
    public class ThumbnailController
    {
        private ThumbnailsViewerControl _viewer;

        #region Directory

        private string _directory;

        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                _viewer.ThumbnailDirectory = _directory;
            }
        }

        #endregion

        #region Date

        private DateTime _startTime;

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                // The viewer receives the day and the hour separately. The minutes and seconds of
                // the start time are kept here but not passed on.
                _viewer.ThumbnailDate = _startTime.Date;
                _viewer.Hour = (short)_startTime.Hour;
            }
        }

        #endregion


        public ThumbnailController(ThumbnailsViewerControl Viewer)
            : base()
        {
            _viewer = Viewer;
        }
    }
}
