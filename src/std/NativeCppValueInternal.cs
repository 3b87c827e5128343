/*
 * An internal 24-byte (0x18) native C++ value, handled like NativeCppValue. Native calls of its
 * own copy and destroy it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 0x18)]
	[UnsafeValueType]
	[NativeCppClass]
	internal struct NativeCppValueInternal
	{
		public static unsafe void CopyValue(NativeCppValueInternal* destination, NativeCppValueInternal* source)
		{
			NativeMethods.CopyNativeValueInternal(destination, source);
		}

		/// <summary>
		/// Runs native destruction on the value in place; the 24 bytes should not be used again
		/// until something is copied into them.
		/// </summary>
		public static unsafe void DestroyValue(NativeCppValueInternal* value)
		{
			NativeMethods.DestroyNativeValueInternal(value);
		}
	}
}
