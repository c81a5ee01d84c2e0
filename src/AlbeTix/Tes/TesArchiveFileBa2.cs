/*
 * Reads a BA2 archive with signature BTDX and version 1, then answers file lists, existence checks
 * and file-data reads from it. LoadHeader first resets the instance. ReadHeader then fills Header,
 * and ReadFileRecords builds FileRecs and the name-keyed FileDic. Every query method afterwards
 * requires Loaded and the GNRL archive type, and works only from FileDic. GetFileData needs the
 * archive stream passed in again; it seeks to the recorded offset and returns either decoded or
 * raw bytes. Failures reach callers as TesException: end-of-stream becomes BsaBadEOF, existing
 * TesExceptions pass through, and anything else, including argument and state errors, is wrapped
 * as BsaReadError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace AlbeTix.Tes
{
    /// <summary>
    /// One instance holds one archive's parsed index. LoadHeader must succeed before any other
    /// public method works, and loading a second stream replaces the first archive's state
    /// entirely.
    /// </summary>
    public class TesArchiveFileBa2 : TesArchiveFile
    {
        /// <summary>
        /// The four ASCII bytes BTDX read as a little-endian uint32. ReadHeader checks the
        /// signature as a string rather than against this value.
        /// </summary>
        public static readonly uint FileSignature = 0x58445442; //"BTDX"

        //-----------------------------------------------------------------------
        // ヘッダ情報
        //-----------------------------------------------------------------------
        private TesArchiveBa2HeaderRec Header { get; set; }

        //-----------------------------------------------------------------------
        // フィールド (管理情報)
        //-----------------------------------------------------------------------
        private List<TesArchiveBa2FileRec> FileRecs = new List<TesArchiveBa2FileRec>();
        /// <summary>
        /// Keys are the lowercased names from the name table, and comparison ignores case, so
        /// lookups match whatever case the caller uses.
        /// </summary>
        private Dictionary<string, TesArchiveBa2FileRec> FileDic = new Dictionary<string, TesArchiveBa2FileRec>(StringComparer.OrdinalIgnoreCase);

        //-----------------------------------------------------------------------
        // コンストラクタ
        //-----------------------------------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TesArchiveFileBa2()
            : base()
        {
        }

        //-----------------------------------------------------------------------
        // データ アクセス メソッド
        //-----------------------------------------------------------------------

        /// <summary>
        /// ヘッダ部を読み込む
        /// </summary>
        /// <param name="reader">データ リーダのインスタンス</param>
        private void ReadHeader(TesBinaryReader reader)
        {
            // Header is replaced before any field is read. After a failed read it therefore holds
            // a partly filled record, and GetBsaVersion returns Fallout4 for it.
            Header = new TesArchiveBa2HeaderRec();

            //ヘッダー
            Header.Signature = reader.ReadAsciiString(4);

            //バージョンコード
            Header.Version = reader.ReadUInt32();

            //アーカイブの種類 (General/DirectX)
            Header.TypeSignature = reader.ReadAsciiString(4);

            //ファイル数
            Header.FileCount = reader.ReadUInt32();

            //ファイルテーブルの位置
            Header.FileTablePos = reader.ReadInt64();

            //ヘッダチェック
            if (Header.Signature != "BTDX")
            {
                // Both checks run only after all five fields, 24 bytes in total, have been read.
                // The message shows the four signature characters re-encoded as a little-endian
                // uint32.
                throw new TesException(
                          "$AlbeTix.TesException.BsaBadHeader,Invalid bsa format. (unexpected header 0x{0:X8})",
                          BitConverter.ToUInt32(Encoding.ASCII.GetBytes(Header.Signature), 0));
            }
            // Only version code 1 is accepted; any other code stops the load before the file table
            // is read.
            if (Header.Version != 1u)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaUnsupportedVersion,Unsupported bsa version. (version code=0x{0:X})",
                          Header.Version);
            }
        }

        /// <summary>
        /// アーカイブファイル形式を取得する
        /// </summary>
        public override TesBsaVersion GetBsaVersion()
        {
            TesBsaVersion ret = TesBsaVersion.Unknown;

            // Any non-null Header maps to Fallout4. Unknown is returned only while ReadHeader has
            // never run on this instance.
            if (Header != null)
            {
                ret = TesBsaVersion.Fallout4;
            }
            return ret;
        }

        /// <summary>
        /// ファイルレコードを読み込む
        /// </summary>
        /// <param name="reader">データ リーダのインスタンス</param>
        private void ReadFileRecords(TesBinaryReader reader)
        {
            //バックアップ
            long baseOffset = reader.BaseStream.Position;
            // baseOffset holds the position right after the 24-byte header, where the record table
            // starts. The reader returns there once the names have been collected.
            FileRecs.Clear();
            FileDic.Clear();

            // Archives of any type other than GNRL stop here, before the name table at
            // FileTablePos is touched.
            if (Header.FileType != TesBa2FileType.GNRL)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                          Header.FileType);
            }

            //ファイルパス一覧をまとめて読み込む
            reader.BaseStream.Position = Header.FileTablePos;
            // Names are read first from FileTablePos, one per file and in record order. The
            // records are then filled by walking FileRecs, so the i-th name is paired with the
            // i-th record purely by position.
            for (uint ii = 0; ii < Header.FileCount; ii++)
            {
                TesArchiveBa2FileRec fileRec = new TesArchiveBa2FileRec();
                // Lowercasing here makes FileDic keys, listed names and lookups all share one
                // case.
                fileRec.Name = reader.ReadWString().ToLower();

                //パスを管理リストに追加
                FileRecs.Add(fileRec);
                // This uses indexer assignment rather than Add, so a repeated name never throws.
                // The later record replaces the earlier one in FileDic, while FileRecs keeps both,
                // which keeps the positional pairing intact.
                FileDic[fileRec.Name] = fileRec;
            }

            //ファイルレコードの位置に移動
            reader.BaseStream.Position = baseOffset;

            //形式ごとにファイルレコードを読み込む
            if (Header.FileType == TesBa2FileType.GNRL)
            {
                //一般タイプレコード
                foreach (TesArchiveBa2FileRec fileRec in FileRecs)
                {
                    // Each general record is 36 bytes: NameHash, Ext and DirHash, an unknown
                    // 4-byte field, an 8-byte offset, packed and unpacked sizes, and a trailing
                    // unknown 4-byte field. The discarded reads keep the reader aligned on the
                    // next record.
                    fileRec.NameHash = reader.ReadUInt32();
                    fileRec.Ext = reader.ReadUInt32();
                    fileRec.DirHash = reader.ReadUInt32();
                    reader.ReadUInt32(); //unknown(flag?)
                    fileRec.Offset = reader.ReadInt64();
                    fileRec.PackedSize = reader.ReadUInt32();
                    fileRec.Size = reader.ReadUInt32();
                    reader.ReadUInt32(); //unknown
                }
            }
            else if (Header.FileType == TesBa2FileType.DX10)
            {
                //テクスチャタイプレコード
                foreach (TesArchiveBa2FileRec fileRec in FileRecs)
                {
                    // A texture record has a fixed 27-byte part followed by NumChunks chunk
                    // entries, so its total length differs from file to file.
                    fileRec.NameHash = reader.ReadUInt32();
                    fileRec.Ext = reader.ReadUInt32();
                    fileRec.DirHash = reader.ReadUInt32();
                    reader.ReadUInt32(); //unknown(flag?)
                    fileRec.NumChunks = reader.ReadByte();
                    fileRec.ChunkHeaderSize = reader.ReadUInt16();
                    fileRec.Height = reader.ReadUInt16();
                    fileRec.Width = reader.ReadUInt16();
                    fileRec.NumMips = reader.ReadByte();
                    fileRec.DxgiFormat = reader.ReadByte();
                    fileRec.CubeMaps = reader.ReadUInt16();
                    // Each chunk entry is 24 bytes: an 8-byte offset, two 4-byte sizes, 2-byte
                    // start and end mips, and an unknown 4-byte field. The entries are appended to
                    // TexChunks in file order.
                    for (int ii = 0; ii < fileRec.NumChunks; ii++)
                    {
                        TesArchiveBa2TexChunkRec chunkRec = new TesArchiveBa2TexChunkRec();
                        chunkRec.Offset = reader.ReadInt64();
                        chunkRec.PackedSize = reader.ReadUInt32();
                        chunkRec.Size = reader.ReadUInt32();
                        chunkRec.StartMip = reader.ReadUInt16();
                        chunkRec.EndMip = reader.ReadUInt16();
                        reader.ReadUInt32(); //unknown
                        fileRec.TexChunks.Add(chunkRec);
                    }
                }
            }
            else
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                          Header.FileType);
            }
        }

        //-----------------------------------------------------------------------
        // アーカイブ操作メソッド (実装)
        //-----------------------------------------------------------------------

        /// <summary>
        /// ヘッダを読み込む
        /// </summary>
        /// <param name="stream">アーカイブ ファイル ストリーム</param>
        /// <param name="resolveFileSize">圧縮ファイルの元サイズを解決するかどうか</param>
        public override void LoadHeader(Stream stream, bool resolveFileSize = true)
        {
            try
            {
                //-----------------------------------------------------------------------
                // 引数チェック
                //-----------------------------------------------------------------------

                if (stream == null)
                {
                    // ArgumentNullException is not a TesException, so the generic catch below
                    // rethrows it as BsaReadError with this exception as the inner one.
                    throw new ArgumentNullException("stream");
                }

                //-----------------------------------------------------------------------
                // アーカイブ ファイル読み込み
                //-----------------------------------------------------------------------

                this.Loaded = false;
                // Loaded is cleared and both collections are emptied before reading. A load that
                // fails midway therefore leaves no usable index, and every query throws until a
                // later load succeeds.
                FileRecs.Clear();
                FileDic.Clear();

                // ReadHeader must run before ReadFileRecords. The latter needs Header and relies
                // on the stream sitting right after the header when it saves baseOffset.
                using (TesBinaryReader reader = new TesBinaryReader(stream, TesEnc, false, true))
                {
                    //ヘッダ部
                    ReadHeader(reader);

                    //ファイルレコード部
                    ReadFileRecords(reader);
                }

                //読み込み完了
                this.Loaded = true;
            }
            catch (EndOfStreamException ex)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaBadEOF,Invalid bsa format. (unexpected EOF)", ex);
            }
            catch (TesException)
            {
                //ここで処理する例外
                throw;
            }
            catch (Exception ex)
            {
                //想定外の例外
                throw new TesException(
                          "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", ex);
            }
        }

        /// <summary>
        /// 含まれるファイルのリストを取得する
        /// </summary>
        /// <param name="wildcard">
        /// ワイルドカードパターン。useRegexがfalseならワイルドカード指定。
        /// trueなら正規表現。
        /// nullなら絞り込み無し。</param>
        /// <param name="useRegex">
        /// 正規表現かどうか
        /// </param>
        /// <returns>含まれるファイル情報のリスト</returns>
        public override List<TesBsaFileInfo> GetFileInfoList(string wildcard = null, bool useRegex = false)
        {
            List<TesBsaFileInfo> infoList = new List<TesBsaFileInfo>();
            try
            {
                // The not-loaded InvalidOperationException is wrapped by the generic catch, so
                // callers see a TesException with code BsaReadError.
                if (!this.Loaded)
                {
                    throw new InvalidOperationException("header does not loaded");
                }

                if (Header.FileType != TesBa2FileType.GNRL)
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                              Header.FileType);
                }

                //-----------------------------------
                // 正規表現変換
                //-----------------------------------
                Regex regex = null;
                // A null wildcard means no filtering. Otherwise the text is used either as a raw
                // regex or as a wildcard converted below, and matching always ignores case.
                if (wildcard != null)
                {
                    string reWildcard = wildcard;
                    if (!useRegex)
                    {
                        //ワイルドカード > 正規表現変換
                        reWildcard = Regex.Escape(wildcard);
                        // "*" matches across characters but not across a backslash, so it stays
                        // within one path segment. The pattern is anchored at both ends, so it
                        // matches the whole folder\file path.
                        reWildcard = reWildcard.Replace(@"\*", @"[^\\]*?");
                        // A question mark becomes a dot and so matches any single character,
                        // including a backslash, unlike the star.
                        reWildcard = reWildcard.Replace(@"\?", ".");
                        // Anchoring makes a wildcard match the whole name. A raw regex passed with
                        // useRegex true is not anchored, so it matches any name that merely
                        // contains it.
                        reWildcard = "^" + reWildcard + "$";
                    }
                    // An invalid raw pattern makes the Regex constructor throw ArgumentException,
                    // which reaches the caller as BsaReadError.
                    regex = new Regex(reWildcard, RegexOptions.IgnoreCase);
                }

                // Results follow the dictionary's enumeration. A name repeated in the archive
                // appears only once, taken from its last record.
                foreach (TesArchiveBa2FileRec fileRec in FileDic.Values)
                {
                    if (regex == null || regex.IsMatch(fileRec.Name))
                    {
                        //情報作成
                        TesBsaFileInfo info = new TesBsaFileInfo();
                        info.FileName = fileRec.Name;
                        info.Compressed = fileRec.IsCompressed;
                        // For compressed entries, Size is reported as the file size and PackedSize
                        // as the compressed size. Uncompressed entries report Size for both.
                        if (fileRec.IsCompressed)
                        {
                            info.FileSize = fileRec.Size;
                            info.CompressedSize = fileRec.PackedSize;
                        }
                        else
                        {
                            info.FileSize = info.CompressedSize = fileRec.Size;
                        }
                        infoList.Add(info);
                    }
                }
            }
            catch (TesException)
            {
                //ここで処理する例外
                throw;
            }
            catch (Exception ex)
            {
                //想定外の例外
                throw new TesException(
                          "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", ex);
            }
            // When nothing matches, an empty list is returned; any exception propagates instead of
            // a partial list.
            return infoList;
        }

        /// <summary>
        /// 含まれるファイルのリストを取得する
        /// </summary>
        /// <param name="wildcard">
        /// ワイルドカードパターン。useRegexがfalseならワイルドカード指定。
        /// trueなら正規表現。
        /// nullなら絞り込み無し。</param>
        /// <param name="useRegex">
        /// 正規表現かどうか
        /// </param>
        /// <returns>含まれるファイルパスのリスト</returns>
        public override List<string> GetFileList(string wildcard = null, bool useRegex = false)
        {
            List<string> fileList = new List<string>();
            try
            {
                if (!this.Loaded)
                {
                    throw new InvalidOperationException("header does not loaded");
                }

                if (Header.FileType != TesBa2FileType.GNRL)
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                              Header.FileType);
                }

                //-----------------------------------
                // 正規表現変換
                //-----------------------------------
                Regex regex = null;
                if (wildcard != null)
                {
                    string reWildcard = wildcard;
                    if (!useRegex)
                    {
                        //ワイルドカード > 正規表現変換
                        reWildcard = Regex.Escape(wildcard);
                        // Example: meshes\*.nif escapes to meshes\\\*\.nif and becomes
                        // ^meshes\\[^\\]*?\.nif$. That matches meshes\a.nif but not
                        // meshes\sub\a.nif.
                        reWildcard = reWildcard.Replace(@"\*", @"[^\\]*?");
                        reWildcard = reWildcard.Replace(@"\?", ".");
                        reWildcard = "^" + reWildcard + "$";
                    }
                    regex = new Regex(reWildcard, RegexOptions.IgnoreCase);
                }

                foreach (TesArchiveBa2FileRec fileRec in FileDic.Values)
                {
                    if (regex == null || regex.IsMatch(fileRec.Name))
                    {
                        // The lowercased stored names are returned, so their case can differ from
                        // the pattern the caller passed.
                        fileList.Add(fileRec.Name);
                    }
                }
            }
            catch (TesException)
            {
                //ここで処理する例外
                throw;
            }
            catch (Exception ex)
            {
                //想定外の例外
                throw new TesException(
                          "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", ex);
            }
            return fileList;
        }

        /// <summary>
        /// ファイルの存在チェック
        /// </summary>
        /// <param name="filePath">ファイルパス文字列</param>
        /// <returns>
        /// アーカイブ内にファイルが存在するかどうか</returns>
        public override bool IsFileExist(string filePath)
        {
            bool ret = false;
            try
            {
                //-----------------------------------------------------------------------
                // 引数チェック
                //-----------------------------------------------------------------------

                if (string.IsNullOrEmpty(filePath))
                {
                    // An empty path raises the same ArgumentNullException as null. The generic
                    // catch wraps it as BsaReadError rather than returning false.
                    throw new ArgumentNullException("filePath");
                }

                //-----------------------------------------------------------------------
                // アーカイブの状態をチェック
                //-----------------------------------------------------------------------

                if (!this.Loaded)
                {
                    throw new InvalidOperationException("header does not loaded");
                }

                //-----------------------------------------------------------------------
                // アーカイブ情報の取得
                //-----------------------------------------------------------------------
                if (Header.FileType != TesBa2FileType.GNRL)
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                              Header.FileType);
                }

                // The dictionary already ignores case, but the key must otherwise match the stored
                // name exactly, including its separators.
                string key = filePath.ToLower();
                ret = FileDic.ContainsKey(key);
            }
            catch (TesException)
            {
                //ここで処理する例外
                throw;
            }
            catch (Exception ex)
            {
                //想定外の例外
                throw new TesException(
                          "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", ex);
            }
            return ret;
        }

        /// <summary>
        /// 含まれるファイル数を取得する
        /// </summary>
        /// <param name="wildcard">ワイルドカードパターン</param>
        /// <param name="useRegex">
        /// 正規表現かどうか
        /// </param>
        /// <returns>含まれるファイル数</returns>
        public override int GetFileCount(string wildcard = null, bool useRegex = false)
        {
            int ret = 0;
            try
            {
                //-----------------------------------------------------------------------
                // アーカイブの状態をチェック
                //-----------------------------------------------------------------------

                if (!this.Loaded)
                {
                    throw new InvalidOperationException("header does not loaded");
                }

                //-----------------------------------------------------------------------
                // アーカイブ情報の取得
                //-----------------------------------------------------------------------
                if (Header.FileType != TesBa2FileType.GNRL)
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                              Header.FileType);
                }

                // A null wildcard returns the dictionary count directly. Any other value, even an
                // empty string, goes through GetFileList: an empty wildcard becomes ^$, which
                // matches no name and gives 0.
                if (wildcard == null)
                {
                    //フィルタなし
                    ret = FileDic.Count;
                }
                else
                {
                    //ファイル一覧を絞り込み
                    ret = this.GetFileList(wildcard, useRegex).Count;
                }
            }
            catch (TesException)
            {
                //ここで処理する例外
                throw;
            }
            catch (Exception ex)
            {
                //想定外の例外
                throw new TesException(
                          "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", ex);
            }
            return ret;
        }

        /// <summary>
        /// ファイルのデータを取得する
        /// </summary>
        /// <param name="stream">アーカイブ ファイル ストリーム</param>
        /// <param name="filePath">ファイルパス文字列</param>
        /// <param name="desiredLength">取得希望バイト数</param>
        /// <returns>ファイルデータ (失敗時はnull)</returns>
        public override byte[] GetFileData(Stream stream, string filePath, int desiredLength = 0)
        {
            byte[] data = null;
            try
            {
                //-----------------------------------------------------------------------
                // 引数チェック
                //-----------------------------------------------------------------------

                if (stream == null)
                {
                    throw new ArgumentNullException("stream");
                }

                if (string.IsNullOrEmpty(filePath))
                {
                    throw new ArgumentNullException("filePath");
                }

                //-----------------------------------------------------------------------
                // アーカイブの状態をチェック
                //-----------------------------------------------------------------------

                if (!this.Loaded)
                {
                    throw new InvalidOperationException("header does not loaded");
                }

                //-----------------------------------------------------------------------
                // アーカイブ情報の取得
                //-----------------------------------------------------------------------
                if (Header.FileType != TesBa2FileType.GNRL)
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})",
                              Header.FileType);
                }

                string key = filePath.ToLower();
                // An unknown path raises BsaFileNotFoundInBsa, which passes through the
                // TesException catch unchanged.
                if (!FileDic.ContainsKey(key))
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaFileNotFoundInBsa,File '{0}' not found in bsa file.",
                              filePath);
                }
                TesArchiveBa2FileRec fileRec = FileDic[key];

                //-----------------------------------------------------------------------
                // データ取得
                //-----------------------------------------------------------------------

                using (TesBinaryReader reader = new TesBinaryReader(stream, TesEnc, false, true))
                {
                    //ファイルへ移動
                    reader.BaseStream.Seek(fileRec.Offset, SeekOrigin.Begin);

                    // The seek above moves the caller's stream to Offset from the stream start and
                    // leaves it wherever the read ends.
                    if (fileRec.IsCompressed)
                    {
                        //圧縮ファイル
                        try
                        {
                            // Size, PackedSize and desiredLength are handed to the reader as they
                            // are. Corrupt compressed data surfaces as InvalidDataException and is
                            // reported as BsaDeflateDecode.
                            data = reader.ReadCompressedDataBA2((int)fileRec.Size, (int)fileRec.PackedSize, desiredLength);
                        }
                        catch (InvalidDataException ex)
                        {
                            //データ破損
                            throw new TesException(
                                      "$AlbeTix.TesException.BsaDeflateDecode,Invalid bsa format. (deflate decode failed)", ex);
                        }
                    }
                    else
                    {
                        //未圧縮
                        int length = (int)fileRec.Size;
                        // Example: Size 1000 with desiredLength 64 reads 64 bytes. A desiredLength
                        // of 0 or below reads all 1000.
                        if (desiredLength > 0)
                        {
                            length = Math.Min(length, desiredLength);
                        }
                        data = reader.ReadBytes(length);
                    }
                }
            }
            catch (EndOfStreamException ex)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaBadEOF,Invalid bsa format. (unexpected EOF)", ex);
            }
            catch (TesException)
            {
                //ここで処理する例外
                throw;
            }
            catch (Exception ex)
            {
                //想定外の例外
                throw new TesException(
                          "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)", ex);
            }
            return data;
        }
    }
}
