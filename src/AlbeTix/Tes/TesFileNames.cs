/*
 * Holds string constants for the file names Skyrim.ini, SkyrimPrefs.ini and plugins.txt.
 */
namespace AlbeTix.Tes {
	public class TesFileNames {
		public const string SkyrimIni = "Skyrim.ini";
		public const string SkyrimPrefsIni = "SkyrimPrefs.ini";
		public const string PluginsTxt = "plugins.txt";
	}
}
