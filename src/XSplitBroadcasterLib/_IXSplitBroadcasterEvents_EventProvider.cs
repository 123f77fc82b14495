/*
 * Connects a COM connection-point event source to .NET delegates. The provider holds the source
 * object as an IConnectionPointContainer and finds the connection point for the
 * _IXSplitBroadcasterEvents interface when the first handler is added. For every handler added, it
 * creates a separate sink and advises it on that point. The COM source then calls the sink's
 * interface methods, and each sink passes a call on only to the one delegate it holds. The
 * provider keeps the sinks, with their cookies, in one list so a later remove can find a sink by
 * delegate equality and unadvise it. When the last sink is removed, the connection point is
 * released and the state is reset, so the next add starts over; all adds and removes lock on the
 * provider instance.
 */
namespace XSplitBroadcasterLib {
    /// <summary>
    /// Sink object handed to the COM source through Advise. ClassInterfaceType.None gives it no
    /// class interface, so COM reaches it only through the event interface it implements. The
    /// provider makes one instance per subscription and fills in the cookie and a single delegate
    /// field.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IXSplitBroadcasterEvents_SinkHelper : _IXSplitBroadcasterEvents {
        /// <summary>
        /// One delegate field per callback. Each method below forwards only when its field is
        /// non-null, so a sink made for one event ignores every other callback the source sends it.
        /// The fields are public so the provider's add and remove methods can set and compare them.
        /// </summary>
        public _IXSplitBroadcasterEvents_OnCloseEventHandler m_OnCloseDelegate;
        public _IXSplitBroadcasterEvents_OnShowSettingsEventHandler m_OnShowSettingsDelegate;
        public _IXSplitBroadcasterEvents_OnNewFileEventHandler m_OnNewFileDelegate;
        public _IXSplitBroadcasterEvents_OnLiveStreamSelectedEventHandler m_OnLiveStreamSelectedDelegate;
        public _IXSplitBroadcasterEvents_OnBandwidthUsageEventHandler m_OnBandwidthUsageDelegate;
        public _IXSplitBroadcasterEvents_OnRTMPCmdRecvEventHandler m_OnRTMPCmdRecvDelegate;
        public _IXSplitBroadcasterEvents_OnFlashConfigEventHandler m_OnFlashConfigDelegate;
        public _IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler m_OnShowSourceSettingsDelegate;
        public _IXSplitBroadcasterEvents_OnSoundInputAbortEventHandler m_OnSoundInputAbortDelegate;
        public _IXSplitBroadcasterEvents_OnItemAddedEventHandler m_OnItemAddedDelegate;
        public _IXSplitBroadcasterEvents_OnItemRemovedEventHandler m_OnItemRemovedDelegate;
        public _IXSplitBroadcasterEvents_OnEventEventHandler m_OnEventDelegate;
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. A remove passes it back to
        /// Unadvise to drop exactly this registration.
        /// </summary>
        public int m_dwCookie;

        public void OnClose()
        {
            // The null check makes this callback a no-op for sinks subscribed to another event.
            // Example: with three handlers on three different events, the source calls OnClose on
            // all three sinks, but only the sink holding m_OnCloseDelegate runs anything.
            if (m_OnCloseDelegate != null) m_OnCloseDelegate();
        }

        public void OnShowSettings(string args)
        {
            // The args string goes to the handler exactly as the source sent it.
            if (m_OnShowSettingsDelegate != null) m_OnShowSettingsDelegate(args);
        }

        public void OnNewFile(string fileName, int type)
        {
            // fileName and type are passed through unchanged; nothing here interprets the type
            // value.
            if (m_OnNewFileDelegate != null) m_OnNewFileDelegate(fileName, type);
        }

        public void OnLiveStreamSelected(string streamName)
        {
            if (m_OnLiveStreamSelectedDelegate != null) m_OnLiveStreamSelectedDelegate(streamName);
        }

        public void OnBandwidthUsage(string channel, string usage, string info)
        {
            // All three strings go to the handler as received, with no parsing of usage or info.
            if (m_OnBandwidthUsageDelegate != null) m_OnBandwidthUsageDelegate(channel, usage, info);
        }

        public void OnRTMPCmdRecv(string channel, string command, string args)
        {
            // Channel, command and arguments are forwarded as strings, unparsed.
            if (m_OnRTMPCmdRecvDelegate != null) m_OnRTMPCmdRecvDelegate(channel, command, args);
        }

        public void OnFlashConfig(string name, string value)
        {
            if (m_OnFlashConfigDelegate != null) m_OnFlashConfigDelegate(name, value);
        }

        public void OnShowSourceSettings()
        {
            if (m_OnShowSourceSettingsDelegate != null) m_OnShowSourceSettingsDelegate();
        }

        public void OnSoundInputAbort(uint errorCode, string device)
        {
            // errorCode and device are passed on unchanged; nothing here interprets the error
            // code.
            if (m_OnSoundInputAbortDelegate != null) m_OnSoundInputAbortDelegate(errorCode, device);
        }

        public void OnItemAdded()
        {
            if (m_OnItemAddedDelegate != null) m_OnItemAddedDelegate();
        }

        public void OnItemRemoved()
        {
            if (m_OnItemRemovedDelegate != null) m_OnItemRemovedDelegate();
        }

        public void OnEvent(string name, string data, string extra)
        {
            // General-purpose callback: name, data and extra reach the handler as received.
            if (m_OnEventDelegate != null) m_OnEventDelegate(name, data, extra);
        }

        /// <summary>
        /// Internal, so only this assembly creates sinks. Every field starts at zero or null, and
        /// the provider sets the cookie and one delegate right after Advise.
        /// </summary>
        internal _IXSplitBroadcasterEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnCloseDelegate = null;
            m_OnShowSettingsDelegate = null;
            m_OnNewFileDelegate = null;
            m_OnLiveStreamSelectedDelegate = null;
            m_OnBandwidthUsageDelegate = null;
            m_OnRTMPCmdRecvDelegate = null;
            m_OnFlashConfigDelegate = null;
            m_OnShowSourceSettingsDelegate = null;
            m_OnSoundInputAbortDelegate = null;
            m_OnItemAddedDelegate = null;
            m_OnItemRemovedDelegate = null;
            m_OnEventDelegate = null;
        }
    }

    internal sealed partial class _IXSplitBroadcasterEvents_EventProvider : _IXSplitBroadcasterEvents_Event, System.IDisposable
    {
        /// <summary>
        /// The source object given to the constructor. Only Init uses it, to look up the connection
        /// point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sinks for every event kind share this list, in the order they were added. It is null
        /// until the first add and is set back to null when the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the event interface. Null means it has not been looked up yet or
        /// has been released; each add checks it to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point by the GUID of the event interface and starts an empty
        /// sink list. The add methods call it under the lock, and only while m_ConnectionPoint is
        /// null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
            System.Guid eventInterfaceId = typeof(_IXSplitBroadcasterEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out tmp);
            m_ConnectionPoint = tmp;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes a close handler: takes the lock, initializes on first use, advises a new sink
        /// and records it. Each call adds its own sink, so adding the same handler twice gives two
        /// sinks and two calls per close event.
        /// </summary>
        public void add_OnClose(_IXSplitBroadcasterEvents_OnCloseEventHandler handler)
        {
            // Locking the instance serializes adds and removes, so Init runs once and the list and
            // connection point never change under another caller. The finally releases the lock
            // even when Init or Advise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy setup; the first add of any event kind does it for all of them.
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                // Advise registers the sink with the COM source and returns its cookie. If Advise
                // throws, the sink never enters the list, so no remove will look for it.
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                // Only this delegate field is set, which makes the sink react to OnClose alone.
                eventSinkHelper.m_OnCloseDelegate = handler;
                // Recorded so a remove can later find the sink by delegate equality and recover
                // its cookie.
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes the first sink whose close delegate equals handler. A handler that was
        /// never added, or a call made before any add, changes nothing.
        /// </summary>
        public void remove_OnClose(_IXSplitBroadcasterEvents_OnCloseEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null before the first add and after the last remove, so the whole body is
                // skipped then.
                if (m_aEventSinkHelpers != null)
                {
                    // cnt counts sinks of every event kind before the removal, so cnt == 1 below
                    // means the list is now empty. Example: with one OnClose and one OnEvent sink,
                    // cnt is 2, and removing the close handler keeps the connection point;
                    // removing the OnEvent handler afterwards sees cnt 1 and releases it.
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        // Delegate Equals compares target and method, so a new delegate built from
                        // the same method on the same object matches the stored one. Sinks for
                        // other events have null here and are skipped.
                        if ((eventSinkHelper.m_OnCloseDelegate != null) && eventSinkHelper.m_OnCloseDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie saved by the add tells the connection point which
                            // registration to drop, so the source stops calling this sink.
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                // Releases the runtime-callable wrapper's reference to the
                                // connection point. Nulling both fields then lets the next add run
                                // Init again from scratch.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match, so a handler added twice needs two
                            // removes. Leaving here also keeps the loop from indexing past the
                            // list, since RemoveAt shortened it while cnt stayed fixed.
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_OnClose, but the handler goes into m_OnShowSettingsDelegate, so the
        /// new sink forwards only OnShowSettings.
        /// </summary>
        public void add_OnShowSettings(_IXSplitBroadcasterEvents_OnShowSettingsEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnShowSettingsDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Finds and unadvises the first sink whose settings delegate equals handler. It releases
        /// the connection point only if that sink was the last one of any kind.
        /// </summary>
        public void remove_OnShowSettings(_IXSplitBroadcasterEvents_OnShowSettingsEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnShowSettingsDelegate != null) && eventSinkHelper.m_OnShowSettingsDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a new-file handler on its own sink; lazy Init and the lock work as in the
        /// other adds.
        /// </summary>
        public void add_OnNewFile(_IXSplitBroadcasterEvents_OnNewFileEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnNewFileDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one new-file subscription by delegate equality; unmatched handlers are ignored.
        /// </summary>
        public void remove_OnNewFile(_IXSplitBroadcasterEvents_OnNewFileEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnNewFileDelegate != null) && eventSinkHelper.m_OnNewFileDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a stream-selection handler. The sink it creates forwards OnLiveStreamSelected and
        /// drops every other callback.
        /// </summary>
        public void add_OnLiveStreamSelected(_IXSplitBroadcasterEvents_OnLiveStreamSelectedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnLiveStreamSelectedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Drops the first matching stream-selection sink. The connection point survives while
        /// sinks for other events remain in the shared list.
        /// </summary>
        public void remove_OnLiveStreamSelected(_IXSplitBroadcasterEvents_OnLiveStreamSelectedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnLiveStreamSelectedDelegate != null) && eventSinkHelper.m_OnLiveStreamSelectedDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a bandwidth-usage handler. Every callback the source sends reaches this sink
        /// too, but only OnBandwidthUsage passes its three strings on.
        /// </summary>
        public void add_OnBandwidthUsage(_IXSplitBroadcasterEvents_OnBandwidthUsageEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnBandwidthUsageDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unadvises one bandwidth sink by cookie; a second identical handler, if added, stays
        /// subscribed.
        /// </summary>
        public void remove_OnBandwidthUsage(_IXSplitBroadcasterEvents_OnBandwidthUsageEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnBandwidthUsageDelegate != null) && eventSinkHelper.m_OnBandwidthUsageDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a handler for received commands on its own advised sink, with the cookie stored for
        /// removal.
        /// </summary>
        public void add_OnRTMPCmdRecv(_IXSplitBroadcasterEvents_OnRTMPCmdRecvEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnRTMPCmdRecvDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose command delegate equals handler, following the same cnt
        /// rule for releasing the connection point.
        /// </summary>
        public void remove_OnRTMPCmdRecv(_IXSplitBroadcasterEvents_OnRTMPCmdRecvEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnRTMPCmdRecvDelegate != null) && eventSinkHelper.m_OnRTMPCmdRecvDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a name/value configuration handler; only m_OnFlashConfigDelegate is set on
        /// the new sink.
        /// </summary>
        public void add_OnFlashConfig(_IXSplitBroadcasterEvents_OnFlashConfigEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnFlashConfigDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes one configuration handler; nothing happens if the list is null or has no
        /// match.
        /// </summary>
        public void remove_OnFlashConfig(_IXSplitBroadcasterEvents_OnFlashConfigEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnFlashConfigDelegate != null) && eventSinkHelper.m_OnFlashConfigDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a parameterless source-settings handler on its own sink.
        /// </summary>
        public void add_OnShowSourceSettings(_IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnShowSourceSettingsDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one source-settings subscription and unadvises its cookie.
        /// </summary>
        public void remove_OnShowSourceSettings(_IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnShowSourceSettingsDelegate != null) && eventSinkHelper.m_OnShowSourceSettingsDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a handler for sound-input aborts. The sink forwards the error code and device
        /// string as received.
        /// </summary>
        public void add_OnSoundInputAbort(_IXSplitBroadcasterEvents_OnSoundInputAbortEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnSoundInputAbortDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first matching sound-input sink. The connection point is released only when
        /// cnt was 1 before the removal.
        /// </summary>
        public void remove_OnSoundInputAbort(_IXSplitBroadcasterEvents_OnSoundInputAbortEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnSoundInputAbortDelegate != null) && eventSinkHelper.m_OnSoundInputAbortDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a parameterless item-added handler on its own sink.
        /// </summary>
        public void add_OnItemAdded(_IXSplitBroadcasterEvents_OnItemAddedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnItemAddedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one item-added subscription by delegate equality.
        /// </summary>
        public void remove_OnItemAdded(_IXSplitBroadcasterEvents_OnItemAddedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnItemAddedDelegate != null) && eventSinkHelper.m_OnItemAddedDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a parameterless item-removed handler on its own sink.
        /// </summary>
        public void add_OnItemRemoved(_IXSplitBroadcasterEvents_OnItemRemovedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnItemRemovedDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one item-removed subscription. As elsewhere, the loop stops after the first
        /// match.
        /// </summary>
        public void remove_OnItemRemoved(_IXSplitBroadcasterEvents_OnItemRemovedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnItemRemovedDelegate != null) && eventSinkHelper.m_OnItemRemovedDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes a handler for the three-string general callback on its own sink.
        /// </summary>
        public void add_OnEvent(_IXSplitBroadcasterEvents_OnEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = new _IXSplitBroadcasterEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
                eventSinkHelper.m_dwCookie = dwCookie;
                eventSinkHelper.m_OnEventDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes one OnEvent subscription. If it was the last sink of any kind, the connection
        /// point is released and the state reset.
        /// </summary>
        public void remove_OnEvent(_IXSplitBroadcasterEvents_OnEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        _IXSplitBroadcasterEvents_SinkHelper eventSinkHelper = (_IXSplitBroadcasterEvents_SinkHelper) m_aEventSinkHelpers[i];
                        if ((eventSinkHelper.m_OnEventDelegate != null) && eventSinkHelper.m_OnEventDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (cnt == 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Only stores the source object; no COM call happens here, so the connection point is
        /// looked up when the first handler is added.
        /// </summary>
        public _IXSplitBroadcasterEvents_EventProvider(System.Object container)
        {
            // The cast throws InvalidCastException if container does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;

        }

        /// <summary>
        /// Lets callers end the subscriptions with a using block or an explicit call instead of
        /// waiting for the garbage collector.
        /// </summary>
        public void Dispose()
        {
            // Runs Finalize directly, so its cleanup happens now rather than on the finalizer
            // thread.
            Finalize();
            // Tells the GC not to finalize this instance, so that cleanup does not run a second
            // time.
            System.GC.SuppressFinalize(this);
        }
    }
}
