/*
 * Guesses the text encoding of a stream or byte range. DetermineEncoding first asks
 * GetEncodingFromBOM for a byte order mark. Without one, it rewinds and lets DetermineCPBytes scan
 * the bytes for well-formed UTF-8 multibyte sequences, choosing UTF-8 when they are found and
 * otherwise the supplied or default encoding. The stream overload of DetermineCPBytes reads from
 * the current position and advances it, and DetermineEncoding restores the original position
 * before returning.
 */
using System.IO;
using System.Text;

namespace AlbeTix.Misc
{
	/// <summary>
	/// ファイルの文字コード判定用のユーティリティメソッドをまとめたクラスです。
	/// </summary>
	public class BxCPDetectUtils
	{
		/// <summary>
		/// ストリーム先頭の指定された範囲を含むデータのコードページを調べます。
		/// </summary>
		/// <param name="stream">調べるデータを含んだストリーム</param>
		/// <param name="taster">調べる範囲。0以下または元データより大きい場合はストリーム全体</param>
		/// <returns>0:判断できない 1:UTF-8 2:UTF-8以外</returns>
		public static int DetermineCPBytes(Stream stream, int taster = 0)
		{
			long cur = stream.Position;
			long left = stream.Length - cur;
			if (left <= 0) return 0;
			// The sample is capped at 10 MiB (10 * 1024 * 1024 bytes) and then at the bytes
			// remaining, so a 3,000-byte stream with taster 0 reads 3,000 bytes.
			if (taster <= 0 || taster > 10 * 1024 * 1024) taster = 10 * 1024 * 1024;
			if (taster > left) taster = (int)left;
			byte[] buf = new byte[taster];
			// A single Read call is made, and then the full requested length of buf is scanned.
			stream.Read(buf, 0, taster);
			return DetermineCPBytes(buf, 0, taster);
		}

		/// <summary>
		/// 指定された範囲を含むデータのコードページを調べます。
		/// </summary>
		/// <param name="b">データ全体を保持しているバイト配列</param>
		/// <param name="index">タスティングを開始する要素の位置</param>
		/// <param name="length">タスティングを行う要素の数</param>
		/// <param name="taster">調べる範囲。0以下は既定値</param>
		/// <returns>0:判断できない 1:UTF-8 2:UTF-8以外</returns>
		public static int DetermineCPBytes(byte[] b, int index, int length, int taster = 0)
		{
			if (taster <= 0 || taster > length) taster = length;
			int end = index + taster;
			int i = index;
			bool utf8 = false;
			bool allAscii = true;

			while (i < end)
			{
				// Lead bytes C2–DF, E0–EF and F0–F4 must be followed by one, two or three
				// continuation bytes in 80–BF. Example: 41 E3 81 82 is 'A' and then a three-byte
				// sequence, giving 1. A lone 82 fits no rule and gives 2, even after earlier valid
				// sequences.
				if (b[i] <= 0x7F) i += 1;
				else if (b[i] >= 0xC2 && b[i] <= 0xDF &&
					((i < end - 1 && b[i + 1] >= 0x80 && b[i + 1] < 0xC0) || (i >= end - 1)))
				{
					// A lead byte whose sequence would run past the end of the window stops the
					// scan without counting it, so a sample cut mid-character does not yield 2;
					// the result rests on what was seen before that byte.
					if (i >= end - 1) break;
					else
					{
						i += 2;
						utf8 = true;
						allAscii = false;
						continue;
					}
				}
				else if (b[i] >= 0xE0 && b[i] <= 0xEF &&
					((i < end - 1 && b[i + 1] >= 0x80 && b[i + 1] < 0xC0) || (i >= end - 1)) &&
					((i < end - 2 && b[i + 2] >= 0x80 && b[i + 2] < 0xC0) || (i >= end - 2)))
				{
					if (i >= end - 2) break;
					else
					{
						i += 3;
						utf8 = true;
						allAscii = false;
						continue;
					}
				}
				else if (b[i] >= 0xF0 && b[i] <= 0xF4 &&
					((i < end - 1 && b[i + 1] >= 0x80 && b[i + 1] < 0xC0) || (i >= end - 1)) &&
					((i < end - 2 && b[i + 2] >= 0x80 && b[i + 2] < 0xC0) || (i >= end - 2)) &&
					((i < end - 3 && b[i + 3] >= 0x80 && b[i + 3] < 0xC0) || (i >= end - 3)))
				{
					if (i >= end - 3) break;
					else
					{
						i += 4;
						utf8 = true;
						allAscii = false;
						continue;
					}
				}
				else { utf8 = false; allAscii = false; break; }
			}
			// Result 0 when only ASCII was seen, including an empty window. Result 1 when at least
			// one multibyte sequence was valid and no invalid byte stopped the scan. Result 2 when
			// an invalid byte ended the scan.
			if (allAscii == false)
			{
				if (utf8 == false) return 2;
				else return 1;
			}
			else return 0;
		}

		/// <summary>
		/// ストリーム先頭の指定された範囲を含むデータのコードページを調べます。
		/// </summary>
		/// <param name="stream">調べるデータを含んだストリーム</param>
		/// <param name="taster">調べる範囲。0以下または元データより大きい場合はストリーム全体</param>
		/// <param name="localEncoding">Utf-8以外の場合のエンコーディング。未設定時はEncoding.Default</param>
		/// <returns>判定した文字列エンコーディング</returns>
		public static Encoding DetermineEncoding(Stream stream, int taster = 0, Encoding localEncoding = null)
		{
			var pos = stream.Position;
			var enc = GetEncodingFromBOM(stream);
			if (enc == null)
			{
				stream.Position = pos;
				// Both 0 (ASCII only or undecidable) and 2 fall through to the local encoding.
				if (DetermineCPBytes(stream, taster) == 1)
				{
					enc = Encoding.UTF8;
				}
				else
				{
					enc = (localEncoding != null) ? localEncoding : Encoding.Default;
				}
			}
			stream.Position = pos;
			return enc;
		}

		/// <summary>
		/// ストリーム先頭のBOMを調べ、文字列エンコーディングオブジェクト(のいずれか)を返します。
		/// </summary>
		/// <param name="stream">調べるデータを含んだストリーム</param>
		/// <returns>文字列エンコーディングオブジェクト(のいずれか)(制御コード付き) 不明時はnull</returns>
		public static Encoding GetEncodingFromBOM(Stream stream)
		{
			// Stream.Length is used, not the remaining length, so the BOM probe assumes the stream
			// is at its start.
			//BOM調査用文字数を決める
			var len = (int)System.Math.Min(4, stream.Length);
			if (len < 2) return null;

			byte[] bytes = new byte[len];
			// The probe reads from the current position and advances it; a short read reports no
			// BOM, and DetermineEncoding rewinds afterwards.
			if (len != stream.Read(bytes, 0, len)) return null;

			//BOMからエンコードを特定する。
			//UTF-16 BE BOM
			if (bytes[0] == 0xFE && bytes[1] == 0xFF) return new UnicodeEncoding(true, true);
			//UTF-32 LE BOM(UTF-32LE)
			else if (bytes[0] == 0xFF && bytes[1] == 0xFE)
			{
				// FF FE also begins the UTF-32 little-endian mark FF FE 00 00, so the four-byte
				// form is checked before settling on UTF-16 little-endian.
				if (len >= 4 && bytes[2] == 0x00 && bytes[3] == 0x00) return new UTF32Encoding(false, true);
				//UTF-16 LE BOM(Unicode)
				return new UnicodeEncoding(false, true);
			}
			if (len < 3) return null;

			//UTF-8 BOM
			if (bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF) return new UTF8Encoding(true, true);
			if (len < 4) return null;

			//UTF-32 BE BOM
			if (bytes[0] == 0x00 && bytes[1] == 0x00 && bytes[2] == 0xFE && bytes[3] == 0xFF) return new UTF32Encoding(true, true);

			return null;
		}
	}
}
