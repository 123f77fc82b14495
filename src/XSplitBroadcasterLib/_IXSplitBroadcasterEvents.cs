/*
 * Describes the component's outgoing notifications in three forms: the dispatch interface a sink
 * implements to receive them, the add and remove pairs an event provider offers, and delegate
 * types whose parameters match the sink methods. ComEventInterface ties the pairs to that dispatch
 * interface and to the provider class, so managed code can subscribe a delegate instead of
 * implementing the sink. Notifications arrive through IDispatch Invoke, so the DispId numbers, not
 * the order of declaration, pick the method.
 */
namespace XSplitBroadcasterLib {
    /// <summary>
    /// The outgoing event interface of the broadcaster component, as the sink implements it. The
    /// component's own DispId numbering is not known here, so the methods are numbered in the order
    /// the sink declares them.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67D92FAE-5394-4AE8-979E-E7A3CF62B3C9")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComImport()]
    public interface _IXSplitBroadcasterEvents {
        /// <summary>
        /// Changing a number here rebinds that notification to another method or leaves it without
        /// one; the argument types must also match what the component sends.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void OnClose();
        /// <summary>
        /// String arguments arrive converted from BSTR, and a null BSTR gives a null string rather
        /// than "".
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        void OnShowSettings(string args);
        [System.Runtime.InteropServices.DispId(3)]
        void OnNewFile(string fileName, int type);
        [System.Runtime.InteropServices.DispId(4)]
        void OnLiveStreamSelected(string streamName);
        [System.Runtime.InteropServices.DispId(5)]
        void OnBandwidthUsage(string channel, string usage, string info);
        [System.Runtime.InteropServices.DispId(6)]
        void OnRTMPCmdRecv(string channel, string command, string args);
        [System.Runtime.InteropServices.DispId(7)]
        void OnFlashConfig(string name, string value);
        [System.Runtime.InteropServices.DispId(8)]
        void OnShowSourceSettings();
        /// <summary>
        /// errorCode is unsigned, so a value with the top bit set, such as 0x80000000, arrives as
        /// 2147483648 and not as a negative number.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        void OnSoundInputAbort(uint errorCode, string device);
        [System.Runtime.InteropServices.DispId(10)]
        void OnItemAdded();
        [System.Runtime.InteropServices.DispId(11)]
        void OnItemRemoved();
        [System.Runtime.InteropServices.DispId(12)]
        void OnEvent(string name, string data, string extra);
    }

    /// <summary>
    /// The add/remove pairs the event provider implements, one pair per event. The runtime's COM
    /// event support finds the provider for the component through this attribute.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_IXSplitBroadcasterEvents), typeof(_IXSplitBroadcasterEvents_EventProvider))]
    public interface _IXSplitBroadcasterEvents_Event {
        /// <summary>
        /// The add and remove methods of a pair take the same delegate type, whose parameters
        /// repeat those of the sink method with the same name.
        /// </summary>
        void add_OnClose(_IXSplitBroadcasterEvents_OnCloseEventHandler handler);
        void remove_OnClose(_IXSplitBroadcasterEvents_OnCloseEventHandler handler);
        void add_OnShowSettings(_IXSplitBroadcasterEvents_OnShowSettingsEventHandler handler);
        void remove_OnShowSettings(_IXSplitBroadcasterEvents_OnShowSettingsEventHandler handler);
        void add_OnNewFile(_IXSplitBroadcasterEvents_OnNewFileEventHandler handler);
        void remove_OnNewFile(_IXSplitBroadcasterEvents_OnNewFileEventHandler handler);
        void add_OnLiveStreamSelected(_IXSplitBroadcasterEvents_OnLiveStreamSelectedEventHandler handler);
        void remove_OnLiveStreamSelected(_IXSplitBroadcasterEvents_OnLiveStreamSelectedEventHandler handler);
        void add_OnBandwidthUsage(_IXSplitBroadcasterEvents_OnBandwidthUsageEventHandler handler);
        void remove_OnBandwidthUsage(_IXSplitBroadcasterEvents_OnBandwidthUsageEventHandler handler);
        void add_OnRTMPCmdRecv(_IXSplitBroadcasterEvents_OnRTMPCmdRecvEventHandler handler);
        void remove_OnRTMPCmdRecv(_IXSplitBroadcasterEvents_OnRTMPCmdRecvEventHandler handler);
        void add_OnFlashConfig(_IXSplitBroadcasterEvents_OnFlashConfigEventHandler handler);
        void remove_OnFlashConfig(_IXSplitBroadcasterEvents_OnFlashConfigEventHandler handler);
        void add_OnShowSourceSettings(_IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler handler);
        void remove_OnShowSourceSettings(_IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler handler);
        void add_OnSoundInputAbort(_IXSplitBroadcasterEvents_OnSoundInputAbortEventHandler handler);
        void remove_OnSoundInputAbort(_IXSplitBroadcasterEvents_OnSoundInputAbortEventHandler handler);
        void add_OnItemAdded(_IXSplitBroadcasterEvents_OnItemAddedEventHandler handler);
        void remove_OnItemAdded(_IXSplitBroadcasterEvents_OnItemAddedEventHandler handler);
        void add_OnItemRemoved(_IXSplitBroadcasterEvents_OnItemRemovedEventHandler handler);
        void remove_OnItemRemoved(_IXSplitBroadcasterEvents_OnItemRemovedEventHandler handler);
        void add_OnEvent(_IXSplitBroadcasterEvents_OnEventEventHandler handler);
        void remove_OnEvent(_IXSplitBroadcasterEvents_OnEventEventHandler handler);
    }

    /// <summary>
    /// Each delegate's parameters repeat those of its sink method one for one, so a change to a
    /// notification's signature has to be made both in the sink interface and here.
    /// </summary>
    public delegate void _IXSplitBroadcasterEvents_OnCloseEventHandler();
    public delegate void _IXSplitBroadcasterEvents_OnShowSettingsEventHandler(string args);
    public delegate void _IXSplitBroadcasterEvents_OnNewFileEventHandler(string fileName, int type);
    public delegate void _IXSplitBroadcasterEvents_OnLiveStreamSelectedEventHandler(string streamName);
    public delegate void _IXSplitBroadcasterEvents_OnBandwidthUsageEventHandler(string channel, string usage, string info);
    public delegate void _IXSplitBroadcasterEvents_OnRTMPCmdRecvEventHandler(string channel, string command, string args);
    public delegate void _IXSplitBroadcasterEvents_OnFlashConfigEventHandler(string name, string value);
    /// <summary>
    /// Takes uint to match OnSoundInputAbort; a handler declared with int cannot bind to this type.
    /// </summary>
    public delegate void _IXSplitBroadcasterEvents_OnSoundInputAbortEventHandler(uint errorCode, string device);
    public delegate void _IXSplitBroadcasterEvents_OnItemAddedEventHandler();
    public delegate void _IXSplitBroadcasterEvents_OnItemRemovedEventHandler();
    public delegate void _IXSplitBroadcasterEvents_OnEventEventHandler(string name, string data, string extra);
}
