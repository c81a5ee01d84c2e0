namespace AlbeTix.Misc
{
	using System;
	using System.IO;
	using System.Security;
	using Microsoft.Win32;

	/// <summary>
	/// Every failure path returns an empty string rather than null or an exception.
	/// </summary>
	public class BxAudacityUtil
	{
		/// <summary>
		/// Gets the installation path of audacity.
		/// Returns an empty string if not installed.
		/// </summary>
		/// <returns>Returns the full path of the executable without the quotes</returns>
		public static string GetExePath()
		{
			RegistryKey registryKey = null;
			registryKey = Registry.ClassesRoot.OpenSubKey("Audacity.Project\\shell\\open\\command", false);
			if (registryKey == null)
			{
				// found no Audacity open command in the registry
				return "";
			}
			string defaultValue = (string)registryKey.GetValue(null);
			if (string.IsNullOrEmpty(defaultValue))
			{
				// found no default value
				return "";
			}
			// Remove whitespaces
			defaultValue = defaultValue.Trim();

			// Only the form "quoted exe path" "%1" is accepted; any other command shape returns
			// empty.
			if (!defaultValue.StartsWith("\"") ||
				!defaultValue.EndsWith("\" \"%1\""))
			{
				// not found string is too short (there also should be quotes)
				return "";
			}

			// Strips the leading quote and the trailing closing quote plus " "%1"; for
			// "\"C:\a.exe\" \"%1\"" this yields C:\a.exe.
			string exePath = defaultValue.Substring("\"".Length, defaultValue.Length - "\"".Length - "\" \"%1\"".Length);
			// The executable path must exist as a file.
			if (!File.Exists(exePath))
			{
				// no executable found
				return "";
			}

			return exePath;
		}

		/// <summary>
		/// Gets the installation folder of audacity.
		/// Returns an empty string if not installed.
		/// </summary>
		/// <returns>Returns the installation folder without the trailing backslash</returns>
		public static string GetInstallFolder()
		{
			string installExe = GetExePath();
			if (string.IsNullOrEmpty(installExe))
			{
				return "";
			}
			return Path.GetDirectoryName (installExe);
		}
	}
}
