/*
 * Reads Bethesda BSA archives with version codes 0x67, 0x68 and 0x69, and serves file lists,
 * existence checks and file bytes from them. LoadHeader runs fixed steps on one reader. ReadHeader
 * validates the 36-byte header through CheckFormat, and ReadFolderRecords reads the folder
 * entries. ReadFileRecordBlocks walks each folder's name and file records, and ReadFileNameBlocks
 * attaches file names and fills FileDic with folder\file paths. ReadOriginalFileSize optionally
 * seeks to each compressed file for its unpacked size. Later queries use only FileDic and a stream
 * passed in again, and GetFileData decodes LZ4 for 0x69 and the older decoder otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace AlbeTix.Tes
{
    /// <summary>
    /// Archive 定数
    /// </summary>
    internal class TesArchiveBsaConst
    {
        /// <summary>
        /// ReadHeader compares this with the first four bytes read as a uint32, so the value is the
        /// signature in little-endian byte order.
        /// </summary>
        public const uint Header = 0x00415342;             //Header (BSA\0)

        /// <summary>
        /// CheckFormat accepts only these three codes and GetBsaVersion maps each one to its enum
        /// value. Record layout and decoder choice branch on VersionSkyrimSE.
        /// </summary>
        public const uint VersionOblivion = 0x67;          //バージョン (Oblivion)
        public const uint VersionSkyrim = 0x68;            //バージョン (Skyrim)
        public const uint VersionSkyrimSE = 0x69;          //バージョン (Skyrim, Special Edition)

        public const int HashLength = 8;                   //ハッシュ長
    }

    /// <summary>
    /// Archive フラグ
    /// </summary>
    internal class TesArchiveBsaArchiveFlags
    {
        /// <summary>
        /// CheckFormat requires both IncludeDirNames and IncludeFileNames. CompressedArchive sets
        /// the default that each file's invert bit flips.
        /// </summary>
        public const uint IncludeDirNames = 0x0001;        //フォルダ名 (使用可能性あり)
        public const uint IncludeFileNames = 0x0002;       //ファイル名 (使用可能性あり)
        public const uint CompressedArchive = 0x0004;      //デフォルト圧縮有り (これを設定するとアーカイブ全体がデフォルト圧縮相当となる)
        public const uint RetainDirNames = 0x0008;         //フォルダ名を保持
        public const uint RetainFileNames = 0x0010;        //ファイル名を保持
        public const uint RetainFileNamesOffset = 0x0020;  //ファイル名オフセットを保持
        public const uint Xbox360Archive = 0x0040;         //XBox360でサポートされているアーカイブ
        public const uint RetainStringDuringStartup = 0x0080; //起動中に文字列を保持
        public const uint EmbedFileName = 0x0100;          //ファイル名がBlobの前にある(SLE,FO3,FNW,FO4,FO4VR)
        /// <summary>
        /// CheckFormat clears this flag unless Xbox360Archive is also set, and rejects the archive
        /// when both are present.
        /// </summary>
        public const uint XMemCodec = 0x0200;              //アーカイブは Xbox360 で圧縮されている
    }

    /// <summary>
    /// ファイル フラグ
    /// </summary>
    internal class TesArchiveBsaFileFlags
    {
        public const uint Meshes = 0x0001;                //メッシュ
        public const uint Textures = 0x0002;              //テクスチャ
        public const uint Menus = 0x0004;                 //ユーザーインターフェース
        public const uint Sounds = 0x0008;                //音
        public const uint Voices = 0x0010;                //音声ファイル
        public const uint Shaders = 0x0020;               //コンパイルされたシェーダー
        public const uint Trees = 0x0040;                 //樹木
        public const uint Fonts = 0x0080;                 //フォント
        public const uint Miscellaneous = 0x0100;         //雑
    }

    /// <summary>
    /// ヘッダ情報
    /// </summary>
    internal class TesArchiveBsaHeaderRec
    {
        /// <summary>
        /// 05..0x08 Version
        /// </summary>
        public uint Version { get; set; }
        /// <summary>
        /// 09..0x0C FolderRecordOffset
        /// </summary>
        public long FolderRecordOffset { get; set; }
        /// <summary>
        /// 0D..0x10 ArchiveFlags
        /// </summary>
        public uint ArchiveFlags { get; set; }
        /// <summary>
        /// 11..0x14 FolderCount
        /// </summary>
        public uint FolderCount { get; set; }
        /// <summary>
        /// 15..0x18 FileCount
        /// </summary>
        public uint FileCount { get; set; }
        /// <summary>
        /// 19..0x1C TotalFolderNameLength
        /// </summary>
        public uint TotalFolderNameLength { get; set; }
        /// <summary>
        /// 1D..0x20 TotalFileNameLength
        /// </summary>
        public uint TotalFileNameLength { get; set; }
        /// <summary>
        /// 21..0x24 FileFlags
        /// </summary>
        public uint FileFlags { get; set; }
        /// <summary>
        /// エンディアン一致判定
        /// </summary>
        public bool IsBigEndian
        {
            get
            {
                // Always false, so LoadHeader and GetFileData never switch the reader to
                // big-endian reading.
                return false;
            }
        }

        /// <summary>
        /// フォーマットチェック
        /// </summary>
        public void CheckFormat()
        {
            // Any version code other than the three known ones is rejected before the offset and
            // flag checks.
            if (Version != TesArchiveBsaConst.VersionOblivion
             && Version != TesArchiveBsaConst.VersionSkyrim
             && Version != TesArchiveBsaConst.VersionSkyrimSE)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaUnsupportedVersion,Unsupported bsa version. (version code=0x{0:X})",
                          Version);
            }
            // The header is nine 4-byte fields, 36 bytes in all. Folder records must therefore
            // start right after it, and any other stored offset is rejected.
            if (FolderRecordOffset != 36L)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaBadOffset,Invalid bsa format. (unexpected offset 0x{0:X})",
                          FolderRecordOffset);
            }
            // Both name flags are required because every lookup is keyed by the folder\file path
            // built from these names.
            if (!HasArchiveFlag(TesArchiveBsaArchiveFlags.IncludeDirNames)
             || !HasArchiveFlag(TesArchiveBsaArchiveFlags.IncludeFileNames))
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaUnsupportedFlags,Unsupported bsa format. (IncludeDirNames/IncludeFileNames flags not set)");
            }
            //フラグのチェック
            if (!HasArchiveFlag(TesArchiveBsaArchiveFlags.Xbox360Archive))
            {
                //Xbox 360 アーカイブでなければ XMemCodec フラグは無視する
                ArchiveFlags &= ~TesArchiveBsaArchiveFlags.XMemCodec;
            }
            // The mask above rewrites ArchiveFlags itself, so later flag checks see the adjusted
            // value. This check fails only when Xbox360Archive and XMemCodec are both set.
            if (HasArchiveFlag(TesArchiveBsaArchiveFlags.XMemCodec))
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaUnsupportedXMemCodec,Unsupported bsa format. (XMemCodec flag)");
            }
        }

        /// <summary>
        /// ファイル名が埋め込まれているかどうか
        /// </summary>
        public bool IsEmbedFileName()
        {
            // Oblivion archives (0x67) never report embedded names, even with 0x100 set.
            // ReadOriginalFileSize and GetFileData skip a leading name only when this returns
            // true.
            if (Version >= TesArchiveBsaConst.VersionSkyrim
             && HasArchiveFlag(TesArchiveBsaArchiveFlags.EmbedFileName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// フラグのチェック
        /// </summary>
        /// <param name="flag">フラグ</param>
        /// <returns>フラグが立っていたら true</returns>
        public bool HasArchiveFlag(uint flag)
        {
            // A mask with several bits returns true only when every one of them is set, and a mask
            // of 0 always returns true.
            return (ArchiveFlags & flag) == flag;
        }
    }

    /// <summary>
    /// フォルダ レコード
    /// </summary>
    internal class TesArchiveBsaFolderRec
    {
        public ulong Hash { get; set; }
        public uint Count { get; set; }
        /// <summary>
        /// Offset is the stored value. RealOffset is Offset minus TotalFileNameLength, and must
        /// equal the stream position where this folder's block begins.
        /// </summary>
        public long Offset { get; set; }
        public long RealOffset { get; set; }

        public string FolderName { get; set; }

        /// <summary>
        /// Filled in record order, and later walked in the same order so file names can be paired
        /// with records by position.
        /// </summary>
        public List<TesArchiveBsaFileRec> FileRecs = new List<TesArchiveBsaFileRec>();
    }

    /// <summary>
    /// ファイル レコード
    /// </summary>
    internal class TesArchiveBsaFileRec
    {
        public ulong Hash { get; set; }
        private uint _size;
        public uint Size {
            get { return _size; }
            set {
                // Bit 0x40000000 is removed from the stored size and kept as InvertCompress. For
                // example, raw 0x40001000 sets InvertCompress and stores 0x1000, while raw
                // 0x00001000 clears it.
                if ((value & 0x40000000) != 0)
                {
                    InvertCompress = true;
                    value &= (~0x40000000u);
                }
                else
                {
                    InvertCompress = false;
                }
                _size = value;
            }
        }
        public uint Offset { get; set; }

        /// <summary>
        /// Every assignment to Size rewrites this flag, so it reflects only the most recent Size
        /// value.
        /// </summary>
        public bool InvertCompress { get; set; }

        /// <summary>
        /// Compressed is the archive's CompressedArchive flag XOR InvertCompress. OriginalSize can
        /// be trusted only while OriginalSizeResolved is true, and stays 0 for compressed files
        /// until ReadOriginalFileSize runs.
        /// </summary>
        public bool Compressed { get; set; }
        public bool OriginalSizeResolved { get; set; }
        public uint OriginalSize { get; set; }

        /// <summary>
        /// FileName is the lowercased name from the name block. FilePath is the lowercased folder
        /// name, a backslash and FileName, and serves as the FileDic key.
        /// </summary>
        public string FileName;
        public string FilePath;
    }

    /// <summary>
    /// Bethesda Softworksアーカイブ
    /// </summary>
    public class TesArchiveFileBsa : TesArchiveFile
    {
        public static readonly uint FileSignature = TesArchiveBsaConst.Header;

        /// <summary>
        /// 目次ファイルパス
        /// </summary>
        public string FilePath { get; private set; }

        //-----------------------------------------------------------------------
        // ヘッダ情報
        //-----------------------------------------------------------------------
        private TesArchiveBsaHeaderRec Header { get; set; }

        //-----------------------------------------------------------------------
        // フィールド (管理情報)
        //-----------------------------------------------------------------------
        private List<TesArchiveBsaFolderRec> FolderRecs = new List<TesArchiveBsaFolderRec>();
        /// <summary>
        /// Keys are lowercased folder\file paths compared without case. ReadFileNameBlocks uses
        /// Add, so a path repeated within one archive throws, and the load fails as BsaReadError.
        /// </summary>
        private Dictionary<string, TesArchiveBsaFileRec> FileDic = new Dictionary<string, TesArchiveBsaFileRec>(StringComparer.OrdinalIgnoreCase);

        //-----------------------------------------------------------------------
        // コンストラクタ
        //-----------------------------------------------------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TesArchiveFileBsa()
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
            // Header is replaced before reading. GetBsaVersion therefore reflects this stream even
            // when the load fails partway, and returns Unknown if the version code is not one of
            // the three known ones.
            Header = new TesArchiveBsaHeaderRec();

            //01..0x04 Signature
            uint sig = reader.ReadUInt32();
            // The signature is checked before the other eight fields are read, so a stream that is
            // not a BSA fails immediately. The CheckFormat call after the reads may clear
            // XMemCodec in ArchiveFlags.
            if (sig != TesArchiveBsaConst.Header)
            {
                throw new TesException(
                          "$AlbeTix.TesException.BsaBadHeader,Invalid bsa format. (unexpected header 0x{0:X8})",
                          sig);
            }
            //05..0x08 Version
            Header.Version = reader.ReadUInt32();
            //09..0x0C FolderRecordOffset
            Header.FolderRecordOffset = reader.ReadUInt32();
            //0D..0x10 ArchiveFlags
            Header.ArchiveFlags = reader.ReadUInt32();
            //11..0x14 FolderCount
            Header.FolderCount = reader.ReadUInt32();
            //15..0x18 FileCount
            Header.FileCount = reader.ReadUInt32();
            //19..0x1C TotalFolderNameLength
            Header.TotalFolderNameLength = reader.ReadUInt32();
            //1D..0x20 TotalFileNameLength
            Header.TotalFileNameLength = reader.ReadUInt32();
            //21..0x24 FileFlags
            Header.FileFlags = reader.ReadUInt32();
            //フォーマットチェック
            Header.CheckFormat();
        }

        /// <summary>
        /// アーカイブファイル形式を取得する
        /// </summary>
        public override TesBsaVersion GetBsaVersion()
        {
            TesBsaVersion ret = TesBsaVersion.Unknown;

            if (Header != null)
            {
                if (Header.Version == TesArchiveBsaConst.VersionOblivion)
                {
                    ret = TesBsaVersion.Oblivion;
                }
                else if (Header.Version == TesArchiveBsaConst.VersionSkyrim)
                {
                    ret = TesBsaVersion.Skyrim;
                }
                else if (Header.Version == TesArchiveBsaConst.VersionSkyrimSE)
                {
                    ret = TesBsaVersion.SkyrimSE;
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダ レコード群を読み込む
        /// </summary>
        /// <param name="reader">データ リーダのインスタンス</param>
        private void ReadFolderRecords(TesBinaryReader reader)
        {
            // Records are read back to back from the current position, which CheckFormat has
            // already pinned to 36 through FolderRecordOffset.
            for (uint index = 0; index < Header.FolderCount; index++)
            {
                TesArchiveBsaFolderRec folderRec = new TesArchiveBsaFolderRec();

                //00..07 Hash
                folderRec.Hash = reader.ReadUInt64();
                //08..11 Count
                folderRec.Count = reader.ReadUInt32();
                //12..15 Offset (※見たところ 12..1F が 16byte 固定のようだが、
                //  保証されてなさそうなので自力計算)
                if (Header.Version == TesArchiveBsaConst.VersionSkyrimSE)
                {
                    // Version 0x69 records are 24 bytes: an 8-byte hash, a 4-byte count, 4 padding
                    // bytes and an 8-byte offset. Older versions use 16 bytes with a 4-byte
                    // offset.
                    reader.ReadUInt32(); //padding
                    folderRec.Offset = reader.ReadInt64();
                }
                else
                {
                    folderRec.Offset = reader.ReadUInt32();
                }
                // Example: a stored Offset of 1500 with TotalFileNameLength 300 gives RealOffset
                // 1200. ReadFileRecordBlocks then requires this folder's block to start at
                // position 1200.
                folderRec.RealOffset = folderRec.Offset - Header.TotalFileNameLength;

                //リストに追加
                FolderRecs.Add(folderRec);
            }
        }

        /// <summary>
        /// ファイル レコード ブロック群を読み込む
        /// </summary>
        /// <param name="reader">データ リーダのインスタンス</param>
        private void ReadFileRecordBlocks(TesBinaryReader reader)
        {
            //フォルダごとのファイル レコード ブロックを読み込む
            for (int index = 0; index < FolderRecs.Count; index++)
            {
                //現在位置を保存
                long curPos = reader.BaseStream.Position;

                // Blocks must lie back to back in folder order. Each one has to start exactly
                // where the previous one ended, otherwise the load fails with BsaBadRecordOrder.
                TesArchiveBsaFolderRec folderRec = FolderRecs[index];

                //開始オフセットと一致するかどうか
                if (folderRec.RealOffset != curPos)
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaBadRecordOrder,Invalid bsa format. (unexpected record order)");
                }

                //フォルダ名
                if (Header.HasArchiveFlag(TesArchiveBsaArchiveFlags.IncludeDirNames))
                {
                    // The folder name precedes the folder's file records and is lowercased.
                    // CheckFormat guarantees IncludeDirNames, so this read always happens for a
                    // loaded header.
                    folderRec.FolderName = reader.ReadBZString().ToLower();
                }

                //ファイル レコード ブロック
                for (int ii = 0; ii < folderRec.Count; ii++)
                {
                    // Each file record is 16 bytes: an 8-byte hash, a 4-byte size carrying the
                    // invert bit, and a 4-byte data offset measured from the stream start.
                    TesArchiveBsaFileRec fileRec = new TesArchiveBsaFileRec();

                    //00..07 Hash
                    fileRec.Hash = reader.ReadUInt64();
                    //08..0B 下位:ファイルサイズ+bit上位2:圧縮反転bit
                    fileRec.Size = reader.ReadUInt32();
                    //0C..0F データオフセット
                    fileRec.Offset = reader.ReadUInt32();

                    //圧縮フラグ
                    fileRec.Compressed = Header.HasArchiveFlag(
                                             TesArchiveBsaArchiveFlags.CompressedArchive) ^ fileRec.InvertCompress;
                    // Example: CompressedArchive set with the invert bit set gives an uncompressed
                    // file, and CompressedArchive clear with the invert bit set gives a compressed
                    // one. Uncompressed files know their size at once; compressed ones wait for
                    // ReadOriginalFileSize.
                    if (!fileRec.Compressed)
                    {
                        fileRec.OriginalSize = fileRec.Size;
                        fileRec.OriginalSizeResolved = true;
                    }
                    else
                    {
                        //圧縮時は解決しなくても困らない
                        fileRec.OriginalSize = 0;
                        fileRec.OriginalSizeResolved = false;
                    }
                    folderRec.FileRecs.Add(fileRec);
                }
            }
        }

        /// <summary>
        /// ファイル名 ブロック群を読み込む
        /// </summary>
        /// <param name="reader">データ リーダのインスタンス</param>
        private void ReadFileNameBlocks(TesBinaryReader reader)
        {
            //取らないのはありえないんだが一応
            if (!Header.HasArchiveFlag(TesArchiveBsaArchiveFlags.IncludeFileNames))
            {
                return;
            }

            //フォルダ/ファイルレコードに対応するファイル名ブロックを読み込む
            foreach (TesArchiveBsaFolderRec folderRec in FolderRecs)
            {
                // The name block holds one zero-terminated name per file, in the same folder and
                // file order as the records. The nested loops therefore pair each name with its
                // record purely by position.
                foreach (TesArchiveBsaFileRec fileRec in folderRec.FileRecs)
                {
                    fileRec.FileName = reader.ReadZString().ToLower();

                    //パス情報作成
                    if (folderRec.FolderName.Length > 0)
                    {
                        // An empty folder name yields the bare file name, with no leading
                        // backslash.
                        fileRec.FilePath = folderRec.FolderName + "\\" + fileRec.FileName;
                    }
                    else
                    {
                        fileRec.FilePath = fileRec.FileName;
                    }

                    //ディクショナリに登録
                    FileDic.Add(fileRec.FilePath, fileRec);
                }
            }
        }

        /// <summary>
        /// 圧縮ファイルの元サイズを取得する
        /// </summary>
        /// <param name="reader">データ リーダのインスタンス</param>
        private void ReadOriginalFileSize(TesBinaryReader reader)
        {
            //圧縮ファイルは一つ一つoriginal sizeを見に行かないといけないという罠
            foreach (TesArchiveBsaFolderRec folderRec in FolderRecs)
            {
                foreach (TesArchiveBsaFileRec fileRec in folderRec.FileRecs)
                {
                    // Each compressed file costs a separate seek, so this pass is optional. It
                    // runs last because it moves the reader away from the sequential record area
                    // that the earlier steps read in order.
                    if (fileRec.Compressed)
                    {
                        reader.BaseStream.Seek(fileRec.Offset, SeekOrigin.Begin);
                        //名前埋込はあり得るので一応
                        if (Header.IsEmbedFileName())
                        {
                            // When IsEmbedFileName holds, the name in front of the data is
                            // skipped, so the uint32 read next is the unpacked size.
                            reader.ReadBString();
                        }
                        //ファイル先頭に元サイズが4バイトでいるので取得する
                        fileRec.OriginalSize = reader.ReadUInt32();
                        fileRec.OriginalSizeResolved = true;
                    }
                }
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
                    // ArgumentNullException is not a TesException, so the generic catch rethrows
                    // it as BsaReadError with this exception as the inner one.
                    throw new ArgumentNullException("stream");
                }

                //-----------------------------------------------------------------------
                // アーカイブ ファイル読み込み
                //-----------------------------------------------------------------------

                Loaded = false;
                // Loaded, both collections and FilePath are reset first, so a load that fails
                // midway leaves nothing queryable.
                FolderRecs.Clear();
                FileDic.Clear();
                FilePath = "";

                using (TesBinaryReader reader = new TesBinaryReader(stream, TesEnc, false, true))
                {
                    //ヘッダ部
                    ReadHeader(reader);
                    // The byte order comes from the header, so it can only be set once ReadHeader
                    // has run; every later read in this load uses it.
                    reader.BigEndian = Header.IsBigEndian;

                    //フォルダ/ファイル/ファイル名レコード部
                    ReadFolderRecords(reader);
                    // These steps must run in this order. Each one continues from where the
                    // previous one stopped, and ReadFileRecordBlocks checks every block's start
                    // against RealOffset.
                    ReadFileRecordBlocks(reader);
                    ReadFileNameBlocks(reader);

                    //圧縮ファイルのときの元ファイルサイズの取得
                    if (resolveFileSize)
                    {
                        // When resolveFileSize is false, compressed files keep OriginalSize 0, and
                        // GetFileInfoList then reports FileSize 0 for them.
                        ReadOriginalFileSize(reader);
                    }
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
                if (!this.Loaded)
                {
                    throw new InvalidOperationException("header does not loaded");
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
                        // Example: textures\*\*.dds becomes ^textures\\[^\\]*?\\[^\\]*?\.dds$,
                        // which matches only files exactly one folder below textures.
                        reWildcard = reWildcard.Replace(@"\*", @"[^\\]*?");
                        reWildcard = reWildcard.Replace(@"\?", ".");
                        reWildcard = "^" + reWildcard + "$";
                    }
                    // An invalid raw pattern makes the Regex constructor throw ArgumentException,
                    // which reaches the caller as BsaReadError.
                    regex = new Regex(reWildcard, RegexOptions.IgnoreCase);
                }

                foreach (TesArchiveBsaFileRec fileRec in FileDic.Values)
                {
                    // Matching runs against the full lowercased folder\file path, not the file
                    // name alone, so a pattern must account for the folder part.
                    if (regex == null || regex.IsMatch(fileRec.FilePath))
                    {
                        //情報作成
                        TesBsaFileInfo info = new TesBsaFileInfo();
                        info.FileName = fileRec.FilePath;
                        info.Compressed = fileRec.Compressed;
                        // For compressed files, Size is the stored length and OriginalSize the
                        // unpacked one. The Size setter has already removed the invert bit from
                        // both reported values.
                        if (fileRec.Compressed)
                        {
                            info.FileSize = fileRec.OriginalSize;
                            info.CompressedSize = fileRec.Size;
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
                        // This is the same conversion as in GetFileInfoList. A raw regex passed
                        // with useRegex true is unanchored, so a pattern such as nif matches every
                        // path containing it.
                        reWildcard = reWildcard.Replace(@"\*", @"[^\\]*?");
                        reWildcard = reWildcard.Replace(@"\?", ".");
                        reWildcard = "^" + reWildcard + "$";
                    }
                    regex = new Regex(reWildcard, RegexOptions.IgnoreCase);
                }

                foreach (TesArchiveBsaFileRec fileRec in FileDic.Values)
                {
                    if (regex == null || regex.IsMatch(fileRec.FilePath))
                    {
                        // Paths come out in the dictionary's enumeration order, lowercased, with a
                        // backslash between folder and file.
                        fileList.Add(fileRec.FilePath);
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
                    // An empty or null path throws ArgumentNullException, and the generic catch
                    // wraps it as BsaReadError rather than returning false.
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

                string key = filePath.ToLower();
                // Keys separate folder and file with a backslash, so a path written with forward
                // slashes is not found.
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
            // A null wildcard returns FileDic.Count directly. Otherwise the count comes from
            // GetFileList, so it equals that list's length for the same arguments, and an empty
            // wildcard gives 0.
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
                string key = filePath.ToLower();
                // A missing path raises BsaFileNotFoundInBsa, which passes through the
                // TesException catch unchanged.
                if (!FileDic.ContainsKey(key))
                {
                    throw new TesException(
                              "$AlbeTix.TesException.BsaFileNotFoundInBsa,File '{0}' not found in bsa file.",
                              filePath);
                }
                TesArchiveBsaFileRec fileRec = FileDic[key];

                //-----------------------------------------------------------------------
                // データ取得
                //-----------------------------------------------------------------------

                using (TesBinaryReader reader = new TesBinaryReader(stream, TesEnc, false, true))
                {
                    // A fresh reader needs the byte order set again. The following seek moves the
                    // caller's stream to the file's Offset and leaves it where the read ends.
                    reader.BigEndian = Header.IsBigEndian;
                    //ファイルへ移動
                    reader.BaseStream.Seek(fileRec.Offset, SeekOrigin.Begin);
                    //必要なら埋め込まれたファイル名を読み飛ばす
                    if (Header.IsEmbedFileName())
                    {
                        // Skipping the embedded name leaves the stream at the start of the file's
                        // data. Compressed entries begin there with their 4-byte unpacked size, as
                        // ReadOriginalFileSize also relies on.
                        reader.ReadBString();
                    }

                    if (fileRec.Compressed)
                    {
                        //形式ごとに圧縮解除
                        if (Header.Version == TesArchiveBsaConst.VersionSkyrimSE)
                        {
                            //Skyrim SE は lz4
                            try
                            {
                                // Example: Size 4096 passes 4092, the recorded size minus the
                                // 4-byte prefix. This catch takes every exception, so even
                                // end-of-stream during LZ4 decoding is reported as BsaLz4Decode
                                // rather than BsaBadEOF.
                                int length = (int)fileRec.Size - sizeof(UInt32);
                                data = reader.ReadLz4CompressedData(length, desiredLength);
                            }
                            catch (Exception ex)
                            {
                                throw new TesException(
                                          "$AlbeTix.TesException.BsaLz4Decode,Invalid bsa format. (LZ4 decode failed)", ex);
                            }
                        }
                        else
                        {
                            //従来はdeflate
                            try
                            {
                                // Only InvalidDataException is caught here, so an end-of-stream
                                // during decoding falls through to the outer handler and is
                                // reported as BsaBadEOF.
                                int length = (int)fileRec.Size - sizeof(UInt32);
                                data = reader.ReadCompressedDataNew(length, desiredLength);
                            }
                            catch (InvalidDataException ex)
                            {
                                //データ破損
                                throw new TesException(
                                          "$AlbeTix.TesException.BsaDeflateDecode,Invalid bsa format. (deflate decode failed)", ex);
                            }
                        }
                    }
                    else
                    {
                        //未圧縮
                        int length = (int)fileRec.Size;
                        // A desiredLength above zero caps the read. For example, Size 500 with
                        // desiredLength 128 reads 128 bytes, and a desiredLength of 0 reads all
                        // 500.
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
