/*
 * Reads game archive files by path. LoadHeader reads the first four bytes to choose a BA2 or a BSA
 * reader, rewinds, and lets that reader parse the header and keep the entry index. GetFileList and
 * GetFileData go to that same reader, and GetFileData reopens the file at FilePath on each call,
 * so LoadHeader must run first and the file must still exist. ExtractFileData writes one entry's
 * full data to disk. TesBsaFileInfo holds an entry's name, compression flag and sizes.
 */
using System.Collections.Generic;
using System.IO;

namespace AlbeTix.Tes
{
    /// <summary>
    /// アーカイブ内のファイル情報
    /// </summary>
    public class TesBsaFileInfo
    {
        public string FileName { get; set; }
        public bool Compressed { get; set; }
        public uint FileSize { get; set; }
        public uint CompressedSize { get; set; }
    }

    /// <summary>
    /// アーカイブ ファイル (BSA/BA2) をパスで扱うリーダ。
    /// 形式はファイル先頭のシグネチャで選び、処理は TesArchiveFile の各実装に任せる。
    /// </summary>
    public class TesBsaReader
    {
        /// <summary>
        /// アーカイブ ファイルパス
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Set by LoadHeader and null until then, so the other methods need LoadHeader to have been
        /// called first.
        /// </summary>
        private TesArchiveFile Archive;

        /// <summary>
        /// ヘッダを読み込む
        /// </summary>
        /// <param name="filePath">アーカイブ ファイルパス</param>
        /// <param name="resolveFileSize">圧縮ファイルの元サイズを解決するかどうか</param>
        public void LoadHeader(string filePath, bool resolveFileSize = true)
        {
            using (FileStream stream = OpenStream(filePath))
            {
                //シグネチャで形式を選ぶ (BA2 以外は BSA として読み、不正なら BSA 側で例外)
                uint sig;
                // leaveOpen is true so that disposing this reader does not close the stream the
                // archive reader still has to parse.
                using (BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.ASCII, true))
                {
                    // A file shorter than four bytes makes this throw EndOfStreamException before
                    // any reader is chosen.
                    sig = reader.ReadUInt32();
                }
                // Rewinds so the chosen reader parses the header from offset 0, signature
                // included.
                stream.Position = 0;
                Archive = (sig == TesArchiveFileBa2.FileSignature) ? (TesArchiveFile)new TesArchiveFileBa2() : new TesArchiveFileBsa();
                Archive.LoadHeader(stream, resolveFileSize);
            }
            FilePath = filePath;
        }

        /// <summary>
        /// 含まれるファイルのリストを取得する
        /// </summary>
        public List<string> GetFileList(string wildcard = null, bool useRegex = false)
        {
            return Archive.GetFileList(wildcard, useRegex);
        }

        /// <summary>
        /// ファイルのデータを取得する
        /// </summary>
        /// <param name="filePath">アーカイブ内のファイルパス</param>
        /// <param name="desiredLength">取得希望バイト数 (0 なら全体)</param>
        public byte[] GetFileData(string filePath, int desiredLength = 0)
        {
            // The stream is opened only for this read, so no file handle stays open between calls.
            using (FileStream stream = OpenStream(FilePath))
            {
                return Archive.GetFileData(stream, filePath, desiredLength);
            }
        }

        /// <summary>
        /// ファイルを取り出して保存する
        /// </summary>
        /// <param name="filePath">アーカイブ内のファイルパス</param>
        /// <param name="outPath">保存先パス</param>
        public void ExtractFileData(string filePath, string outPath)
        {
            // desiredLength is left at 0, so the whole entry is written.
            File.WriteAllBytes(outPath, GetFileData(filePath));
        }

        private static FileStream OpenStream(string filePath)
        {
            // FileShare.ReadWrite lets the archive stay open for reading while other processes
            // hold it open, even for writing.
            return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }
    }
}
