/*
 * Holds disposable helpers that own native memory and release it on Dispose. The two string
 * marshalers copy a managed string into unmanaged memory in their constructor and write the
 * address through the caller's char** pointer. That pointer is valid only until Dispose frees the
 * block. NativeBuffer releases its pointer through NativeMethods.FreeMemory.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal class NativeBuffer : global::msclr.interop.context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		unsafe void FreeBuffer()
		{
			NativeMethods.FreeMemory(_ptr);
		}

		unsafe void FinalizeBuffer()
		{
			NativeMethods.FreeMemory(_ptr);
		}

		[HandleProcessCorruptedStateExceptions]
		unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches free the same pointer through NativeMethods.FreeMemory.
			if (disposing)
			{
				FreeBuffer();
			}
			else
			{
				FinalizeBuffer();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	internal class UnicodeStringMarshaler : global::msclr.interop.context_node_base, IDisposable
	{
		private IntPtr _ip;

		/// <summary>
		/// Allocates a null-terminated UTF-16 copy with StringToHGlobalUni; a null string gives
		/// IntPtr.Zero and a null *_to_object.
		/// </summary>
		public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
		{
			this._ip = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char*)this._ip.ToPointer();
		}

		// Summary:
		//     Performs cleanup for this marshaling context.
		private void Cleanup()
		{
			FreeNativeString();
		}

		private void FreeNativeString()
		{
			// The zero check and the reset to IntPtr.Zero make a second Dispose call do nothing.
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(_ip);
				_ip = IntPtr.Zero;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FreeNativeString();
			}
			else
			{
				FreeNativeString();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	internal class BstrStringMarshaler : global::msclr.interop.context_node_base, IDisposable
	{
		private IntPtr _ip;

		public unsafe BstrStringMarshaler(char** _to_object, string from)
		{
			this._ip = System.Runtime.InteropServices.Marshal.StringToBSTR(from);
			*_to_object = (char*)this._ip.ToPointer();
		}

		// Summary:
		//     Performs cleanup for this marshaling context.
		private void Cleanup()
		{
			FreeBstr();
		}

		private void FreeBstr()
		{
			if (_ip != IntPtr.Zero)
			{
				// FreeBSTR has to match the StringToBSTR allocation; FreeHGlobal would release the
				// block through the wrong allocator.
				Marshal.FreeBSTR(_ip);
				_ip = IntPtr.Zero;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FreeBstr();
			}
			else
			{
				FreeBstr();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
