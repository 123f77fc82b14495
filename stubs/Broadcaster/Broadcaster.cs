// Stand-in for the broadcaster COM component, which does not exist on this machine. A managed
// object with the component's connection point for _IXSplitBroadcasterEvents: Advise hands out
// cookies, Unadvise drops them, and Notify sends a notification to every advised sink, as the
// component does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using XSplitBroadcasterLib;

namespace Stubs
{
    public class Broadcaster : IConnectionPointContainer, IConnectionPoint
    {
        // CONNECT_E_NOCONNECTION
        private const int NoConnection = unchecked((int)0x80040200);

        private readonly Dictionary<int, _IXSplitBroadcasterEvents> sinks = new Dictionary<int, _IXSplitBroadcasterEvents>();
        private int lastCookie = 0;

        /// <summary>
        /// How many sinks are advised now.
        /// </summary>
        public int Connections { get { return sinks.Count; } }

        /// <summary>
        /// Sends one notification to every advised sink.
        /// </summary>
        public void Notify(Action<_IXSplitBroadcasterEvents> notification)
        {
            foreach (_IXSplitBroadcasterEvents sink in new List<_IXSplitBroadcasterEvents>(sinks.Values))
            {
                notification(sink);
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IXSplitBroadcasterEvents).GUID) throw new COMException("no such connection point", NoConnection);
            ppCP = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IXSplitBroadcasterEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, (_IXSplitBroadcasterEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!sinks.Remove(dwCookie)) throw new COMException("no such connection", NoConnection);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
