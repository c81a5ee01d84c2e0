/*
 * Small helpers: a conversion from Unix seconds to DateTime, a custom formatter whose "B" format
 * prints a number in binary with zero padding, and a wrapper around the Win32 MessageBeep call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlbeTix.Misc
{
	/// <summary>便利クラス等。</summary>
	public class BxUtils
	{
		/// <summary>UNIX 時刻を DateTime に変換。</summary>
		public static DateTime DataTimeFromUnixTime(long t)
		{
			DateTime dtBase = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// Adds t seconds to the epoch base. The result's Kind is Unspecified, and a negative t
			// gives an earlier time.
			return dtBase.AddSeconds(t);
		}
	}

	/// <summary>数値を指定形式で文字列化する IFormatProvider を継承したクラス。</summary>
	public class BxStringFormatter : IFormatProvider, ICustomFormatter
	{
		public object GetFormat(Type service)
		{
			// serviceにICustomFormatter実装型を指定すると自分を返す。
			if (service == typeof(ICustomFormatter))
			{
				return this;
			}
			else
			{
				return null;
			}
		}

		public string Format(string format, Object arg, IFormatProvider provider)
		{
			// With no format the argument is printed as it is. A format not starting with B goes
			// to the value's own IFormattable, or to ToString, or becomes empty for null.
			if (format == null)
			{
				return string.Format("{0}", arg);
			}
			else if (!format.StartsWith("B"))
			{
				if (arg is IFormattable)
				{
					return ((IFormattable)arg).ToString(format, provider);
				}
				else if (arg != null)
				{
					return arg.ToString();
				}
				return string.Empty;
			}

			string result;

			// Bxxxと言う表示なら、左ゼロ埋めを行う。
			format = format.Trim(new char[] { 'B' });
			int fLen = 0;
			if (format.Length > 0)
			{
				fLen = Convert.ToInt32(format);
			}

			// アーギュメントをバイナリ文字列に変換
			result = Convert.ToString( (UInt32)arg, 2 );
			while (result.Length < fLen)
			{
				result = new string('0', fLen - result.Length) + result;
			}

			return result;
		}
	}

	/// <summary>鳴らす音を指定できる MessageBeep のラッパークライアス。</summary>
	public class BxMessageBeep
	{
		public const int MB_SIMPLEBEEP = -1;
		public const int MB_OK = 0x00000000;
		public const int MB_ICONHAND = 0x00000010;
		public const int MB_ICONQUESTION = 0x00000020;
		public const int MB_ICONEXCLAMATION = 0x00000030;
		public const int MB_ICONASTERISK = 0x00000040;

		[DllImport("USER32.DLL", CharSet = CharSet.Ansi)]
		private static extern bool MessageBeep(int uType);

		/// <summary>指定された音を鳴らす。</summary>
		/// <param name="uType">鳴らす音の種類</param>
		/// <returns>成功した場合true。失敗の場合false。</returns>
		public static bool Beep(int uType)
		{
			// Returns the Win32 result directly; uType takes one of the constants above.
			return MessageBeep(uType);
		}
	}
}
