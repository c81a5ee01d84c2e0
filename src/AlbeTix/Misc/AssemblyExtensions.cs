/*
 * Reads the link timestamp recorded in the PE header of an assembly's file and converts it to a
 * time zone.
 */
namespace AlbeTix.Misc
{
	using System;
	using System.IO;
	using System.Reflection;

	/// <summary>
	/// Extensions to the <see cref="System.Reflection.Assembly"/> class.
	/// </summary>
	public static class AssemblyExtensions
	{
		/// <summary>
		/// Gets the time of the assembly file.
		/// From https://stackoverflow.com/questions/1600962/displaying-the-build-date
		/// </summary>
		public static DateTime GetLinkerTime(this Assembly assembly, TimeZoneInfo target = null)
		{
			var filePath = assembly.Location;
			const int c_PeHeaderOffset = 60;
			const int c_LinkerTimestampOffset = 8;

			var buffer = new byte[2048];

			using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				stream.Read(buffer, 0, 2048);

			// Offset 60 of the DOS header holds the file offset of the PE signature. The COFF
			// timestamp follows 8 bytes later, after the 4-byte signature and the 2-byte machine
			// and section-count fields.
			var offset = BitConverter.ToInt32(buffer, c_PeHeaderOffset);
			var secondsSince1970 = BitConverter.ToInt32(buffer, offset + c_LinkerTimestampOffset);
			var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

			var linkTimeUtc = epoch.AddSeconds(secondsSince1970);

			// A null target means the local time zone.
			var tz = target ?? TimeZoneInfo.Local;
			var localTime = TimeZoneInfo.ConvertTimeFromUtc(linkTimeUtc, tz);

			return localTime;
		}
	}
}
