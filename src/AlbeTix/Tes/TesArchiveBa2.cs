/*
 * Plain data records for an archive: a header record whose type signature picks the file layout, a
 * per-file record that holds both general fields and texture fields (dimensions, mip count,
 * format) plus a list of texture chunk records, and the chunk record itself. None of these classes
 * reads data; every value is set from outside.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace AlbeTix.Tes
{
    class TesArchiveBa2HeaderRec
    {
        public String Signature { get; set; }
        public UInt32 Version { get; set; }

        public String TypeSignature { get; set; }
        public UInt32 FileCount { get; set; }
        public Int64 FileTablePos { get; set; }

        public TesArchiveBa2HeaderRec()
        {
            // Both strings start empty rather than null, so FileType returns None until a
            // signature is assigned.
            Signature = TypeSignature = "";
        }

        public TesBa2FileType FileType
        {
            get
            {
                // The match is exact and case-sensitive, so any other code, including "gnrl", maps
                // to None.
                if (TypeSignature == "GNRL")
                    return TesBa2FileType.GNRL;
                if (TypeSignature == "DX10")
                    return TesBa2FileType.DX10;
                return TesBa2FileType.None;
            }
        }
    }

    class TesArchiveBa2FileRec
    {
        public String Name { get; set; }
        public UInt32 NameHash { get; set; }
        public UInt32 Ext { get; set; }
        public UInt32 DirHash { get; set; }
        public Int64 Offset { get; set; }
        public UInt32 PackedSize { get; set; }
        public UInt32 Size { get; set; }

        /// <summary>
        /// A packed size of zero marks the file's data as not compressed.
        /// </summary>
        public Boolean IsCompressed { get { return PackedSize != 0; } }

        public Byte NumChunks { get; set; }
        public UInt16 ChunkHeaderSize { get; set; }

        public UInt16 Height { get; set; }
        public UInt16 Width { get; set; }
        public Byte NumMips { get; set; }
        public Byte DxgiFormat { get; set; }
        public UInt16 CubeMaps { get; set; }

        public List<TesArchiveBa2TexChunkRec> TexChunks { get; set; }

        public TesArchiveBa2FileRec()
        {
            Name = "";
            // The list starts empty so callers can add chunks without a null check.
            TexChunks = new List<TesArchiveBa2TexChunkRec>();
        }
    }

    class TesArchiveBa2TexChunkRec
    {
        public Int64 Offset { get; set; }
        public UInt32 PackedSize { get; set; }
        public UInt32 Size { get; set; }
        /// <summary>
        /// Same rule as the file record: a zero packed size means this chunk is not compressed.
        /// </summary>
        public Boolean IsCompressed { get { return PackedSize != 0; } }
        public UInt16 StartMip { get; set; }
        public UInt16 EndMip { get; set; }
    }
}
