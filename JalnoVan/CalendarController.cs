using System;
using System.Windows.Forms;

namespace JalnoVan
{
    /// <summary>
    /// The main window's date and hour picker: a month calendar for the day and a list of the
    /// day's 24 hours.
    /// </summary>
    public class CalendarController
    {
        private MonthCalendar _calendar;
        private ListBox _hours;

        public delegate void SelectionChanged();
        public event SelectionChanged OnSelectionChanged;

        public CalendarController(MonthCalendar Calendar, ListBox Hours, DateTime Start)
        {
            _calendar = Calendar;
            _hours = Hours;
            for (int hour = 0; hour < 24; hour++)
            {
                _hours.Items.Add(string.Format("{0:00}:00", hour));
            }
            _calendar.MaxSelectionCount = 1;
            _calendar.SetDate(Start.Date);
            _hours.SelectedIndex = Start.Hour;
            _calendar.DateChanged += new DateRangeEventHandler(_calendar_DateChanged);
            _hours.SelectedIndexChanged += new EventHandler(_hours_SelectedIndexChanged);
        }

        /// <summary>
        /// The chosen day at the chosen hour.
        /// </summary>
        public DateTime SelectedStartTime
        {
            get { return _calendar.SelectionStart.Date.AddHours(_hours.SelectedIndex); }
        }

        /// <summary>
        /// One hour after SelectedStartTime.
        /// </summary>
        public DateTime SelectedEndTime
        {
            get { return SelectedStartTime.AddHours(1); }
        }

        private void _calendar_DateChanged(object sender, DateRangeEventArgs e)
        {
            RaiseSelectionChanged();
        }

        private void _hours_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }
    }
}
