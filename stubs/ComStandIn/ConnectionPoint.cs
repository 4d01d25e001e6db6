// Stands in for the connection point that a COM component (the player, the WMV join) hands out for its events.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace ComStandIn
{
    internal class ConnectionPoint : IConnectionPoint
    {
        private IConnectionPointContainer m_Container;
        private Guid m_Interface;
        private Dictionary<int, object> m_Sinks = new Dictionary<int, object>();
        private int m_LastCookie = 0;

        public ConnectionPoint(IConnectionPointContainer Container, Guid Interface)
        {
            m_Container = Container;
            m_Interface = Interface;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (m_Sinks)
            {
                pdwCookie = ++m_LastCookie;
                m_Sinks.Add(pdwCookie, pUnkSink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (m_Sinks)
            {
                m_Sinks.Remove(dwCookie);
            }
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = m_Interface;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = m_Container;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A copy, so that handlers may add and remove sinks while an event is raised.
        /// </summary>
        public object[] GetSinks()
        {
            lock (m_Sinks)
            {
                return new List<object>(m_Sinks.Values).ToArray();
            }
        }
    }
}
