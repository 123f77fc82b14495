/*
 * Declares the embedded COM interface of the broadcaster: a string-keyed property bag, a
 * named-function call that takes its arguments as a single string, and a video item returned as a
 * raw IUnknown.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XSplitBroadcasterLib;

[Guid("6778ACA2-78C1-4BAF-88A2-3C738919200E")]
[ComImport]
[TypeIdentifier]
public partial interface IXSplitBroadcaster
{
	/// <summary>
	/// IndexerName makes this C# indexer appear to COM as a parameterized property named Property,
	/// and get and put share DispId 5.
	/// </summary>
	[IndexerName("Property")]
	[DispId(5)]
	string this[[In][MarshalAs(UnmanagedType.BStr)] string prop]
	{
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.BStr)]
		set;
	}

	[DispId(6)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void CallFunc([In][MarshalAs(UnmanagedType.BStr)] string func, [In][MarshalAs(UnmanagedType.BStr)] string args);

	/// <summary>
	/// Callers must cast this object to a concrete interface, which triggers QueryInterface and
	/// throws InvalidCastException if that interface is unsupported.
	/// </summary>
	[DispId(7)]
	object VideoItem
	{
		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		get;
	}
}
