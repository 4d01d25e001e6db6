/*
 * Bridges COM connection-point events to .NET delegates: each added FrameReceived handler gets its
 * own sink helper, advised on the container's connection point, with the returned cookie stored on
 * it. The connection point and helper list are created on first add and released when the last
 * helper is removed; both accessors lock on the instance.
 */
namespace CompositePlayerLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Versioning;

    internal sealed partial class _IPlayerEvents_EventProvider : _IPlayerEvents_Event, IDisposable
    {
        /// <summary>
        /// Finds the connection point for the _IPlayerEvents GUID and starts an empty helper list;
        /// runs only under the lock.
        /// </summary>
        private void Init()
        {
            Guid eventsGuid = typeof(_IPlayerEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_FrameReceived(_IPlayerEvents_FrameReceivedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null means nothing is registered yet or the last handler was removed, so the
                // lookup is repeated.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IPlayerEvents_SinkHelper eventSinkHelper = new _IPlayerEvents_SinkHelper();
                // The cookie returned here is what remove_FrameReceived passes to Unadvise.
                m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                eventSinkHelper.m_FrameReceivedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public void remove_FrameReceived(_IPlayerEvents_FrameReceivedEventHandler handler)
        {
            bool removedALastHandler = false;
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                int eventSinkCount = m_aEventSinkHelpers.Count;
                for (int eventSinkIndex = 0; eventSinkIndex < eventSinkCount; eventSinkIndex++)
                {
                    _IPlayerEvents_SinkHelper eventSinkHelper = (_IPlayerEvents_SinkHelper) m_aEventSinkHelpers[eventSinkIndex];
                    // Matches by delegate equality; a handler added twice needs two removals, one
                    // helper each.
                    if (eventSinkHelper.m_FrameReceivedDelegate != null && eventSinkHelper.m_FrameReceivedDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(eventSinkIndex);
                        m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // eventSinkCount is the count before RemoveAt, so 1 means the list is now
                        // empty.
                        if (eventSinkCount == 1) { removedALastHandler = true; }
                        break;
                    }
                }
                if (removedALastHandler)
                {
                    // Nulling both fields makes the next add call Init again.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public _IPlayerEvents_EventProvider(Object aContainer)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer) aContainer;
        }

        public void Dispose()
        {
            Finalize();
            // Prevents the finalizer from repeating cleanup already done by Finalize.
            System.GC.SuppressFinalize(this);
        }

        IConnectionPointContainer m_ConnectionPointContainer;

        ArrayList m_aEventSinkHelpers = null;

        IConnectionPoint m_ConnectionPoint = null;
    }
}
