/*
 * Declares the COM interface for a video item, which exposes only a string-keyed property bag that
 * is read and written through one indexer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XSplitBroadcasterLib;

[Guid("6598E8C6-CE22-45D7-B592-41BB55A9C5E3")]
[ComImport]
[TypeIdentifier]
public interface IXSplitBroadcasterVideoItem
{
	/// <summary>
	/// Both accessors use DispId 1 and marshal keys and values as BSTRs.
	/// </summary>
	[IndexerName("Property")]
	[DispId(1)]
	string this[[In][MarshalAs(UnmanagedType.BStr)] string prop]
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}
}
