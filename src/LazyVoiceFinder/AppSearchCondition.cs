/*
 * Holds the settings of one search (target, mode, case, word and Migemo flags, pattern, Migemo
 * mode) and turns them into a regex, menu and tooltip text, a history-menu icon and a list of INI
 * tokens. CombinationCheck clears flags that do not apply to the chosen target and mode.
 * SetIniValue reads back the token list that GetIniValue writes, with the pattern as its last
 * element. MatchMigemo and MigemoMode are not among the written tokens, so after a round trip they
 * hold their defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

using AlbeTix.Misc;
using System.Windows.Forms;

namespace LazyVoiceFinder
{
	public class AppSearchCondition
	{
		public SearchTarget SearchTarget;
		public SearchMode SearchMode;
		public bool MatchCase;
		public bool MatchWord;
		public bool MatchMigemo;
		public string Pattern;

		public MigemoMode MigemoMode;

		/// <summary>
		/// Shared by all instances and keyed by target and mode, so every caller with the same pair
		/// gets the same Bitmap object, kept for the life of the process.
		/// </summary>
		protected static Dictionary<int, Bitmap> m_histMenuBitmapCache = new Dictionary<int, Bitmap>();

		//-----------------------------------------------------------------------
		public AppSearchCondition()
		{
			SetDefaultValues();
		}

		//-----------------------------------------------------------------------
		// コピーコンストラクタ
		public AppSearchCondition(AppSearchCondition src)
		{
			SearchTarget = src.SearchTarget;
			SearchMode = src.SearchMode;
			MatchCase = src.MatchCase;
			MatchWord = src.MatchWord;
			MatchMigemo = src.MatchMigemo;
			Pattern = src.Pattern;
			MigemoMode = src.MigemoMode;
		}

		//-----------------------------------------------------------------------
		protected void SetDefaultValues()
		{
			SearchTarget = LazyVoiceFinder.SearchTarget.Dialogue1;
			SearchMode = LazyVoiceFinder.SearchMode.Partial;
			MatchCase = false;
			MatchWord = false;
			MatchMigemo = false;
			Pattern = "";
			MigemoMode = LazyVoiceFinder.MigemoMode.Standard;
		}

		//-----------------------------------------------------------------------
		public virtual void CombinationCheck()
		{
			// 選択項目の組み合わせに対するチェック

			// 検索対象が「会話」「台詞」「EDID」以外の場合
			if(!(SearchTarget == SearchTarget.Dialogue1 || SearchTarget == SearchTarget.Dialogue2 || SearchTarget == SearchTarget.Edid)) {
				// Case matching is kept only for Dialogue1, Dialogue2 and Edid targets.
				MatchCase = false;
			}

			// 条件が「正規表現」「完全一致」の場合、検索対象が「会話」「台詞」以外の場合
			if(SearchMode == SearchMode.Regex || SearchMode == SearchMode.Exact ||
				(!(SearchTarget == SearchTarget.Dialogue1 || SearchTarget == SearchTarget.Dialogue2))) {
				// For example, target Edid with mode Partial keeps MatchCase but loses MatchWord
				// and MatchMigemo.
				MatchWord = false;
				MatchMigemo = false;
			}
		}

		//-------------------------------------------------------------------
		public override bool Equals(Object obj)
		{
			// Comparing exact types means a derived condition never equals a base one, even with
			// identical fields.
			if(obj == null || this.GetType() != obj.GetType()) {
				return false;
			}

			AppSearchCondition obj2 = (AppSearchCondition)obj;
			return SearchTarget == obj2.SearchTarget && SearchMode == obj2.SearchMode &&
					MatchCase == obj2.MatchCase && MatchWord == obj2.MatchWord &&
					MatchMigemo == obj2.MatchMigemo && Pattern == obj2.Pattern && MigemoMode == obj2.MigemoMode;
		}

		//-------------------------------------------------------------------
		// GetHashCode()をオーバーライドしないとなんか警告が出る
		public override int GetHashCode()
		{
			// Uses the same seven fields that Equals compares, so equal conditions give equal
			// hashes.
			return SearchTarget.GetHashCode() ^ SearchMode.GetHashCode() ^ MatchCase.GetHashCode() ^ MatchWord.GetHashCode() ^ MatchMigemo.GetHashCode() ^ Pattern.GetHashCode() ^ MigemoMode.GetHashCode();
		}

		//=======================================================================
		public override string ToString()
		{
			return GetMenuItemString();
		}

		//-----------------------------------------------------------------------
		public virtual string GetMenuItemString()
		{
			return Pattern;
		}

		//-----------------------------------------------------------------------
		public virtual string GetToolTipString()
		{
			// The Migemo flag and mode are not listed, so conditions differing only there show the
			// same tooltip.
			List<string> tmpList = new List<string>();

			tmpList.Add(SearchTarget.ToDisplayString());
			tmpList.Add(SearchMode.ToDisplayString());
			if(MatchCase)
				tmpList.Add(Trns.Get("$SearchOption.MatchCase,Match Case", false));
			if(MatchWord)
				tmpList.Add(Trns.Get("$SearchOption.MatchWord,Match Word", false));

			return string.Join(", ", tmpList);
		}

		//-----------------------------------------------------------------------
		public virtual string GetKeyString()
		{
			// With SearchTarget value 1, SearchMode value 2, case on, word off and pattern "abc",
			// this gives "1:2:+c:-w:abc"; the pattern comes last, so colons inside it do not shift
			// the earlier fields.
			return ((int)SearchTarget).ToString() + ":" + ((int)SearchMode).ToString() + ":" +
			   (MatchCase ? "+c:" : "-c:") +
			   (MatchWord ? "+w:" : "-w:") +
			   Pattern;
		}

		//-----------------------------------------------------------------------
		protected BxSearchCondition GetBxSearchCondition()
		{
			// The casts carry the numeric enum values straight across into the Bx enums.
			return new BxSearchCondition()
			{
				Pattern = Pattern,
				SearchMode = (BxSearchMode)SearchMode,
				SearchOptions = new BxSearchOptions(MatchCase, MatchWord, true, MatchMigemo, (BxSearchMigemoMode)MigemoMode)
			};
		}

		//-----------------------------------------------------------------------
		public Regex GetRegex() {
			return GetBxSearchCondition().GenerateRegex();
		}

		//-----------------------------------------------------------------------
		public Bitmap GetHistoryMenuBitmap()
		{
			// Target goes in the upper 16 bits and mode in the lower, e.g. target 2 and mode 3
			// give 131075.
			int key = (((int)SearchTarget) << 16) + (int)SearchMode;

			if(!m_histMenuBitmapCache.ContainsKey(key)) {
				Bitmap bmpTarget = SearchTarget.ToIconBitmap();
				Bitmap bmpMode = SearchMode.ToIconBitmap();
				// Width is the sum of both icons and height the taller one; the target icon is
				// drawn at the left and the mode icon right after it.
				Bitmap bmp = new Bitmap(bmpTarget.Width + bmpMode.Width, Math.Max(bmpTarget.Height, bmpMode.Height));
				Graphics g = Graphics.FromImage(bmp);
				g.DrawImage(bmpTarget, new Point(0, 0));
				g.DrawImage(bmpMode, new Point(bmpTarget.Width, 0));
				// Only the Graphics is disposed; the bitmap stays alive because the cache owns it.
				g.Dispose();
				m_histMenuBitmapCache[key] = bmp;
			}

			return m_histMenuBitmapCache[key];
		}

		//-------------------------------------------------------------------
		public List<String> GetIniValue()
		{
			// Order is target, mode, optional flags, then the pattern, which SetIniValue takes
			// from the last position.
			List<String> tmpList = new List<String>();

			tmpList.Add("$SearchTarget." + SearchTarget.ToString());
			tmpList.Add("$SearchMode." + SearchMode.ToString());
			if(MatchCase)
				tmpList.Add("$MatchCase");
			if(MatchWord)
				tmpList.Add("$MatchWord");
			tmpList.Add(Pattern);

			return tmpList;
		}

		//-------------------------------------------------------------------
		public bool SetIniValue(List<String> listValue)
		{
			bool errFlg = false;

			// 空の場合はエラーを返して抜ける
			if(listValue == null || listValue.Count <= 0) {
				// A null or empty list returns false and leaves every field unchanged.
				errFlg = true;
			} else {
				// Resetting first makes any flag not listed come back false.
				SetDefaultValues();

				// パターンを取り出す
				Pattern = listValue.Last();

				// 検索オプションなどを解析する
				foreach(String parts in listValue.Take(listValue.Count - 1)) {
					if(parts.StartsWith("$SearchTarget.")) {
						// Takes the text after the first '.' as the enum name.
						SearchTarget = SearchTargetExtensions.Parse(parts.Substring(parts.IndexOf('.') + 1));
					} else if(parts.StartsWith("$SearchMode.")) {
						SearchMode = SearchModeExtensions.Parse(parts.Substring(parts.IndexOf('.') + 1));
					} else if(parts.StartsWith("$MatchCase")) {
						MatchCase = true;
					} else if(parts.StartsWith("$MatchWord")) {
						MatchWord = true;
					} else {
						// 不明なパーツ
						errFlg = true;
					}
				}
			}

			// Returns true only if every token before the pattern was recognised; unknown tokens
			// still let the known ones take effect.
			return !errFlg;
		}
	}
}
