/*
 * Packs and unpacks a container made of a 12-byte header, an optional lip payload and an xwm
 * payload that runs to the end of the data. The header holds two fixed 32-bit values, which are
 * checked on read, and a 32-bit lip length. The path-based overloads open file streams and hand
 * them to the stream overloads. The stream overloads do the work through BinaryWriter, ReadHeader
 * and CopyStream. Each public method rethrows TesException unchanged and wraps any other exception
 * in a TesException with a read or write error key. Null-argument checks run before the try block,
 * so those exceptions reach the caller unwrapped.
 */
using System;
using System.IO;

namespace AlbeTix.Tes
{
    public class TesFuzUtil
    {
        /// <summary>
        /// First header field, written and read as a little-endian 32-bit value; ReadHeader rejects
        /// a stream whose first four bytes differ from it.
        /// </summary>
        private const uint HeaderSignature = 0x455A5546;
        /// <summary>
        /// Second header field, also compared exactly on read; any other value gives the same
        /// bad-header error as a wrong first field.
        /// </summary>
        private const uint HeaderSignature2 = 0x00000001;

        /// <summary>
        /// Size of the three 32-bit header fields (4 + 4 + 4), so in a container written by
        /// CreateFuz the lip payload starts at offset 12.
        /// </summary>
        public const int HeaderLength = 12;

        /// <summary>
        /// Result of ReadHeader: the lip length as stored and the absolute stream position where
        /// the xwm payload begins.
        /// </summary>
        private class TesFuzFileInfo
        {
            public int LipLength
            { get; set; }

            public long XwmOffset
            { get; set; }
        }

        /// <summary>
        /// Copies exactly length bytes in 32767-byte chunks. A short read is repeated until the
        /// chunk is filled; reaching end of stream first throws a bad-EOF error.
        /// Example: length 70000 gives two full chunks and a remainder of 4466.
        /// </summary>
        private static void CopyStream(Stream src, Stream dest, int length)
        {
            const int BufferSize = 32767;
            var buffer = new byte[BufferSize];

            int count = length / BufferSize;
            int remain = length % BufferSize;

            // Each full chunk must be read completely; a shorter count means the source ended
            // inside the declared length.
            for (int i = 0; i < count; i++) {
                if (TesBinaryReader.ReadFull(src, buffer, BufferSize) != BufferSize) {
                    throw new TesException("$AlbeTix.TesException.FuzBadEOF,Invalid fuz format. (unexpected EOF)");
                }
                dest.Write(buffer, 0, BufferSize);
            }

            // Skipped when length is an exact multiple of the chunk size; for example 65534 gives
            // two chunks and no remainder.
            if (remain > 0) {
                if (TesBinaryReader.ReadFull(src, buffer, remain) != remain) {
                    throw new TesException("$AlbeTix.TesException.FuzBadEOF,Invalid fuz format. (unexpected EOF)");
                }
                dest.Write(buffer, 0, remain);
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing output file, and an empty lipPath writes a zero
        /// lip length. The lip stream is opened inside the xwm using block but is not itself in a
        /// using, so the finally block disposes it, including when opening it or writing fails.
        /// </summary>
        public static void CreateFuz(string fuzPath, string xwmPath, string lipPath = null)
        {
            if (string.IsNullOrEmpty(fuzPath)) {
                throw new ArgumentNullException("fuzPath");
            }

            if (string.IsNullOrEmpty(xwmPath)) {
                throw new ArgumentNullException("xwmPath");
            }

            FileStream lipStream = null;

            try {
                using (var fuzStream = new FileStream(fuzPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                    using (var xwmStream = new FileStream(xwmPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
                        if (!string.IsNullOrEmpty(lipPath)) {
                            lipStream = new FileStream(lipPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        }

                        CreateFuz(fuzStream, xwmStream, lipStream);
                    }
                }
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzWriteError,fuz write error. (unexpected error)", ex);
            }
            finally {
                if (lipStream != null) {
                    lipStream.Dispose();
                    lipStream = null;
                }
            }
        }

        /// <summary>
        /// The caller keeps ownership of xwmStream and lipStream and must dispose them; only the
        /// output file is opened and closed here.
        /// </summary>
        public static void CreateFuz(string fuzPath, Stream xwmStream, Stream lipStream = null)
        {
            if (string.IsNullOrEmpty(fuzPath)) {
                throw new ArgumentNullException("fuzPath");
            }

            if (xwmStream == null) {
                throw new ArgumentNullException("xwmStream");
            }

            try {
                using (var fuzStream = new FileStream(fuzPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                    CreateFuz(fuzStream, xwmStream, lipStream);
                }
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzWriteError,fuz write error. (unexpected error)", ex);
            }
        }

        /// <summary>
        /// Writes the header, then the raw lip bytes, then the xwm bytes to the end of xwmStream.
        /// The header's lip length comes from lipStream.Length, while CopyTo copies from the
        /// current position, so the lip stream must start at position 0 for the two to agree.
        /// Disposing the BinaryWriter also closes fuzStream.
        /// </summary>
        public static void CreateFuz(Stream fuzStream, Stream xwmStream, Stream lipStream = null)
        {
            if (fuzStream == null) {
                throw new ArgumentNullException("fuzStream");
            }

            if (xwmStream == null) {
                throw new ArgumentNullException("xwmStream");
            }

            try {
                using (var fuzWriter = new BinaryWriter(fuzStream)) {
                    fuzWriter.Write(HeaderSignature);           // file signature
                    fuzWriter.Write(HeaderSignature2);          // unknown
                    uint lipLength = 0;
                    if (lipStream != null) {
                        lipLength = (uint)lipStream.Length;
                    }
                    fuzWriter.Write(lipLength);                 // lip size

                    if (lipStream != null) {
                        lipStream.CopyTo(fuzStream);
                    }
                    xwmStream.CopyTo(fuzStream);
                }
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzWriteError,fuz write error. (unexpected error)", ex);
            }
        }

        /// <summary>
        /// Opens the container read-only while allowing other readers and writers, then delegates;
        /// at least one of the two output paths must be non-empty.
        /// </summary>
        public static bool ExtractFuz(string fuzPath, string xwmPath, string lipPath, bool overwrite = false)
        {
            bool extractedLip = false;

            if (string.IsNullOrEmpty(fuzPath)) {
                throw new ArgumentNullException("fuzPath");
            }

            if (string.IsNullOrEmpty(xwmPath) && string.IsNullOrEmpty(lipPath)) {
                throw new ArgumentNullException("xwmPath/lipPath");
            }

            try {
                using (var fuzStream = new FileStream(fuzPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
                    extractedLip = ExtractFuz(fuzStream, xwmPath, lipPath, overwrite);
                }
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzReadError,fuz read error. (unexpected error)", ex);
            }

            return extractedLip;
        }

        /// <summary>
        /// Returns true only when a lip file was actually written. The lip payload is written when
        /// lipPath is given and overwrite is set or the file is absent; otherwise it is skipped by
        /// seeking to XwmOffset, which needs a seekable stream. After a lip copy, or when the lip
        /// length is zero, the stream already sits at the xwm start, so no seek is needed.
        /// Disposing the BinaryReader closes fuzStream.
        /// </summary>
        public static bool ExtractFuz(Stream fuzStream, string xwmPath, string lipPath, bool overwrite = false)
        {
            bool extractedLip = false;

            if (fuzStream == null) {
                throw new ArgumentNullException("fuzStream");
            }

            if (string.IsNullOrEmpty(xwmPath) && string.IsNullOrEmpty(lipPath)) {
                throw new ArgumentNullException("xwmPath/lipPath");
            }

            try {
                using (var fuzReader = new BinaryReader(fuzStream)) {
                    var fh = ReadHeader(fuzReader);

                    if (fh.LipLength > 0) {
                        if (!string.IsNullOrEmpty(lipPath)) {
                            if (overwrite || !File.Exists(lipPath)) {
                                using (var fw = new FileStream(lipPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                                    CopyStream(fuzStream, fw, fh.LipLength);
                                    extractedLip = true;
                                }
                            }
                            else {
                                fuzStream.Position = fh.XwmOffset;
                            }
                        }
                        else {
                            fuzStream.Position = fh.XwmOffset;
                        }
                    }

                    // An empty xwmPath leaves the xwm bytes unread. An existing file without
                    // overwrite is left as it is, and the method still returns normally.
                    if (!string.IsNullOrEmpty(xwmPath)) {
                        if (overwrite || !File.Exists(xwmPath)) {
                            using (var fw = new FileStream(xwmPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read)) {
                                fuzStream.CopyTo(fw);
                            }
                        }
                    }
                }
            }
            catch (EndOfStreamException ex) {
                throw new TesException("$AlbeTix.TesException.FuzBadEOF,Invalid fuz format. (unexpected EOF)", ex);
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzReadError,fuz read error. (unexpected error)", ex);
            }

            return extractedLip;
        }

        public static bool HasLip(string fuzPath)
        {
            bool hasLip = false;

            if (string.IsNullOrEmpty(fuzPath)) {
                throw new ArgumentNullException("fuzPath");
            }

            try {
                using (var fuzStream = new FileStream(fuzPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
                    hasLip = HasLip(fuzStream);
                }
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzReadError,fuz read error. (unexpected error)", ex);
            }

            return hasLip;
        }

        /// <summary>
        /// Reads only the header; a stored lip length of zero or below gives false. Disposing the
        /// BinaryReader closes fuzStream.
        /// </summary>
        public static bool HasLip(Stream fuzStream)
        {
            bool hasLip = false;

            if (fuzStream == null) {
                throw new ArgumentNullException("fuzStream");
            }

            try {
                using (var fuzReader = new BinaryReader(fuzStream)) {
                    var fh = ReadHeader(fuzReader);

                    hasLip = (fh.LipLength > 0);
                }
            }
            catch (EndOfStreamException ex) {
                throw new TesException("$AlbeTix.TesException.FuzBadEOF,Invalid fuz format. (unexpected EOF)", ex);
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzReadError,fuz read error. (unexpected error)", ex);
            }

            return hasLip;
        }

        /// <summary>
        /// Reads the three fields from the reader's current position, so a container read from
        /// position 0 leaves the stream at 12. Example: a stored lip length of 500 gives XwmOffset
        /// 512, and a length of 0 gives 12. A stream that ends inside the header becomes a bad-EOF
        /// TesException.
        /// </summary>
        private static TesFuzFileInfo ReadHeader(BinaryReader fuzReader)
        {
            var fileInfo = new TesFuzFileInfo();

            if (fuzReader == null) {
                throw new ArgumentNullException("fuzReader");
            }

            try {
                // file signature
                var signature = fuzReader.ReadUInt32();
                if (signature != HeaderSignature) {
                    throw new TesException("$AlbeTix.TesException.FuzBadHeader,Invalid fuz format. (unexpected header)");
                }

                var signature2 = fuzReader.ReadUInt32();
                if (signature2 != HeaderSignature2) {
                    throw new TesException("$AlbeTix.TesException.FuzBadHeader,Invalid fuz format. (unexpected header)");
                }

                // lip file size
                fileInfo.LipLength = fuzReader.ReadInt32();

                // xwm offset
                fileInfo.XwmOffset = fuzReader.BaseStream.Position + (uint)fileInfo.LipLength;
            }
            catch (EndOfStreamException ex) {
                throw new TesException("$AlbeTix.TesException.FuzBadEOF,Invalid fuz format. (unexpected EOF)", ex);
            }
            catch (TesException) {
                throw;
            }
            catch (Exception ex) {
                throw new TesException("$AlbeTix.TesException.FuzReadError,fuz read error. (unexpected error)", ex);
            }

            return fileInfo;
        }
    }
}
