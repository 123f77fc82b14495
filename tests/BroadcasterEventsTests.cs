/*
 * Checks that the runtime's COM event provider for the broadcaster event interface delivers calls
 * from the stub Broadcaster to .NET delegates and manages the broadcaster's connections. Events()
 * builds that provider with the broadcaster as its source. Each test registers handlers through
 * the provider's add_ and remove_ methods, fires sink methods through broadcaster.Notify, and then
 * checks what the handlers recorded and the value of broadcaster.Connections.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Stubs;
using XSplitBroadcasterLib;
using Xunit;

public class BroadcasterEventsTests
{
    private readonly Broadcaster broadcaster = new Broadcaster();

    // The provider as the runtime's COM event support creates it for a component.
    private _IXSplitBroadcasterEvents_Event Events()
    {
        var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IXSplitBroadcasterEvents_Event), typeof(ComEventInterfaceAttribute));
        // The provider type comes from the interface's ComEventInterfaceAttribute, and the
        // broadcaster is passed as its only constructor argument.
        return (_IXSplitBroadcasterEvents_Event)Activator.CreateInstance(attribute.EventProvider, broadcaster);
    }

    [Fact]
    public void NotificationsReachOnlyHandlersOfTheirKind()
    {
        var events = Events();
        var files = new List<string>();
        var usages = new List<string>();
        events.add_OnNewFile((name, type) => files.Add(name + ":" + type));
        events.add_OnBandwidthUsage((channel, usage, info) => usages.Add(channel + "," + usage + "," + info));

        broadcaster.Notify(sink => sink.OnNewFile("record.flv", 2));
        broadcaster.Notify(sink => sink.OnBandwidthUsage("main", "512", "kbps"));
        // No OnClose handler is registered here, so this notification must reach neither list and
        // must not throw.
        broadcaster.Notify(sink => sink.OnClose());

        Assert.Equal(new[] { "record.flv:2" }, files);
        Assert.Equal(new[] { "main,512,kbps" }, usages);
    }

    [Fact]
    public void RemovedHandlerStopsReceiving()
    {
        var events = Events();
        var received = new List<string>();
        _IXSplitBroadcasterEvents_OnCloseEventHandler first = () => received.Add("first");
        _IXSplitBroadcasterEvents_OnCloseEventHandler second = () => received.Add("second");
        events.add_OnClose(first);
        events.add_OnClose(second);

        // After two adds and one remove, only the second delegate should still run.
        events.remove_OnClose(first);
        broadcaster.Notify(sink => sink.OnClose());

        Assert.Equal(new[] { "second" }, received);
        // One handler is left, and it must still hold exactly one connection on the broadcaster.
        Assert.Equal(1, broadcaster.Connections);
    }

    [Fact]
    public void DisposeUnadvisesEverySink()
    {
        var events = Events();
        events.add_OnItemAdded(() => { });
        events.add_OnEvent((name, data, extra) => { });
        events.add_OnSoundInputAbort((code, device) => { });

        ((IDisposable)events).Dispose();

        // Three handlers of three different kinds were added, and disposing the provider must drop
        // every one of their connections.
        Assert.Equal(0, broadcaster.Connections);
    }
}
