/*
 * Declares a parameterless event handler for the show-source-settings event, made type-equivalent
 * across assemblies by its TypeIdentifier scope and name.
 */
using System.Runtime.InteropServices;

namespace XSplitBroadcasterLib;

[TypeIdentifier("447d4ab1-dbd1-4c73-b136-39004e31c0e5", "XSplitBroadcasterLib._IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler")]
public delegate void _IXSplitBroadcasterEvents_OnShowSourceSettingsEventHandler();
