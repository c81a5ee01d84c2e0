using System;
using System.Text;
using AlbeTix.Misc;

namespace AlbeTix.Tes {
	public class TesEncoding : IEquatable<TesEncoding> {

		/// <summary>
		/// Clears the auto-detect and override flags together, so neither mode survives when the
		/// code page forces one.
		/// </summary>
		private const TesEncodingOptions Utf8ModeMask = TesEncodingOptions.Utf8Mask;

		public string CodePage { get; protected set; }
		public string SimplifiedCodePage { get; protected set; }
		public TesEncodingOptions Options { get; protected set; }
		public Encoding Encoding { get; protected set; }

		protected Encoding AsciiEncoding;
		protected Encoding Utf8Encoding;

		public string SummaryText {
			get {
				return (Options.HasFlag(TesEncodingOptions.AutoDetectUtf8)) ? $"UTF-8/{SimplifiedCodePage}" : $"{SimplifiedCodePage}";
			}
		}

		public Encoding LastEncoding {
			get; protected set;
		}

		public bool StatEnabled { get; set; }
		public int StatAsciiCount { get; protected set; }
		public int StatLocalCount { get; protected set; }
		public int StatUtf8Count { get; protected set; }

		public bool Equals(TesEncoding obj) {
			if (obj == null) {
				return false;
			}
			return CodePage == obj.CodePage && SimplifiedCodePage == obj.SimplifiedCodePage && Options == obj.Options;
		}

		public override bool Equals(object obj) {
			if (obj == null) {
				return false;
			}

			if (obj.GetType() != GetType()) {
				return false;
			}

			return Equals((TesEncoding)obj);
		}

		public override int GetHashCode() {
			int hashCode = CodePage.GetHashCode();
			hashCode = (hashCode * 397) ^ SimplifiedCodePage.GetHashCode();
			hashCode = (hashCode * 397) ^ (int)Options;
			return hashCode;
		}

		public static TesEncoding Default () {
			return new TesEncoding (null, TesEncodingOptions.AutoDetectUtf8);
		}

		public void ResetStat () {
			StatAsciiCount = StatLocalCount = StatUtf8Count = 0;
		}

		public TesEncoding (string simpleCodePage = null, TesEncodingOptions options = TesEncodingOptions.AutoDetectUtf8) {
			if (string.IsNullOrEmpty(simpleCodePage)) {
				simpleCodePage = "1252"; // "Windows-1252";
			}

			Options = options;
			int cpInt = 0;
			// Numeric names up to 65535 are taken as code page numbers, so "1252" and
			// "Windows-1252" give the same encoding.
			Encoding = int.TryParse (simpleCodePage, out cpInt) && cpInt >= 0 && cpInt <= 65535
				? Encoding = Encoding.GetEncoding (cpInt)
				: Encoding.GetEncoding (simpleCodePage);

			// CodePage holds the normalized web name, while SimplifiedCodePage keeps the caller's
			// text, so two instances built from "1252" and "windows-1252" are not equal.
			CodePage = Encoding.WebName;
			SimplifiedCodePage = simpleCodePage;
			AsciiEncoding = Encoding.ASCII;
			Utf8Encoding = Encoding.GetEncoding ("utf-8");

			// Auto-detect needs a single-byte fallback; UTF-16, UTF-32 and UTF-7 code pages turn
			// it off, and UTF-8 becomes a fixed override.
			if (Options.HasFlag (TesEncodingOptions.AutoDetectUtf8)) {
				// UTF-* detection mode is on
				// if active codepage is well defined utf-* variant, ditch the auto-detect
				// if code page is utf-8 (the usual mode) then switch to override mode

				// sanitize codepage assumptions
				if (Encoding.CodePage == 1200 || Encoding.CodePage == 1201 || Encoding.CodePage == 12000 || Encoding.CodePage == 12001 || Encoding.CodePage == 65000) {
					// this is just plain wrong; utf-16 inside TES specifcaiton is always little-endian
					// BOM should never actually be present. it is strongly incompatible and always wrong
					// some skyrim formats use "unicode/SST mode" which is a handful of codepoints from ascii (basic latin) fixd to known locations are semi-utf-16. 
					Options &= ~Utf8ModeMask; // remove auto-on
				} else if (Encoding.CodePage == 65001) {
					// if auto-detect is on but codepage = 65kin-1 then turn on utf-8 override and remove autodetect
					Options &= ~Utf8ModeMask; // remove auto-on
					Options |= TesEncodingOptions.OverrideUtf8; // set override on
				}
			} else if (!Options.HasFlag (TesEncodingOptions.OverrideUtf8) && Encoding.CodePage == 65001) {
				// this is just strongly preferable to ensure no legacy codepage detection is performed on a known utf-8 file
				Options &= ~Utf8ModeMask;
				Options |= TesEncodingOptions.OverrideUtf8; // set override on
			}

			if (Encoding.CodePage == 65001) { // utf-8--make it a bit more palatable than MSDN's .NET nonsense that utf-8 is sometimes "UTF-8"
				SimplifiedCodePage = "UTF-8";
			}
		}

		public override string ToString() {
			return SummaryText;
		}

		/// <summary>
		/// Picks an encoding per call and stores it in LastEncoding. With auto-detect, result 0
		/// decodes as ASCII, 1 as UTF-8, and anything else uses the configured code page. Counters
		/// only move while StatEnabled is set.
		/// </summary>
		public string GetString(byte[] bytes, int index, int count) {
			if (Options.HasFlag(TesEncodingOptions.AutoDetectUtf8)) {
				int d = BxCPDetectUtils.DetermineCPBytes(bytes, index, count, 0);
				if (d == 0) {
					LastEncoding = AsciiEncoding;
					if (StatEnabled) {
						StatAsciiCount++;
					}
				} else if (d == 1) {
					LastEncoding = Utf8Encoding;
					if (StatEnabled) {
						StatUtf8Count++;
					}
				} else {
					LastEncoding = Encoding;
					if (StatEnabled) {
						StatLocalCount++;
					}
				}
			} else if (Options.HasFlag(TesEncodingOptions.OverrideUtf8)) {
				LastEncoding = Utf8Encoding;
				if (StatEnabled) {
					StatUtf8Count++;
				}
			} else {
				LastEncoding = Encoding;
				if (StatEnabled) {
					StatLocalCount++;
				}
			}

			return LastEncoding.GetString(bytes, index, count);
		}

		/// <summary>
		/// Throws on a null array, since its Length is read.
		/// </summary>
		public string GetString(byte[] bytes) {
			return GetString (bytes, 0, bytes.Length);
		}

		public string GetString (byte [] bytes, int count) {
			return GetString(bytes, 0, count);
		}
	}
}
