/*
 * Defines the BA2 file record kinds, the BSA version codes and the flag set controlling UTF-8
 * handling when strings are written.
 */
using System;



namespace AlbeTix.Tes
{
	// Ba2のファイルレコードの一種類分の型
	internal enum TesBa2FileType
	{
		None,
		GNRL,
		DX10,
	}



	// BSAの種類を表す値
	public enum TesBsaVersion : uint
	{
		Unknown = 0,
		// Oblivion
		Oblivion = 0x00000001,
		// Skyrim
		Skyrim = 0x00000002,
		// Skyrim SE
		SkyrimSE = 0x00000003,
		// Fallout4
		Fallout4 = 0x00000100,
	}



	// 文字列書き出し時のエンコードのオプションの値
	[Flags]
	public enum TesEncodingOptions:int
	{
		None = 0x0,                         // 未指定
		AutoDetectUtf8 = 0x1,               // 文字コードを自動判定する場合にUTF-8を認識する
		OverrideUtf8 = 0x2,                 // 指定された文字コードにUTF-8を強制する
		/// <summary>
		/// Utf8Mask covers the low four bits, so ANDing with it isolates both UTF-8 flags.
		/// </summary>
		Utf8Mask = 0xF,                     // 文字コードのUTF-8にかかわる設定値のマスク
	}
}
