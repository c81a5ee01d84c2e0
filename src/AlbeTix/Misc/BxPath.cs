/*
 * Parses and edits path strings by scanning characters directly. Both '\' and '/' count as
 * separators and ':' as the drive marker, whatever the host platform, while the Add and Combine
 * helpers insert the platform's Path.DirectorySeparatorChar. All members are static and share only
 * the separator constants and the file-name regex. GetRootLength feeds GetDirectoryName, and
 * GetExtension feeds IsExtension. The extension and file-name scanners walk backward from the end
 * and stop at the first separator or ':', so a dot inside a directory name is never taken for an
 * extension.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlbeTix.Misc
{
    public class BxPath
    {
        /// <summary>
        /// These are fixed Windows-style separators used by every scanning method here, so scan
        /// results are the same on any platform; only AddFirstDirChar, AddLastDirChar and Combine
        /// insert the platform separator instead.
        /// </summary>
        private const char DirectorySeparatorChar = '\\';
        private const char AltDirectorySeparatorChar = '/';
        private const char VolumeSeparatorChar = ':';

        /// <summary>
        /// A match marks a name invalid. It matches a control character or one of &lt; &gt; : " / \
        /// | ? *, a reserved device name (CON, PRN, AUX, NUL, COM0 to COM9, LPT0 to LPT9, CLOCK$)
        /// alone or before a dot, or a trailing dot or space. Case is ignored, so "con.txt" fails
        /// while "console" passes.
        /// </summary>
        private static readonly Regex InvalidFileNameRegex = new Regex(
            "[\\x00-\\x1f<>:\"/\\\\|?*]|^(CON|PRN|AUX|NUL|COM[0-9]|LPT[0-9]|CLOCK\\$)(\\.|$)|[\\. ]$",
            RegexOptions.IgnoreCase);

        public BxPath()
        {
        }

        public static bool IsPathRooted(string path)
        {
            if (path != null)
            {
                int length = path.Length;
                // Rooted means a leading separator ("/a", "\a") or ':' in the second position, so
                // drive-relative "C:a" also counts as rooted.
                if ((length >= 1 && IsDirectorySeparator(path[0])) || (length >= 2 && path[1] == VolumeSeparatorChar))
                {
                    return true;
                }
            }
            return false;
        }

        public static string AddFirstDirChar(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // An empty string stays empty rather than becoming a lone separator, and an existing
            // leading '/' is kept rather than swapped for the platform separator.
            if (path.Length == 0 || IsFirstDirChar(path))
            {
                return path;
            }
            return Path.DirectorySeparatorChar.ToString() + path;
        }

        public static string AddLastDirChar(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (path.Length == 0 || IsLastDirChar(path))
            {
                return path;
            }
            return path + Path.DirectorySeparatorChar.ToString();
        }

        public static string RemoveFirstDirChar(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            // Only one separator is removed, so "//a" becomes "/a".
            if (path.Length >= 1 && IsDirectorySeparator(path[0]))
            {
                path = path.Substring(1);
            }
            return path;
        }

        public static string RemoveLastDirChar(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            int length = path.Length;
            if (length >= 1 && IsDirectorySeparator(path[length - 1]))
            {
                path = path.Substring(0, length - 1);
            }
            return path;
        }

        public static bool IsFirstDirChar(string path)
        {
            return path != null && path.Length >= 1 && IsDirectorySeparator(path[0]);
        }

        public static bool IsLastDirChar(string path)
        {
            if (path != null)
            {
                int length = path.Length;
                if (length >= 1 && IsDirectorySeparator(path[length - 1]))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsExtension(string path, string ext)
        {
            string pathExt = GetExtension(path);
            // Both sides empty counts as a match, so a path with no extension matches a null or
            // empty ext. ext must include the dot, because GetExtension returns ".txt" and "txt"
            // would not compare equal.
            if (string.IsNullOrEmpty(pathExt) && string.IsNullOrEmpty(ext))
            {
                return true;
            }
            if (string.IsNullOrEmpty(pathExt) || string.IsNullOrEmpty(ext))
            {
                return false;
            }
            return pathExt.Equals(ext, StringComparison.OrdinalIgnoreCase);
        }

        public static bool HasExtension(string path)
        {
            if (path != null)
            {
                for (int i = path.Length - 1; i >= 0; i--)
                {
                    char ch = path[i];
                    if (ch == '.')
                    {
                        // A dot that ends the name, as in "a.", is not an extension.
                        return i != path.Length - 1;
                    }
                    // Reaching a separator or ':' first means the last name part has no dot, so
                    // "dir.x/file" has no extension.
                    if (ch == DirectorySeparatorChar || ch == AltDirectorySeparatorChar || ch == VolumeSeparatorChar)
                    {
                        break;
                    }
                }
            }
            return false;
        }

        private static string CombineInner(string path1, string path2)
        {
            if (path2.Length == 0)
            {
                return path1;
            }
            if (path1.Length == 0)
            {
                return path2;
            }
            char last = path1[path1.Length - 1];
            if (last != DirectorySeparatorChar && last != AltDirectorySeparatorChar && last != VolumeSeparatorChar)
            {
                return path1 + DirectorySeparatorChar + path2;
            }
            return path1 + path2;
        }

        public static string Combine(params string[] paths)
        {
            var sb = new StringBuilder();
            foreach (string path in paths)
            {
                if (path == null || path.Length == 0)
                {
                    continue;
                }
                int length = sb.Length;
                // A separator is added only when the text so far does not already end in '\' or
                // '/'; ':' is not checked here. For example, on Windows ("a", "", "b\", "c")
                // builds "a", skips "", appends "\b\", then adds "c" with no extra separator,
                // giving "a\b\c".
                if (length >= 1 && !IsDirectorySeparator(sb[length - 1]))
                {
                    sb.Append(Path.DirectorySeparatorChar);
                }
                sb.Append(path);
            }
            return sb.ToString();
        }

        private static bool IsDirectorySeparator(char c)
        {
            return c == DirectorySeparatorChar || c == AltDirectorySeparatorChar;
        }

        /// <summary>
        /// Returns how many leading characters form the root. For example, "\x" gives 1, "C:x"
        /// gives 2, "C:\x" gives 3, and "\\srv\sh\f" gives 8, which is the length of "\\srv\sh".
        /// </summary>
        private static int GetRootLength(string path)
        {
            int i = 0;
            int length = path.Length;
            if (length >= 1 && IsDirectorySeparator(path[0]))
            {
                i = 1;
                if (length >= 2 && IsDirectorySeparator(path[1]))
                {
                    i = 2;
                    int n = 2;
                    // In UNC form the loop runs past the server name and stops at the separator
                    // after the share. For "\\srv\sh\f", --n drops to 1 at index 5 and the loop
                    // continues, then drops to 0 at index 8 and the loop stops.
                    while (i < length && (!IsDirectorySeparator(path[i]) || --n > 0))
                    {
                        i++;
                    }
                }
            }
            else if (length >= 2 && path[1] == VolumeSeparatorChar)
            {
                i = 2;
                if (length >= 3 && IsDirectorySeparator(path[2]))
                {
                    i++;
                }
            }
            return i;
        }

        public static string GetDirectoryName(string path)
        {
            if (path != null)
            {
                int root = GetRootLength(path);
                int i = path.Length;
                // A path no longer than its root, such as "C:\" or "\\srv\sh", has no parent and
                // yields null.
                if (i > root)
                {
                    // Steps back to the last separator that lies beyond the root. For "C:\a\b.txt"
                    // it stops at index 4 and returns "C:\a".
                    while (i > root && path[--i] != DirectorySeparatorChar && path[i] != AltDirectorySeparatorChar)
                    {
                    }
                    // The separator is cut off, except that the root is never shortened: "C:\a"
                    // gives "C:\", a bare "a" gives an empty string, and "a\b\" gives "a\b".
                    return path.Substring(0, i);
                }
            }
            return null;
        }

        public static string GetFileName(string path)
        {
            if (path != null)
            {
                int length = path.Length;
                for (int i = length - 1; i >= 0; i--)
                {
                    char ch = path[i];
                    // ':' also ends the name, so "C:b.txt" gives "b.txt". With no separator at
                    // all, the whole path is returned.
                    if (ch == DirectorySeparatorChar || ch == AltDirectorySeparatorChar || ch == VolumeSeparatorChar)
                    {
                        return path.Substring(i + 1, length - i - 1);
                    }
                }
            }
            return path;
        }

        public static string GetFileNameWithoutExtension(string path)
        {
            path = GetFileName(path);
            if (path != null)
            {
                // Only the last dot counts, so "a.tar.gz" gives "a.tar" and ".bashrc" gives an
                // empty string.
                int i = path.LastIndexOf('.');
                if (i == -1)
                {
                    return path;
                }
                return path.Substring(0, i);
            }
            return null;
        }

        public static string GetExtension(string path)
        {
            if (path == null)
            {
                return null;
            }
            int length = path.Length;
            for (int i = length - 1; i >= 0; i--)
            {
                char ch = path[i];
                // The result keeps its leading dot. A trailing dot, no dot, or a dot that appears
                // only in a directory part all give an empty string; only null input gives null.
                if (ch == '.')
                {
                    if (i != length - 1)
                    {
                        return path.Substring(i, length - i);
                    }
                    return string.Empty;
                }
                if (ch == DirectorySeparatorChar || ch == AltDirectorySeparatorChar || ch == VolumeSeparatorChar)
                {
                    break;
                }
            }
            return "";
        }

        public static string ChangeExtension(string path, string extension)
        {
            if (path == null)
            {
                return null;
            }

            string result = path;
            for (int i = path.Length - 1; i >= 0; i--)
            {
                char ch = path[i];
                if (ch == '.')
                {
                    // Cutting at the last dot of the name part removes the old extension. Without
                    // such a dot the path is kept whole.
                    result = path.Substring(0, i);
                    break;
                }
                if (ch == DirectorySeparatorChar || ch == AltDirectorySeparatorChar || ch == VolumeSeparatorChar)
                {
                    break;
                }
            }

            // A null extension only removes the old one, and an empty path is returned unchanged.
            // A missing dot is added: ("a.txt", "md") and ("a.txt", ".md") both give "a.md", while
            // "" gives "a.".
            if (extension != null && path.Length != 0)
            {
                if (extension.Length == 0 || extension[0] != '.')
                {
                    result += ".";
                }
                result += extension;
            }
            return result;
        }

        public static bool HasDirectory(string path)
        {
            if (path != null)
            {
                for (int i = 0; i < path.Length; i++)
                {
                    // Only '\' and '/' count here, so drive-relative "C:a" reports no directory.
                    if (IsDirectorySeparator(path[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsValidExtension(string ext)
        {
            // ext must not be null. A valid extension has at least two characters, a leading dot,
            // no trailing dot, something other than dots after the first, and none of the
            // platform's invalid file-name characters. For example, ".txt" and ".a.b" pass, while
            // "txt", ".", ".." and ".txt." fail.
            if (ext.Length < 2
                || ext.Any(c => Path.GetInvalidFileNameChars().Contains(c))
                || !ext.StartsWith(".")
                || ext.EndsWith(".")
                || ext.Skip(1).All(c => c == '.'))
            {
                return false;
            }
            return true;
        }

        public static bool IsValidFileName(string filename)
        {
            return !InvalidFileNameRegex.IsMatch(filename);
        }
    }
}
