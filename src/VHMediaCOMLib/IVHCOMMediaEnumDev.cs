/*
 * Declares a read-only COM view of one enumerated media device, exposing two string properties
 * that are each fetched through their own DispId.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VHMediaCOMLib;

[Guid("39175EB4-6C59-4FA4-ADE1-FFD8EB133DA4")]
[ComImport]
[TypeIdentifier]
public interface IVHCOMMediaEnumDev
{
	/// <summary>
	/// The property and its getter carry the same DispId, so late-bound IDispatch callers reach the
	/// same member.
	/// </summary>
	[DispId(1)]
	string DevName
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	[DispId(2)]
	string DevDispID
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}
}
