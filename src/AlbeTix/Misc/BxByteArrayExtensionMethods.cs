/*
 * Compares byte arrays with the C runtime memcmp after checking the arguments, returning its
 * negative, zero or positive result.
 */
namespace AlbeTix.Misc
{
	using System;
	using System.Runtime.InteropServices;

	public static class BxByteArrayExtensionMethods
	{
		// https://stackoverflow.com/a/8808245
		[DllImport ("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int memcmp (byte[] b1, byte[] b2, UIntPtr count);

		public static int CompareBytes (this byte[] b1, byte[] b2)
		{
			// Passing the same array twice throws. Because this test runs first, two nulls raise
			// ArgumentException rather than ArgumentNullException.
			if (ReferenceEquals (b1, b2))
			{
				throw new ArgumentException ("b2 is the same object");
			}
			if (b1 == null)
			{
				throw new ArgumentNullException ("b1");
			}
			if (b2 == null)
			{
				throw new ArgumentNullException ("b2");
			}
			if (b1.Length != b2.Length)
			{
				throw new ArgumentOutOfRangeException ("not the same length");
			}

			return memcmp (b1, b2, new UIntPtr ((uint)b1.Length));
		}

		public static int CompareBytes (this byte[] b1, byte[] b2, int length)
		{
			if (ReferenceEquals (b1, b2))
			{
				throw new ArgumentException ("b2 is same object");
			}
			if (b1 == null)
			{
				throw new ArgumentNullException ("b1");
			}
			if (b2 == null)
			{
				throw new ArgumentNullException ("b2");
			}
			// The length must lie between 1 and the shorter array's length, so memcmp reads no
			// further than either array ends.
			if (length < 1 || length > b1.Length || length > b2.Length)
			{
				throw new ArgumentOutOfRangeException ("length");
			}

			return memcmp (b1, b2, new UIntPtr ((uint)length));
		}
	}
}
