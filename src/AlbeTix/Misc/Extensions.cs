/*
 * Adds every item to a HashSet and returns true only if none was already present; an empty
 * sequence returns true.
 */
using System.Collections.Generic;

namespace AlbeTix.Misc
{
	/// <summary>
	/// 本ソフトウェア向けの、主に標準クラスライブラリ向けの拡張メソッドを集めた静的クラスです。
	/// </summary>
	public static class Extensions
	{
		public static bool AddRange<T>(this HashSet<T> @this, IEnumerable<T> items)
		{
			bool allAdded = true;
			foreach (var item in items)
				allAdded &= @this.Add(item);
			return allAdded;
		}
	}
}
