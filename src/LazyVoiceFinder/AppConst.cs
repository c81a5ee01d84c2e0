using System;

namespace LazyVoiceFinder
{
	class AppConst
	{
		#region -- About Strings --
		/// <summary>
		/// A property, so it reports on the running process: IntPtr.Size is 8 in a 64-bit process,
		/// giving "(64-bit)", and "(32-bit)" otherwise.
		/// </summary>
		public static string AppBitMode => IntPtr.Size == 8 ? "(64-bit)" : "(32-bit)";
		/// <summary>
		/// Computed once, when the class is first used, e.g. "Version 1.3.7 (64-bit)". Unlike the
		/// const fields, it can't be used where a compile-time constant is required.
		/// </summary>
		public static readonly string AppVersion = "Version " + AppVersionNumber + " " + AppBitMode;
		public const string AppName = "LazyVoiceFinder";
		public const string AppFullName = "Lazy Voice Finder";
		public const string AppVersionNumber = "1.3.7";
		/// <summary>
		/// Empty means the About dialog prints no sub-version after the version.
		/// </summary>
		public const string AppSubVersion = "";

		public const string Copyright = "Copyright(c) 2017-2020, NorveRel, All Rights Reserved.";

		/// <summary>
		/// Each entry is a pair of display name and URL. The About dialog writes each pair as name,
		/// tab, URL, so every inner array needs at least two elements.
		/// </summary>
		public static string[][] ModUrls = new string[][]{
			new string[]{"NexusMods Oblivion", "http://www.nexusmods.com/oblivion/mods/47801/"},
			new string[]{"NexusMods Fallout 3", "http://www.nexusmods.com/fallout3/mods/22552/"},
			new string[]{"NexusMods Fallout New Vegas", "http://www.nexusmods.com/newvegas/mods/63317/"},
			new string[]{"NexusMods Skyrim", "http://www.nexusmods.com/skyrim/mods/82482/"},
			new string[]{"NexusMods Skyrim Special Edition", "http://www.nexusmods.com/skyrimspecialedition/mods/8619/"},
			new string[]{"NexusMods Fallout 4", "http://www.nexusmods.com/fallout4/mods/24309/"},
		};
		/// <summary>
		/// Also shown as the main link in the About dialog, where it replaces the designer's
		/// placeholder.
		/// </summary>
		public const string ModMainUrl = "http://www.nexusmods.com/skyrim/mods/82482/";
		/// <summary>
		/// Each header ends with a line break and a blank line, so the appended body starts after
		/// an empty line.
		/// </summary>
		public const string Copyright_OffisialSitesHeader =
@"Official Sites

";

		public const string Copyright_SupportersSiteHeader =
@"Supporters Sites

";
		/// <summary>
		/// Name and URL are separated by a tab so they line up with the About box's tab stops.
		/// </summary>
		public const string Copyright_SupportersSiteBody =
@"Gamer Mods (Russian)	http://gamer-mods.ru/load/tes_v_skyrim/instrumentarij/lazy_voice_finder/59-1-0-5701
Skyrim Mod Database (Japanese)	http://skyrim.2game.info/detail.php?id=82482
Skyrim Special Edition Mod Database (Japanese)	http://skyrimspecialedition.2game.info/detail.php?id=8619
Fallout4 Mod Database (Japanese)	http://fallout4.2game.info/detail.php?id=24309
";

		public const string Copyright_TranslatorsHeader =
@"UI Translation

";
		public const string Copyright_TranslatorsBody =
@"Russian by volkov_t http://translator.example/

Great appreciation to all translators!
";

		public const string Copyright_ThanksHeader =
@"Special Thanks

";
		public const string Copyright_ThanksBody =
@"oolong55 for his Voice File Reference Tool
	http://www.nexusmods.com/skyrim/mods/28462/
	His work gave me a big inspiration on developing this tool.
Unofficial Elder Scrolls Pages for mod file format refference
	http://www.uesp.net/wiki/
	The information on this page is very helpful to me.
Hiro Tanaka for Oradano Mincho Font
	http://fonts.example/Oradano-Mincho/
	I'm using his beautiful font for the typography of icon.
Pedro Alvarez (MixMaster) for his Multiple Languages Strings Unified Central
	http://www.nexusmods.com/skyrim/mods/82578/
	http://www.nexusmods.com/skyrimspecialedition/mods/4505/
	His multilingual strings file was of great use in tool development and testing.
AFK Mods forum members for informations of plugin file format.
	https://afkmods.iguanadons.net/
	The discussion on the file format of Fallout 4 on the forum was very useful to me.
ForgeMaster and xEdit dev team
	TES4Edit http://www.nexusmods.com/oblivion/mods/11536/
	FO3Edit http://www.nexusmods.com/fallout3/mods/637/
	FNVEdit http://www.nexusmods.com/newvegas/mods/34703/
	TES5Edit http://www.nexusmods.com/skyrim/mods/25859/
	SSEEdit http://www.nexusmods.com/skyrimspecialedition/mods/164/
	FO4Edit http://www.nexusmods.com/fallout4/mods/2737/
	xEdit is an indispensable tool for research and understanding of plugin format. Incredible work!
And, thanks for all over the modding community, Nexus Mods, and of course Bethesda.
";
		public const string Copyright_LibHeader =
@"External Libraries/Tools

";
		public const string Copyright_LibBody =
@"LZ4 for .NET https://github.com/IonKiwi/lz4.net
Copyright(c) 2016, IonKiwi
Copyright(c) 2011-2014, Yann Collet, All rights reserved.

NAudio http://github.com/naudio/NAudio
Copyright(c) 2001-2017, Mark Heath

NAudio.Vorbis https://github.com/NAudio/Vorbis
Copyright(c) 2015, Andrew Ward

NVorbis https://github.com/ioctlLR/NVorbis
Copyright(c) 2016, Andrew Ward

C/Migemo http://www.kaoriya.net/
Copyright(c) 2003-2007 MURAOKA Taro (KoRoN)

kanaxs ex C# https://dobon.net/
Copyright(c) 2011, DOBON! <http://dobon.net>, All rights reserved.
";


		#endregion


		/// <summary>
		/// Resolves to "LazyVoiceFinder.ini" because const strings are joined at compile time.
		/// </summary>
		public const string IniFileName = AppName + ".ini";
		public const string TempFolderName = "Temp";
		public const string ExportFolderName = "Export";

		public const string SectionGeneral = "General";
		public const string SectionColumns = "Columns";
		public const string SectionOptionForm = "OptionForm";
		public const string SectionSearchHistory = "SearchHistory";
		public const string SectionSearchConditionHistory = "SearchConditionHistory";
		public const string SectionRecentFiles = "RecentFiles";

		public const string xWMAEncodeExe = "lib\\xWMAEncode.exe";
		
		public const string defaultExportCsvFileName = "LazyVoiceFinder_export";

		/// <summary>
		/// There are separate 32-bit and 64-bit copies because a native library must match the bit
		/// mode of the process that loads it, as reported by AppBitMode.
		/// </summary>
		public const string MigemoDll32 = "Migemo\\x86\\" + "Migemo.dll";
		public const string MigemoDll64 = "Migemo\\x64\\" + "Migemo.dll";
		public const string MigemoDictDir = "Migemo\\dict\\cp932\\";

		public const int MaxToolTipLines = 40;
		/// <summary>
		/// Integer division, so 40 gives 20; an odd maximum would round down.
		/// </summary>
		public const int MaxToolTipHalfLines = MaxToolTipLines/2;

		public const long MenuReopenDelayTicks = 3000000; // = 0.3秒 = TimeSpan.FromMilliseconds(300).Ticks

		public const string CustomLangName = "(Custom)";
	}
}
