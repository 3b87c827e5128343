/*
 * Checks with xUnit that camera feature lists compare and hash by their fields, that both native
 * value types copy all bytes and clear them when destroyed, and that the string marshalers and
 * native buffer hand out and release native memory as expected.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using msclr.interop;
using Pipeline;
using std;
using Xunit;

namespace Pipeline.Tests
{
	public class CameraFeatureListTests
	{
		static readonly FieldInfo[] Fields = typeof(CameraFeatureList).GetFields();

		/// <summary>
		/// Gives every bool field true and every other field the next int from 1, so non-bool
		/// fields must take int or SetValue throws.
		/// </summary>
		static CameraFeatureList Filled()
		{
			object list = new CameraFeatureList();
			int next = 1;
			foreach (var field in Fields)
				field.SetValue(list, field.FieldType == typeof(bool) ? (object)true : next++);
			return (CameraFeatureList)list;
		}

		[Fact]
		public void EqualListsCompareEqualAndHashToTheSumOfTheirInts()
		{
			CameraFeatureList lhs = Filled(), rhs = Filled();
			Assert.True(lhs == rhs);
			Assert.False(lhs != rhs);
			// The expected 45 is the sum of the ints Filled gives, 1 to 9.
			Assert.Equal(1 + 2 + 3 + 4 + 5 + 6 + 7 + 8 + 9, lhs.GetHashCode());
			Assert.Equal(lhs.GetHashCode(), rhs.GetHashCode());
		}

		[Fact]
		public void ListsThatDifferInAnySingleFieldAreUnequal()
		{
			// Fails when a field is added or removed, so the loop below covers each field.
			Assert.Equal(34, Fields.Length);
			var original = Filled();
			foreach (var field in Fields)
			{
				// Boxing original afresh each pass means SetValue alters only the copy, so exactly
				// one field differs.
				object changed = original;
				field.SetValue(changed, field.FieldType == typeof(bool) ? (object)false : -1);
				Assert.False(original == (CameraFeatureList)changed, field.Name);
				Assert.True(original != (CameraFeatureList)changed, field.Name);
			}
		}
	}

	public unsafe class NativeValueTests
	{
		delegate void Copy(byte* destination, byte* source);
		delegate void Destroy(byte* value);

		static void CopiesAllBytesThenClearsThem(Copy copy, Destroy destroy)
		{
			// Source holds 1 to 24 and destination zeros, so both the copy and the clearing are
			// visible.
			byte* source = stackalloc byte[0x18];
			byte* destination = stackalloc byte[0x18];
			for (int i = 0; i < 0x18; i++)
			{
				source[i] = (byte)(i + 1);
				destination[i] = 0;
			}
			copy(destination, source);
			Assert.Equal(new Span<byte>(source, 0x18).ToArray(), new Span<byte>(destination, 0x18).ToArray());
			destroy(destination);
			Assert.All(new Span<byte>(destination, 0x18).ToArray(), b => Assert.Equal(0, b));
		}

		[Fact]
		public void NativeCppValueIsCopiedWholeAndDestroyed()
		{
			CopiesAllBytesThenClearsThem(
				(d, s) => NativeCppValue.CopyValue((NativeCppValue*)d, (NativeCppValue*)s),
				v => NativeCppValue.DestroyValue((NativeCppValue*)v));
		}

		[Fact]
		public void NativeCppValueInternalIsCopiedWholeAndDestroyed()
		{
			CopiesAllBytesThenClearsThem(
				(d, s) => NativeCppValueInternal.CopyValue((NativeCppValueInternal*)d, (NativeCppValueInternal*)s),
				v => NativeCppValueInternal.DestroyValue((NativeCppValueInternal*)v));
		}
	}

	public unsafe class InteropTests
	{
		[Fact]
		public void UnicodeStringMarshalerGivesANulTerminatedUtf16Copy()
		{
			char* native;
			using (new UnicodeStringMarshaler(&native, "Pan Tilt"))
			{
				Assert.Equal("Pan Tilt", new string(native));
				// Eight characters, so index 8 holds the terminator.
				Assert.Equal('\0', native[8]);
			}
		}

		[Fact]
		public void BstrStringMarshalerGivesALengthPrefixedBstr()
		{
			char* native;
			using (new BstrStringMarshaler(&native, "Zoom"))
			{
				// A BSTR keeps its byte length just before the characters: four UTF-16 chars make
				// 8.
				Assert.Equal(8, ((int*)native)[-1]);
				Assert.Equal("Zoom", Marshal.PtrToStringBSTR((IntPtr)native));
			}
		}

		[Fact]
		public void NullStringsGiveNullPointersAndDisposeQuietly()
		{
			// Starting at 1 shows the marshalers actually wrote null.
			char* unicode = (char*)1, bstr = (char*)1;
			new UnicodeStringMarshaler(&unicode, null).Dispose();
			new BstrStringMarshaler(&bstr, null).Dispose();
			Assert.True(unicode == null);
			Assert.True(bstr == null);
		}

		/// <summary>
		/// No asserts: passes if neither second Dispose throws.
		/// </summary>
		[Fact]
		public void MarshalersFreeTheirStringOnceWhenDisposedTwice()
		{
			char* native;
			var unicode = new UnicodeStringMarshaler(&native, "Pan Tilt");
			var bstr = new BstrStringMarshaler(&native, "Zoom");
			unicode.Dispose();
			unicode.Dispose();
			bstr.Dispose();
			bstr.Dispose();
		}

		[Fact]
		public void NativeBufferDisposesItsEmptyBuffer()
		{
			Assert.Null(Record.Exception(() => new NativeBuffer().Dispose()));
		}
	}
}
