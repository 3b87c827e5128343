/*
 * Fixes a 24-byte (0x18) native C++ value whose bytes are never touched in C#. Copying and
 * destruction are done by native calls.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 0x18)]
	[NativeCppClass]
	[UnsafeValueType]
	public struct NativeCppValue
	{
		/// <summary>
		/// Goes through native code so the C++ copy logic runs instead of a bitwise struct copy.
		/// </summary>
		public static unsafe void CopyValue(NativeCppValue* destination, NativeCppValue* source)
		{
			NativeMethods.CopyNativeValue(destination, source);
		}

		public static unsafe void DestroyValue(NativeCppValue* value)
		{
			NativeMethods.DestroyNativeValue(value);
		}
	}
}
