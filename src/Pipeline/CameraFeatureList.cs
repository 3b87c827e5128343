/*
 * Holds one camera's feature flags and integer limits in a form that can be passed to native code.
 * Each bool is marshaled as a four-byte Win32 BOOL. Two values are compared field by field through
 * the == and != operators. The hash is built from the integer fields alone.
 */
using System.Runtime.InteropServices;

namespace Pipeline
{
	/// <summary>
	/// A C# struct without a StructLayout attribute is laid out sequentially, so the field order
	/// here is the native layout; reordering or inserting fields changes what native code reads.
	/// </summary>
	public struct CameraFeatureList
	{
		/// <summary>
		/// UnmanagedType.Bool makes this a four-byte value on the native side, where any nonzero
		/// value marshals to true.
		/// </summary>
		[MarshalAs(UnmanagedType.Bool)]
		public bool Rail;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Flip;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Speed;

		public int SpeedMin;

		public int SpeedMax;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Focus;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Iris;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Pan;

		[MarshalAs(UnmanagedType.Bool)]
		public bool QuickView;

		public int QuickViewMin;

		public int QuickViewMax;

		[MarshalAs(UnmanagedType.Bool)]
		public bool QuickViewDefine;

		[MarshalAs(UnmanagedType.Bool)]
		public bool QuickViewModify;

		[MarshalAs(UnmanagedType.Bool)]
		public bool QuickViewOnDemand;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Pattern;

		[MarshalAs(UnmanagedType.Bool)]
		public bool PatternRepeat;

		public int PatternMin;

		public int PatternMax;

		[MarshalAs(UnmanagedType.Bool)]
		public bool PatternDefine;

		[MarshalAs(UnmanagedType.Bool)]
		public bool PatternOnDemand;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Sequence;

		[MarshalAs(UnmanagedType.Bool)]
		public bool SequenceDefine;

		[MarshalAs(UnmanagedType.Bool)]
		public bool SequenceOnDemand;

		public int SequenceMin;

		public int SequenceMax;

		public int SequenceMinDwell;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Tilt;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Alarm;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Zoom;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Serial;

		[MarshalAs(UnmanagedType.Bool)]
		public bool ConfigUI;

		[MarshalAs(UnmanagedType.Bool)]
		public bool ReFocus;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AutoFocus;

		[MarshalAs(UnmanagedType.Bool)]
		public bool AutoIris;

		/// <summary>
		/// Adds the nine int fields and ignores every bool, so lists that differ only in flags get
		/// the same hash; for example, SpeedMin 1, SpeedMax 10 and the rest 0 gives 11. Equal lists
		/// still hash alike, and the sum wraps on overflow in the default unchecked context.
		/// </summary>
		public override int GetHashCode()
		{
			return SequenceMinDwell + SequenceMax + SequenceMin + PatternMax + PatternMin + QuickViewMax + QuickViewMin + SpeedMax + SpeedMin;
		}

		/// <summary>
		/// U1 applies only when this operator is called through native marshaling, where it returns
		/// a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CameraFeatureList lhs, CameraFeatureList rhs)
		{
			// Compares all 34 fields and stops at the first mismatch; a field added to the struct
			// must also be added here and, if it is an int, to GetHashCode.
			return (lhs.Rail == rhs.Rail && 
				lhs.Flip == rhs.Flip &&
				lhs.Speed == rhs.Speed &&
				lhs.SpeedMin == rhs.SpeedMin &&
				lhs.SpeedMax == rhs.SpeedMax &&
				lhs.Focus == rhs.Focus &&
				lhs.Iris == rhs.Iris &&
				lhs.Pan == rhs.Pan &&
				lhs.QuickView == rhs.QuickView &&
				lhs.QuickViewMin == rhs.QuickViewMin &&
				lhs.QuickViewMax == rhs.QuickViewMax &&
				lhs.QuickViewDefine == rhs.QuickViewDefine &&
				lhs.QuickViewModify == rhs.QuickViewModify &&
				lhs.QuickViewOnDemand == rhs.QuickViewOnDemand &&
				lhs.Pattern == rhs.Pattern &&
				lhs.PatternRepeat == rhs.PatternRepeat &&
				lhs.PatternMin == rhs.PatternMin &&
				lhs.PatternMax == rhs.PatternMax &&
				lhs.PatternDefine == rhs.PatternDefine &&
				lhs.PatternOnDemand == rhs.PatternOnDemand &&
				lhs.Sequence == rhs.Sequence &&
				lhs.SequenceDefine == rhs.SequenceDefine &&
				lhs.SequenceOnDemand == rhs.SequenceOnDemand &&
				lhs.SequenceMin == rhs.SequenceMin &&
				lhs.SequenceMax == rhs.SequenceMax &&
				lhs.SequenceMinDwell == rhs.SequenceMinDwell &&
				lhs.Tilt == rhs.Tilt &&
				lhs.Alarm == rhs.Alarm &&
				lhs.Zoom == rhs.Zoom &&
				lhs.Serial == rhs.Serial &&
				lhs.ConfigUI == rhs.ConfigUI &&
				lhs.ReFocus == rhs.ReFocus &&
				lhs.AutoFocus == rhs.AutoFocus &&
				lhs.AutoIris == rhs.AutoIris);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CameraFeatureList lhs, CameraFeatureList rhs)
		{
			// Written as the negation of == so the two operators cannot disagree.
			return !(lhs == rhs);
		}
	}
}
