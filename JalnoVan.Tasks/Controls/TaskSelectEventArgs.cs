/*
 * Carries a UserControl for task-selection events: the constructor stores it once and the Control
 * property returns it read-only; OnSelectTaskHandler is the matching delegate.
 */
using System;
using System.Windows.Forms;

namespace JalnoVan.Tasks.Controls
{
    public class TaskSelectEventArgs : EventArgs
    {
        private UserControl m_Control;

        public TaskSelectEventArgs(UserControl Control)
        {
            m_Control = Control;
        }

        public UserControl Control
        {
            get
            {
                return m_Control;
            }
        }
    }

    public delegate void OnSelectTaskHandler(object sender, TaskSelectEventArgs args);
}
