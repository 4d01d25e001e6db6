/*
 * Bridges the component's StatusChanged connection point to .NET handlers. Each added handler gets
 * its own sink helper, which is advised on the connection point and keeps its cookie. The helpers
 * sit in a list that add, remove and Finalize share, always under a lock on this instance.
 * Removing the last handler, or disposing, unadvises what is left and releases the connection
 * point, so a later add looks it up again.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace AppendWMVLib
{
    /// <summary>
    /// Connects each StatusChanged handler to the component through its own sink helper; the
    /// connection point is found on the first add and let go with the last remove.
    /// </summary>
    internal sealed class _IWMVAppendEvents_EventProvider : _IWMVAppendEvents_Event, IDisposable
    {
        IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Null until the first add and again after Finalize; remove treats null as nothing to
        /// undo.
        /// </summary>
        ArrayList m_aEventSinkHelpers = null;

        IConnectionPoint m_ConnectionPoint = null;

        public _IWMVAppendEvents_EventProvider(Object aContainer)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)aContainer;
        }

        event _IWMVAppendEvents_StatusChangedEventHandler _IWMVAppendEvents_Event.StatusChanged
        {
            add { add_StatusChanged(value); }
            remove { remove_StatusChanged(value); }
        }

        public void add_StatusChanged(_IWMVAppendEvents_StatusChangedEventHandler handler)
        {
            lock (this)
            {
                // Null both before the first add and after Finalize, so after the last handler
                // goes, the next add does the lookup and starts a fresh list.
                if (m_ConnectionPoint == null)
                {
                    Guid eventsGuid = typeof(_IWMVAppendEvents).GUID;
                    m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out m_ConnectionPoint);
                    m_aEventSinkHelpers = new ArrayList();
                }
                _IWMVAppendEvents_SinkHelper eventSinkHelper = new _IWMVAppendEvents_SinkHelper();
                // Advise fills the helper's cookie, which remove and Finalize later pass to
                // Unadvise for this helper alone.
                m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                eventSinkHelper.m_StatusChangedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        /// Each call undoes one add of the handler.
        /// </summary>
        public void remove_StatusChanged(_IWMVAppendEvents_StatusChangedEventHandler handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                foreach (_IWMVAppendEvents_SinkHelper eventSinkHelper in m_aEventSinkHelpers)
                {
                    if (eventSinkHelper.m_StatusChangedDelegate != null && eventSinkHelper.m_StatusChangedDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.Remove(eventSinkHelper);
                        m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // Leaving the loop right after Remove keeps the foreach from going on over
                        // a list it has changed. Only the first matching helper is undone, so a
                        // handler added twice needs two removes.
                        break;
                    }
                }
                // The connection point is let go only when no helper is left; a handler that
                // matched nothing while others remain changes nothing.
                if (m_aEventSinkHelpers.Count == 0)
                {
                    Finalize();
                }
            }
        }

        /// <summary>
        /// Unadvises every sink still connected; Dispose calls it.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_IWMVAppendEvents_SinkHelper eventSinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                    }
                    if (Marshal.IsComObject(m_ConnectionPoint))
                    {
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }

        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
