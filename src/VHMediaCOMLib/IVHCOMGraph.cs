/*
 * Declares an embedded COM interface for a graph object, adding a dialog call on top of the
 * property map it inherits.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VHMediaCOMLib;

[Guid("02A7052F-505C-430B-9DB1-DAE057FF1835")]
[ComImport]
[TypeIdentifier]
public interface IVHCOMGraph : IVHCOMPropertyMap
{
	/// <summary>
	/// The second argument is marshalled as a 64-bit integer, whatever the bitness of the process.
	/// </summary>
	[DispId(8)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void ShowDialog([In][MarshalAs(UnmanagedType.BStr)] string bstrId, [In] long wnd);
}
