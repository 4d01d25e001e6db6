/*
 * Implements the event interface as a sink that passes each StatusChanged value on to the delegate
 * stored in its field.
 */
using System.Runtime.InteropServices;

namespace AppendWMVLib
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IWMVAppendEvents_SinkHelper : _IWMVAppendEvents
    {
        public _IWMVAppendEvents_StatusChangedEventHandler m_StatusChangedDelegate;
        public int m_dwCookie;

        public void StatusChanged(double Percents)
        {
            // With no delegate assigned, the call is ignored rather than failing.
            if (m_StatusChangedDelegate != null)
            {
                m_StatusChangedDelegate(Percents);
                return;
            }

        }

        /// <summary>
        /// Only code in this assembly can create a sink, and a new sink starts with both fields
        /// cleared.
        /// </summary>
        internal _IWMVAppendEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_StatusChangedDelegate = null;
        }
    }
}
