// Stands in for the connection point of the hardware server's COM object: clients advise their
// _ITCSEvents sinks on it, and the server calls every advised sink when it raises an event.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using BRABETIX;

namespace HWServer
{
    /// <summary>
    /// The connection point for _ITCSEvents. Cookies start at 1 and are never reused.
    /// </summary>
    internal class ConnectionPoint : IConnectionPoint
    {
        #region Members
        private IConnectionPointContainer m_Container;
        private Dictionary<int, _ITCSEvents> m_Sinks = new Dictionary<int, _ITCSEvents>();
        private int m_NextCookie = 1;
        #endregion

        public ConnectionPoint(IConnectionPointContainer Container)
        {
            m_Container = Container;
        }

        #region IConnectionPoint
        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_ITCSEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = m_Container;
        }

        /// <summary>
        /// A sink that does not implement _ITCSEvents is refused as COM refuses it
        /// (CONNECT_E_CANNOTCONNECT).
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            _ITCSEvents Sink = pUnkSink as _ITCSEvents;
            if (Sink == null)
            {
                throw new COMException("The sink does not implement _ITCSEvents.", unchecked((int)0x80040202));
            }
            lock (m_Sinks)
            {
                pdwCookie = m_NextCookie++;
                m_Sinks.Add(pdwCookie, Sink);
            }
        }

        /// <summary>
        /// An unknown cookie is refused as COM refuses it (CONNECT_E_NOCONNECTION).
        /// </summary>
        public void Unadvise(int dwCookie)
        {
            lock (m_Sinks)
            {
                if (!m_Sinks.Remove(dwCookie))
                {
                    throw new COMException("No connection with this cookie.", unchecked((int)0x80040200));
                }
            }
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new COMException("Connections are not enumerated.", unchecked((int)0x80004001));
        }
        #endregion

        /// <summary>
        /// The advised sinks at this moment; events are raised on a copy, so a sink may unadvise
        /// while it is called.
        /// </summary>
        public _ITCSEvents[] Sinks
        {
            get
            {
                lock (m_Sinks)
                {
                    return new List<_ITCSEvents>(m_Sinks.Values).ToArray();
                }
            }
        }
    }
}
