/*
 * Abstract base for archive readers: subclasses load a header from a stream, answer listing,
 * counting and existence queries with an optional wildcard or regex filter, and return one file's
 * data by path.
 */
using System.Collections.Generic;
using System.IO;

namespace AlbeTix.Tes
{
    public abstract class TesArchiveFile
    {
        public static readonly uint FileSignature;
        public TesArchiveFile()
        {
            // Each instance starts with a code page 1252 encoding, which subclasses reach through
            // TesEnc.
            TesEnc=new TesEncoding("1252", TesEncodingOptions.None);
        }

        public abstract void LoadHeader(Stream stream, bool resolveFileSize = true);
        public abstract List<TesBsaFileInfo> GetFileInfoList(string wildcard = null, bool useRegex = false);
        public abstract List<string> GetFileList(string wildcard = null, bool useRegex = false);
        public abstract bool IsFileExist(string filePath);
        public abstract int GetFileCount(string wildcard = null, bool useRegex = false);
        public abstract byte[] GetFileData(Stream stream, string filePath, int desiredLength = 0);

        public abstract TesBsaVersion GetBsaVersion();

        protected TesEncoding TesEnc { get; set; }

        protected bool Loaded;
    }
}
