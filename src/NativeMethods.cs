using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The bridge to the native side of the interop layer. There is no native library behind it:
// it does that side's work in C#.
internal static class NativeMethods
{
	public static unsafe void FreeMemory(void* memory)
	{
		// Marshal.FreeHGlobal frees nothing for a null pointer.
		Marshal.FreeHGlobal((System.IntPtr)memory);
	}

	public static unsafe void CopyNativeValue(std.NativeCppValue* destination, std.NativeCppValue* source)
	{
		// The length is the full struct size, so both pointers must cover that many bytes.
		Unsafe.CopyBlock(destination, source, (uint)sizeof(std.NativeCppValue));
	}

	/// <summary>
	/// Destroying only zeroes every byte. Nothing is freed, so memory a value points to stays
	/// allocated.
	/// </summary>
	public static unsafe void DestroyNativeValue(std.NativeCppValue* value)
	{
		Unsafe.InitBlock(value, 0, (uint)sizeof(std.NativeCppValue));
	}

	public static unsafe void CopyNativeValueInternal(std.NativeCppValueInternal* destination, std.NativeCppValueInternal* source)
	{
		Unsafe.CopyBlock(destination, source, (uint)sizeof(std.NativeCppValueInternal));
	}

	public static unsafe void DestroyNativeValueInternal(std.NativeCppValueInternal* value)
	{
		Unsafe.InitBlock(value, 0, (uint)sizeof(std.NativeCppValueInternal));
	}
}
