using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using AlbeTix.Misc;
using K4os.Compression.LZ4.Streams;

namespace AlbeTix.Tes
{
    /// <summary>
    /// プラグイン/アーカイブ用のバイナリ リーダ。
    /// 文字列は TesEnc でデコードし、BigEndian のときは数値のバイト順を入れ替える。
    /// </summary>
    public class TesBinaryReader : BinaryReader
    {
        /// <summary>
        /// 文字列のデコーダ
        /// </summary>
        public TesEncoding TesEnc { get; private set; }

        /// <summary>
        /// 数値をビッグエンディアンで読むかどうか
        /// </summary>
        public bool BigEndian { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="input">読み込むストリーム</param>
        /// <param name="tesEnc">文字列のデコーダ</param>
        /// <param name="bigEndian">ビッグエンディアンかどうか</param>
        /// <param name="leaveOpen">破棄後もストリームを開いたままにするかどうか</param>
        public TesBinaryReader(Stream input, TesEncoding tesEnc, bool bigEndian, bool leaveOpen)
            : base(input, tesEnc.Encoding, leaveOpen)
        {
            TesEnc = tesEnc;
            BigEndian = bigEndian;
        }

        /// <summary>
        /// コンストラクタ (デフォルトのデコーダ)
        /// </summary>
        public TesBinaryReader(Stream input, bool bigEndian, bool leaveOpen)
            : this(input, TesEncoding.Default(), bigEndian, leaveOpen)
        {
        }

        //-----------------------------------------------------------------------
        // 位置操作
        //-----------------------------------------------------------------------

        public long Position
        {
            get { return BaseStream.Position; }
            set { BaseStream.Position = value; }
        }

        public bool EndOfStream
        {
            get { return BaseStream.Position >= BaseStream.Length; }
        }

        public long Seek(long offset, SeekOrigin origin)
        {
            return BaseStream.Seek(offset, origin);
        }

        public void SkipBytes(long count)
        {
            BaseStream.Seek(count, SeekOrigin.Current);
        }

        //-----------------------------------------------------------------------
        // 数値 (BigEndian のときはバイト順を入れ替える)
        //-----------------------------------------------------------------------

        public override short ReadInt16() { return BigEndian ? BxBigEndian.ToInt16(base.ReadInt16()) : base.ReadInt16(); }
        public override ushort ReadUInt16() { return BigEndian ? BxBigEndian.ToUInt16(base.ReadUInt16()) : base.ReadUInt16(); }
        public override int ReadInt32() { return BigEndian ? BxBigEndian.ToInt32(base.ReadInt32()) : base.ReadInt32(); }
        public override uint ReadUInt32() { return BigEndian ? BxBigEndian.ToUInt32(base.ReadUInt32()) : base.ReadUInt32(); }
        public override long ReadInt64() { return BigEndian ? BxBigEndian.ToInt64(base.ReadInt64()) : base.ReadInt64(); }
        public override ulong ReadUInt64() { return BigEndian ? BxBigEndian.ToUInt64(base.ReadUInt64()) : base.ReadUInt64(); }
        public override float ReadSingle() { return BigEndian ? BxBigEndian.ToSingle(base.ReadSingle()) : base.ReadSingle(); }
        public override double ReadDouble() { return BigEndian ? BxBigEndian.ToDouble(base.ReadDouble()) : base.ReadDouble(); }

        //-----------------------------------------------------------------------
        // 文字列
        //-----------------------------------------------------------------------

        /// <summary>
        /// 指定バイト数を読み、TesEnc でデコードする
        /// </summary>
        public string ReadString(int count)
        {
            return TesEnc.GetString(ReadExactBytes(count));
        }

        /// <summary>
        /// 指定バイト数を ASCII で読む (レコード/フィールド タイプ等)
        /// </summary>
        public string ReadAsciiString(int count)
        {
            return Encoding.ASCII.GetString(ReadExactBytes(count));
        }

        /// <summary>
        /// zstring: NUL 終端の文字列 (NUL は読み捨て)
        /// </summary>
        public string ReadZString()
        {
            List<byte> bytes = new List<byte>();
            byte b;
            while ((b = ReadByte()) != 0)
            {
                bytes.Add(b);
            }
            return TesEnc.GetString(bytes.ToArray());
        }

        /// <summary>
        /// bstring: 1バイトの長さ + 文字列 (NUL なし)
        /// </summary>
        public string ReadBString()
        {
            return ReadString(ReadByte());
        }

        /// <summary>
        /// bzstring: 1バイトの長さ (NUL を含む) + NUL 終端の文字列
        /// </summary>
        public string ReadBZString()
        {
            return ReadTerminatedString(ReadByte());
        }

        /// <summary>
        /// wstring: 2バイトの長さ + 文字列 (NUL なし)
        /// </summary>
        public string ReadWString()
        {
            return ReadString(ReadUInt16());
        }

        /// <summary>
        /// wzstring: 2バイトの長さ (NUL を含む) + NUL 終端の文字列
        /// </summary>
        public string ReadWZString()
        {
            return ReadTerminatedString(ReadUInt16());
        }

        /// <summary>
        /// 終端の NUL を含む指定バイト数を読み、NUL を除いてデコードする
        /// </summary>
        private string ReadTerminatedString(int count)
        {
            byte[] bytes = ReadExactBytes(count);
            return TesEnc.GetString(bytes, 0, Math.Max(count - 1, 0));
        }

        /// <summary>
        /// 指定バイト数を読む (足りなければ EndOfStreamException)
        /// </summary>
        private byte[] ReadExactBytes(int count)
        {
            byte[] bytes = ReadBytes(count);
            if (bytes.Length != count)
            {
                throw new EndOfStreamException();
            }
            return bytes;
        }

        //-----------------------------------------------------------------------
        // 圧縮データ
        //-----------------------------------------------------------------------

        /// <summary>
        /// 圧縮レコード: 元サイズ(4バイト) + zlib データ。dataSize は元サイズ部を含む
        /// </summary>
        public byte[] ReadCompressedData(int dataSize)
        {
            int originalSize = (int)ReadUInt32();
            return Inflate(ReadExactBytes(dataSize - sizeof(UInt32)), originalSize);
        }

        /// <summary>
        /// BSA (103/104): 元サイズ(4バイト) + zlib データ(length バイト)
        /// </summary>
        /// <param name="length">zlib データ長 (元サイズ部を除く)</param>
        /// <param name="desiredLength">取得希望バイト数 (0 以下なら全体)</param>
        public byte[] ReadCompressedDataNew(int length, int desiredLength)
        {
            int originalSize = (int)ReadUInt32();
            return Inflate(ReadExactBytes(length), DesiredSize(originalSize, desiredLength));
        }

        /// <summary>
        /// BSA (105): 元サイズ(4バイト) + LZ4 フレーム(length バイト)
        /// </summary>
        public byte[] ReadLz4CompressedData(int length, int desiredLength)
        {
            int originalSize = (int)ReadUInt32();
            using (Stream lz4 = LZ4Stream.Decode(new MemoryStream(ReadExactBytes(length))))
            {
                return ReadFully(lz4, DesiredSize(originalSize, desiredLength));
            }
        }

        /// <summary>
        /// BA2 (GNRL): zlib データ(packedSize バイト)、元サイズは size
        /// </summary>
        public byte[] ReadCompressedDataBA2(int size, int packedSize, int desiredLength)
        {
            return Inflate(ReadExactBytes(packedSize), DesiredSize(size, desiredLength));
        }

        private static int DesiredSize(int originalSize, int desiredLength)
        {
            return (desiredLength > 0) ? Math.Min(originalSize, desiredLength) : originalSize;
        }

        /// <summary>
        /// zlib データを展開する (2バイトの zlib ヘッダを飛ばして deflate として読む)
        /// </summary>
        private static byte[] Inflate(byte[] zlibData, int size)
        {
            using (DeflateStream deflate = new DeflateStream(new MemoryStream(zlibData, 2, zlibData.Length - 2), CompressionMode.Decompress))
            {
                return ReadFully(deflate, size);
            }
        }

        /// <summary>
        /// ストリームから size バイトを読む (途中で尽きたら InvalidDataException)
        /// </summary>
        private static byte[] ReadFully(Stream stream, int size)
        {
            byte[] data = new byte[size];
            if (ReadFull(stream, data, size) != size)
            {
                throw new InvalidDataException("compressed data is shorter than expected");
            }
            return data;
        }

        /// <summary>
        /// Reads until count bytes are in buffer or the stream ends, since one Read may return
        /// fewer bytes than asked; returns the number read.
        /// </summary>
        internal static int ReadFull(Stream src, byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = src.Read(buffer, total, count - total);
                if (n <= 0)
                {
                    break;
                }
                total += n;
            }
            return total;
        }
    }
}
