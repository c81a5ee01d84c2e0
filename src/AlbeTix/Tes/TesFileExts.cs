namespace AlbeTix.Tes {
	/// <summary>
	/// Extensions of the files this library reads.
	/// </summary>
	public class TesFileExts {
		/// <summary>
		/// String table files of a localized plugin, in load order.
		/// </summary>
		public static readonly string[] StringsExts = { ".strings", ".dlstrings", ".ilstrings" };
	}
}
