/*
 * Holds two ushort constants, named for fastest and best compression levels.
 */
namespace AlbeTix.Tes {
	internal class TesCompressionLevel {
		public const ushort compressionFastest = 0x178;
		public const ushort compressionBest = 0xda78;
	}
}
