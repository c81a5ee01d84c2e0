namespace AlbeTix.Tes {
	/// <summary>
	/// known code page names
	/// </summary>
	public class TesCodepage {
		/// <summary>
		/// default codepage when not specifically defined by user and the .esp indicates localized
		/// </summary>
		public const string Default = "Windows-1252";

		/// <summary>
		/// UTF-8
		/// </summary>
		public const string UTF8 = "UTF-8";

		/// <summary>
		/// Unicode 
		/// </summary>
		public const string SST = "unicode";
	}
}
