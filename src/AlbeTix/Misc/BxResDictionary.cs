using System;
using System.Collections.Generic;

namespace AlbeTix.Misc
{
	/// <summary>
	/// Keys are looked up ignoring case, so "Title" and "TITLE" are the same entry.
	/// </summary>
	class BxResEntries : Dictionary<string, string>
	{
		public BxResEntries()
			: base(StringComparer.OrdinalIgnoreCase)
		{
		}

		/// <summary>
		/// The continuation marker of a section loaded with SuppressCRLF=false, whose values keep
		/// their line breaks; null otherwise.
		/// </summary>
		public string ContinueLine { get; set; }
	}

	/// <summary>
	/// Section names are also compared ignoring case.
	/// </summary>
	class BxResSections : Dictionary<string, BxResEntries>
	{
		public BxResSections()
			: base(StringComparer.OrdinalIgnoreCase)
		{
		}
	}
}
