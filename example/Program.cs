/*
 * Demonstrates two pipeline types: three camera feature lists compared by ==, != and hash, then a
 * native value filled with known bytes, copied, destroyed and printed in hex after each step.
 */
using System;
using Pipeline;
using std;

namespace Example
{
	internal static class Program
	{
		static unsafe string Bytes(NativeCppValue* value)
		{
			return Convert.ToHexString(new ReadOnlySpan<byte>(value, sizeof(NativeCppValue)));
		}

		static unsafe void Main()
		{
			var camera = new CameraFeatureList { Pan = true, Tilt = true, Zoom = true, SpeedMin = 1, SpeedMax = 64 };
			var same = camera;
			var slower = camera;
			slower.SpeedMax = 32;
			Console.WriteLine($"camera == same: {camera == same}, camera != same: {camera != same}");
			Console.WriteLine($"camera == slower: {camera == slower}, camera != slower: {camera != slower}");
			Console.WriteLine($"hashes: camera {camera.GetHashCode()}, same {same.GetHashCode()}, slower {slower.GetHashCode()}");

			NativeCppValue source, destination;
			// Bytes 1, 2, 3 and so on make every position distinct, so the hex shows any skipped
			// or shifted byte.
			byte* bytes = (byte*)&source;
			for (int i = 0; i < sizeof(NativeCppValue); i++)
				bytes[i] = (byte)(i + 1);
			NativeCppValue.CopyValue(&destination, &source);
			Console.WriteLine($"copied:    {Bytes(&destination)}");
			NativeCppValue.DestroyValue(&destination);
			Console.WriteLine($"destroyed: {Bytes(&destination)}");
		}
	}
}
