/*
 * Reads big-endian integers and floating-point values from byte arrays, and byte-swaps values
 * already in memory, whatever the host's byte order. Each conversion writes the source bytes into
 * an explicit-layout struct whose numeric fields overlap the same storage, then reads the
 * overlapping numeric field. The bytes go in reversed on little-endian hosts and as they are on
 * big-endian ones. Unsigned overloads reuse the signed ones by casting the bits, and the
 * single-value overloads go through BitConverter.GetBytes.
 */
using System;
using System.Runtime.InteropServices;

namespace AlbeTix.Misc
{
	public class BxBigEndian
	{
		/// <summary>
		/// Byte0 and Byte1 share storage with the 16-bit fields, so placing the bytes in host
		/// memory order rebuilds the number without shifting; Byte32 and Byte64 apply the same
		/// overlay to four and eight bytes.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		private struct Byte16
		{
			[FieldOffset(0)]
			public short Int16;
			[FieldOffset(0)]
			public ushort UInt16;
			[FieldOffset(0)]
			public byte Byte0;
			[FieldOffset(1)]
			public byte Byte1;
		}

		[StructLayout(LayoutKind.Explicit)]
		private struct Byte32
		{
			[FieldOffset(0)]
			public int Int32;
			[FieldOffset(0)]
			public uint UInt32;
			[FieldOffset(0)]
			public float Single;
			[FieldOffset(0)]
			public byte Byte0;
			[FieldOffset(1)]
			public byte Byte1;
			[FieldOffset(2)]
			public byte Byte2;
			[FieldOffset(3)]
			public byte Byte3;
		}

		[StructLayout(LayoutKind.Explicit)]
		private struct Byte64
		{
			[FieldOffset(0)]
			public long Int64;
			[FieldOffset(0)]
			public ulong UInt64;
			[FieldOffset(0)]
			public double Double;
			[FieldOffset(0)]
			public byte Byte0;
			[FieldOffset(1)]
			public byte Byte1;
			[FieldOffset(2)]
			public byte Byte2;
			[FieldOffset(3)]
			public byte Byte3;
			[FieldOffset(4)]
			public byte Byte4;
			[FieldOffset(5)]
			public byte Byte5;
			[FieldOffset(6)]
			public byte Byte6;
			[FieldOffset(7)]
			public byte Byte7;
		}

		public static short ToInt16(byte[] value, int startIndex)
		{
			Byte16 u;
			u.UInt16 = 0;
			// The compiler's definite-assignment check tracks each field separately and does not
			// see that the byte fields overlap, so the field that is returned is assigned first;
			// the byte writes below then overwrite that storage.
			u.Int16 = 0;
			// On a little-endian host the bytes are stored reversed. Example: value {0x12, 0x34}
			// puts 0x34 in Byte0 and 0x12 in Byte1, which read back as 0x1234 (4660). startIndex +
			// 1 must lie inside the array, or an IndexOutOfRangeException is thrown.
			if (BitConverter.IsLittleEndian)
			{
				u.Byte0 = value[startIndex + 1];
				u.Byte1 = value[startIndex + 0];
			}
			else
			{
				u.Byte0 = value[startIndex + 0];
				u.Byte1 = value[startIndex + 1];
			}
			return u.Int16;
		}

		public static short ToInt16(short value)
		{
			// GetBytes yields the value's bytes in host order, so re-reading them as big-endian
			// swaps them on a little-endian host. Example: 0x1234 becomes bytes {0x34, 0x12} and
			// returns 0x3412. On a big-endian host the value comes back unchanged, and applying
			// the method twice restores the input.
			return ToInt16(BitConverter.GetBytes(value), 0);
		}

		public static ushort ToUInt16(byte[] value, int startIndex)
		{
			// The unsigned result is the same 16 bits reinterpreted; bytes {0xFF, 0xFE} give -2
			// from ToInt16 and 65534 here.
			return (ushort)ToInt16(value, startIndex);
		}

		public static ushort ToUInt16(ushort value)
		{
			return (ushort)ToInt16((short)value);
		}

		public static int ToInt32(byte[] value, int startIndex)
		{
			Byte32 u;
			u.UInt32 = 0;
			u.Int32 = 0;
			if (BitConverter.IsLittleEndian)
			{
				u.Byte0 = value[startIndex + 3];
				u.Byte1 = value[startIndex + 2];
				u.Byte2 = value[startIndex + 1];
				u.Byte3 = value[startIndex + 0];
			}
			else
			{
				u.Byte0 = value[startIndex + 0];
				u.Byte1 = value[startIndex + 1];
				u.Byte2 = value[startIndex + 2];
				u.Byte3 = value[startIndex + 3];
			}
			return u.Int32;
		}

		public static int ToInt32(int value)
		{
			return ToInt32(BitConverter.GetBytes(value), 0);
		}

		public static uint ToUInt32(byte[] value, int startIndex)
		{
			return (uint)ToInt32(value, startIndex);
		}

		public static uint ToUInt32(uint value)
		{
			return (uint)ToInt32((int)value);
		}

		public static float ToSingle(byte[] value, int startIndex)
		{
			Byte32 u;
			u.UInt32 = 0;
			// Single is the returned field, so it is the one pre-assigned; the four bytes are
			// reversed on little-endian hosts to give an IEEE 754 single from big-endian input.
			u.Single = 0.0f;
			if (BitConverter.IsLittleEndian)
			{
				u.Byte0 = value[startIndex + 3];
				u.Byte1 = value[startIndex + 2];
				u.Byte2 = value[startIndex + 1];
				u.Byte3 = value[startIndex + 0];
			}
			else
			{
				u.Byte0 = value[startIndex + 0];
				u.Byte1 = value[startIndex + 1];
				u.Byte2 = value[startIndex + 2];
				u.Byte3 = value[startIndex + 3];
			}
			return u.Single;
		}

		public static float ToSingle(float value)
		{
			return ToSingle(BitConverter.GetBytes(value), 0);
		}

		public static long ToInt64(byte[] value, int startIndex)
		{
			Byte64 u;
			u.UInt64 = 0;
			u.Int64 = 0;
			if (BitConverter.IsLittleEndian)
			{
				// Eight bytes are reversed here, so startIndex through startIndex + 7 must lie
				// within the array.
				u.Byte0 = value[startIndex + 7];
				u.Byte1 = value[startIndex + 6];
				u.Byte2 = value[startIndex + 5];
				u.Byte3 = value[startIndex + 4];
				u.Byte4 = value[startIndex + 3];
				u.Byte5 = value[startIndex + 2];
				u.Byte6 = value[startIndex + 1];
				u.Byte7 = value[startIndex + 0];
			}
			else
			{
				u.Byte0 = value[startIndex + 0];
				u.Byte1 = value[startIndex + 1];
				u.Byte2 = value[startIndex + 2];
				u.Byte3 = value[startIndex + 3];
				u.Byte4 = value[startIndex + 4];
				u.Byte5 = value[startIndex + 5];
				u.Byte6 = value[startIndex + 6];
				u.Byte7 = value[startIndex + 7];
			}
			return u.Int64;
		}

		public static long ToInt64(long value)
		{
			return ToInt64(BitConverter.GetBytes(value), 0);
		}

		public static ulong ToUInt64(byte[] value, int startIndex)
		{
			return (ulong)ToInt64(value, startIndex);
		}

		public static ulong ToUInt64(ulong value)
		{
			return (ulong)ToInt64((long)value);
		}

		public static double ToDouble(byte[] value, int startIndex)
		{
			Byte64 u;
			u.UInt64 = 0;
			u.Double = 0.0;
			if (BitConverter.IsLittleEndian)
			{
				u.Byte0 = value[startIndex + 7];
				u.Byte1 = value[startIndex + 6];
				u.Byte2 = value[startIndex + 5];
				u.Byte3 = value[startIndex + 4];
				u.Byte4 = value[startIndex + 3];
				u.Byte5 = value[startIndex + 2];
				u.Byte6 = value[startIndex + 1];
				u.Byte7 = value[startIndex + 0];
			}
			else
			{
				u.Byte0 = value[startIndex + 0];
				u.Byte1 = value[startIndex + 1];
				u.Byte2 = value[startIndex + 2];
				u.Byte3 = value[startIndex + 3];
				u.Byte4 = value[startIndex + 4];
				u.Byte5 = value[startIndex + 5];
				u.Byte6 = value[startIndex + 6];
				u.Byte7 = value[startIndex + 7];
			}
			return u.Double;
		}

		public static double ToDouble(double value)
		{
			return ToDouble(BitConverter.GetBytes(value), 0);
		}
	}
}
