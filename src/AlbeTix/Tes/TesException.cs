/*
 * Provides the error messages and the exception type raised when processing esm/esp, strings, pex,
 * sst/cache, xml, SSLXLTN, bsa/ba2, fuz and ess data fails. Each message constant joins a
 * "$"-prefixed dotted key and, after a comma, English text. TesException passes the chosen
 * constant through Trns.Get before it builds its Message. The formatting constructors fill
 * placeholders only after that lookup, and the constructors that take an inner exception append
 * its message and type name.
 */
using System;
using System.Runtime.Serialization;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly. Every entry follows
    /// "$AlbeTix.TesException.&lt;Name&gt;,&lt;text&gt;", where Name matches the constant's own
    /// name. Because these are const, their values are copied into each calling site at compile
    /// time, so an edit takes effect only once callers are rebuilt.
    /// </summary>
    class TesExpMsg
    {
        /// <summary>
        /// The parameterless TesException constructor uses this message, so it is the text of any
        /// TesException created without arguments.
        /// </summary>
        public const string General = "$AlbeTix.TesException.General,Tes file processing error.";
        public const string EspBadEOF = "$AlbeTix.TesException.EspBadEOF,Invalid esm/esp format. (unexpected EOF)";
        public const string EspBadHeader = "$AlbeTix.TesException.EspBadHeader,Invalid esm/esp format. (unexpected header)";
        public const string EspDeflateDecode = "$AlbeTix.TesException.EspDeflateDecode,Invalid esm/esp format. (deflate decode failed)";
        public const string EspReadError = "$AlbeTix.TesException.EspReadError,esm/esp read error. (unexpected error)";

        /// <summary>
        /// Has a {0} placeholder, so it needs a constructor taking objs. With no argument supplied,
        /// String.Format throws FormatException.
        /// </summary>
        public const string StringsMissing = "$AlbeTix.TesException.StringsMissing,Strings file is missing. ({0})";
        public const string StringsBadEOF = "$AlbeTix.TesException.StringsBadEOF,Invalid strings format. (unexpected EOF)";
        public const string StringsBadExt = "$AlbeTix.TesException.StringsBadExt,Invalid strings format. (bad file extensions)";

        public const string PexBadEOF     = "$AlbeTix.TesException.PexBadEOF,Invalid pex format. (unexpected EOF)";
        public const string PexBadHeader  = "$AlbeTix.TesException.PexBadHeader,Invalid pex format. (bad header)";
        /// <summary>
        /// The {0} receives whatever detail the caller passes as the first formatting argument.
        /// </summary>
        public const string PexBadFormat  = "$AlbeTix.TesException.PexBadFormat,Invalid pex format. ({0})";

        public const string TESVTSstBadEOF = "$AlbeTix.TesException.TESVTSstBadEOF,Invalid xTranslator's sst/cache format. (unexpected EOF)";
        public const string TESVTSstBadHeader = "$AlbeTix.TesException.TESVTSstBadHeader,Invalid xTranslator's sst/cache format. (unexpected header)";

        public const string TESVTXmlBadFormat  = "$AlbeTix.TesException.TESVTXmlBadFormat,Invalid xTranslator's xml format.";
        public const string TESEETXmlBadFormat = "$AlbeTix.TesException.TESEETXmlBadFormat,Invalid ESP-ESM Translator's xml format.";

        public const string SSLXLTNBadFormid  = "$AlbeTix.TesException.SSLXLTNBadFormid,Invalid SSLXLTN format. (unexpected formid)";
        public const string SSLXLTNBadColumns = "$AlbeTix.TesException.SSLXLTNBadColumns,Invalid SSLXLTN format. (unexpected columns count)";

        public const string BsaBadEOF           = "$AlbeTix.TesException.BsaBadEOF,Invalid bsa format. (unexpected EOF)";
        /// <summary>
        /// {0:X8} pads to eight uppercase hex digits, so a value of 0x1F is shown as "0x0000001F".
        /// The argument must be an integral type, because the X format throws FormatException for
        /// types such as string.
        /// </summary>
        public const string BsaBadHeader        = "$AlbeTix.TesException.BsaBadHeader,Invalid bsa format. (unexpected header 0x{0:X8})";
        /// <summary>
        /// {0:X} has no padding, unlike the header message, so 0x1F is shown as "0x1F".
        /// </summary>
        public const string BsaBadOffset        = "$AlbeTix.TesException.BsaBadOffset,Invalid bsa format. (unexpected offset 0x{0:X})";
        public const string BsaBadRecordOrder   = "$AlbeTix.TesException.BsaBadRecordOrder,Invalid bsa format. (unexpected record order)";
        public const string BsaReadError        = "$AlbeTix.TesException.BsaReadError,bsa read error. (unexpected error)";
        public const string BsaUnsupportedSubFormat = "$AlbeTix.TesException.BsaUnsupportedSubFormat,Unsupported bsa/ba2 format ({0})";
        /// <summary>
        /// Uses the same unpadded hex formatting as the offset message, so the version code needs
        /// an integral argument.
        /// </summary>
        public const string BsaUnsupportedVersion = "$AlbeTix.TesException.BsaUnsupportedVersion,Unsupported bsa version. (version code=0x{0:X})";
        public const string BsaUnsupportedFlags = "$AlbeTix.TesException.BsaUnsupportedFlags,Unsupported bsa format. (IncludeDirNames/IncludeFileNames flags not set)";
        public const string BsaUnsupportedXbox360 = "$AlbeTix.TesException.BsaUnsupportedXbox360,Unsupported bsa format. (Xbox360Archive flag)";
        public const string BsaUnsupportedXMemCodec = "$AlbeTix.TesException.BsaUnsupportedXMemCodec,Unsupported bsa format. (XMemCodec flag)";
        /// <summary>
        /// The {0} lands between single quotes, so a file name argument appears quoted in the final
        /// message.
        /// </summary>
        public const string BsaFileNotFoundInBsa = "$AlbeTix.TesException.BsaFileNotFoundInBsa,File '{0}' not found in bsa file.";
        public const string BsaDeflateDecode = "$AlbeTix.TesException.BsaDeflateDecode,Invalid bsa format. (deflate decode failed)";
        public const string BsaLz4Decode = "$AlbeTix.TesException.BsaLz4Decode,Invalid bsa format. (LZ4 decode failed)";

        public const string FuzBadEOF     = "$AlbeTix.TesException.FuzBadEOF,Invalid fuz format. (unexpected EOF)";
        public const string FuzBadHeader  = "$AlbeTix.TesException.FuzBadHeader,Invalid fuz format. (unexpected header)";
        public const string FuzReadError  = "$AlbeTix.TesException.FuzReadError,fuz read error. (unexpected error)";
        public const string FuzWriteError = "$AlbeTix.TesException.FuzWriteError,fuz write error. (unexpected error)";

        public const string EssBadEOF                = "$AlbeTix.TesException.EssBadEOF,Invalid ess format. (unexpected EOF)";
        public const string EssBadHeader             = "$AlbeTix.TesException.EssBadHeader,Invalid ess format. (unexpected header)";
        public const string EssNoPapyrusSection      = "$AlbeTix.TesException.EssNoPapyrusSection,Invalid ess format. (GlobalDataTable3.Papyrus not found)";
        public const string EssNoGlobalVariablesSection = "$AlbeTix.TesException.EssNoGlobalVariablesSection,Invalid ess format. (GlobalDataTable3.GlobalVariables not found)";
        public const string EssOutOfStringIndex      = "$AlbeTix.TesException.EssOutOfStringIndex,Invalid ess format. (Out of string index)";

        /// <summary>
        /// The {0} receives the language value that failed to match.
        /// </summary>
        public const string UnknownLanguage = "$AlbeTix.TesException.UnknownLanguage,Unknown language. ({0})";

        public const string Unknown = "$AlbeTix.TesException.Unknown,Unknown";

        public const string TheLine = "$AlbeTix.TesException.TheLine,Lines";
    }


    /// <summary>
    /// Translates a message constant with Trns.Get and, in two of the constructors, formats it with
    /// objs. The inner-exception overloads append a space, the inner message and the type name in
    /// parentheses: an inner IOException with message "Disk full." yields "&lt;text&gt; Disk
    /// full.(IOException)". They read innerException.Message directly, so innerException must not
    /// be null. The SerializationInfo constructor lets the base class restore the exception's state
    /// during deserialization.
    /// </summary>
    public class TesException : Exception
    {
          // 例外を生成する
         public TesException()
             : base(Trns.Get(TesExpMsg.General))
        {
        }

          // 例外メッセージを指定して例外を生成する
         public TesException(String message)
             : base(Trns.Get(message))
        {
        }

          // 書式化された例外メッセージを指定して例外を生成する
         public TesException(String format, params Object[] objs)
             : base(String.Format(Trns.Get(format), objs))
        {
        }

          // 例外メッセージと内部例外情報を指定して例外を生成する
         public TesException(String message, Exception innerException)
             : base(Trns.Get(message) + " " + innerException.Message + "(" + innerException.GetType().Name + ")", innerException)
        {
        }

          // 書式化された例外メッセージと内部例外情報を指定して例外を生成する
         public TesException(String format, Exception innerException, params Object[] objs)
             : base(String.Format(Trns.Get(format), objs) + " " + innerException.Message + "(" + innerException.GetType().Name + ")", innerException)
        {
        }

          // シリアル化した情報を指定して例外を生成する
         public TesException(SerializationInfo info, StreamingContext context)
             : base(info, context)
        {
        }
    }
}
