/*
 * Reads and writes translation dictionaries in two forms: a binary format recognized by a
 * four-byte header, and an XML format rooted at SSTXMLRessources. Each format has a cheap detector
 * that peeks at the start of a stream and then seeks back to where it began. The importers fill a
 * TesVT2TransList and a TesVT2FileInfo, and can append to a list passed in from an earlier call.
 * ImportXml can also rebuild the raw file text with highlight ranges over each source and
 * destination span. Every path-taking overload opens a FileStream and hands it to the matching
 * Stream overload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace AlbeTix.Tes {
    /// <summary>
    /// Static helpers with no shared state; each call works only on the stream or path and the
    /// lists it is given.
    /// </summary>
    public class TesVT2FileUtil {
        /// <summary>
        /// Opens the file for reading with FileShare.ReadWrite, so a file another process holds
        /// open for writing can still be probed.
        /// </summary>
        public static TesVT2FileType DetectSstFormat(string path) {
            using (FileStream fs = new FileStream(
                    path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                return DetectSstFormat(fs);
            }
        }

        /// <summary>
        /// Peeks at the first four bytes and maps the header to Sys (SST2), User (SSU2 to SSU8) or
        /// None, then restores the stream position. Any read failure, such as a stream shorter than
        /// four bytes, is swallowed and yields None.
        /// </summary>
        public static TesVT2FileType DetectSstFormat(Stream stream) {
            TesVT2FileType type = TesVT2FileType.None;
            // The position is saved so the Seek below can rewind and the caller can then run
            // ImportSst from the same place.
            long pos = stream.Position;
            try {
                // The last argument leaves the stream open when the BinaryReader is disposed;
                // otherwise the Seek after the using block would fail on a closed stream.
                using (BinaryReader br = new BinaryReader(stream, Encoding.GetEncoding("unicode"), true)) {
                    switch (br.ReadUInt32()) {
                        case TesVT2Const.headerSST2:      type = TesVT2FileType.Sys;      break;    // "SST2"
                        case TesVT2Const.headerSSU2:    // "SSU2"
                        case TesVT2Const.headerSSU3:    // "SSU3"
                        case TesVT2Const.headerSSU4:    // "SSU4"
                        case TesVT2Const.headerSSU5:    // "SSU5"
                        case TesVT2Const.headerSSU6:    // "SSU6"
                        case TesVT2Const.headerSSU7:    // "SSU7"
                        case TesVT2Const.headerSSU8:                    type = TesVT2FileType.User;     break;    // "SSU8"
                    }
                }
            } catch (Exception) {
            }
            // Runs whether or not the header read threw, so the stream always returns to its
            // starting position.
            stream.Seek(pos, SeekOrigin.Begin);
            return type;
        }

        /// <summary>
        /// Convenience overload that discards the file info.
        /// </summary>
        public static TesVT2TransList ImportSst(string path, TesVT2TransList sstAppend = null) {
            TesVT2FileInfo sstInfo;
            return ImportSst(path, out sstInfo, sstAppend);
        }

        /// <summary>
        /// Passes the path down so the file name can supply the addon and language fields.
        /// </summary>
        public static TesVT2TransList ImportSst(string path, out TesVT2FileInfo sstInfo, TesVT2TransList sstAppend = null) {
            using (FileStream fs = new FileStream(
                    path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                return ImportSst(fs, out sstInfo, path, sstAppend);
            }
        }

        /// <summary>
        /// Without a path, Addon, SrcLang and DestLang stay unset unless something else fills them.
        /// </summary>
        public static TesVT2TransList ImportSst(Stream stream, TesVT2TransList sstAppend = null) {
            TesVT2FileInfo sstInfo;
            return ImportSst(stream, out sstInfo, null, sstAppend);
        }

        /// <summary>
        /// Parses a binary dictionary: a header that fixes the layout version, an optional tag
        /// table, then records until end of stream. A truncated record becomes a TesException;
        /// other exceptions pass through unchanged.
        /// </summary>
        public static TesVT2TransList ImportSst(Stream stream, out TesVT2FileInfo sstInfo, string path = null, TesVT2TransList sstAppend = null) {
            bool bSys = false;
            int iUserVersion = 0;

            sstInfo = new TesVT2FileInfo();

            // 前回sstの実体が残っていたら引き続き追加して返す
            TesVT2TransList sstList = sstAppend;
            if (sstList == null) {
                sstList = new TesVT2TransList();
            }

            // The name is split into its last two underscore-separated parts and everything before
            // them. For example, "My_Mod_english_japanese.sst" gives Addon "My_Mod", SrcLang
            // "english" and DestLang "japanese", because the first group is greedy. A name with
            // fewer than two underscores leaves all three unset.
            if (!string.IsNullOrEmpty(path)) {
                Match match = Regex.Match(Path.GetFileNameWithoutExtension(path), "^(.*)_([^_]+)_([^_]+)$");
                if (match.Success) {
                    sstInfo.Addon = match.Groups[1].Value;
                    sstInfo.SrcLang = match.Groups[2].Value;
                    sstInfo.DestLang = match.Groups[3].Value;
                }
            }

            try {
                using (TesBinaryReader br = new TesBinaryReader(stream, new TesEncoding("unicode", TesEncodingOptions.None), false, false)) {
                    // Maps each user header to a layout level from SSU2 = 1 to SSU8 = 7; SST2
                    // keeps the level at 0 and sets bSys. Every later field read is gated on this
                    // level, so a header mismatch would misalign the whole stream.
                    switch (br.ReadUInt32()) {
                        case TesVT2Const.headerSST2: bSys = true; break;            // "SST2"
                        case TesVT2Const.headerSSU2: iUserVersion = 1; break;       // "SSU2"
                        case TesVT2Const.headerSSU3: iUserVersion = 2; break;       // "SSU3"
                        case TesVT2Const.headerSSU4: iUserVersion = 3; break;       // "SSU4"
                        case TesVT2Const.headerSSU5: iUserVersion = 4; break;       // "SSU5"
                        case TesVT2Const.headerSSU6: iUserVersion = 5; break;       // "SSU6"
                        case TesVT2Const.headerSSU7: iUserVersion = 6; break;       // "SSU7"
                        case TesVT2Const.headerSSU8: iUserVersion = 7; break;       // "SSU8"
                        default: throw new TesException("$AlbeTix.TesException.TESVTSstBadHeader,Invalid xTranslator's sst/cache format. (unexpected header)");
                    }

                    sstInfo.FileType = bSys ? TesVT2FileType.Sys : TesVT2FileType.User;
                    sstInfo.SstVersion = iUserVersion;
                    sstInfo.FromSst = true;

                    // Levels 2 and up (SSU3 onward) are treated as the version 2 format, which the
                    // XML export uses to decide whether to write EDID, REC, sID and Locked data.
                    if (iUserVersion >= 2) {
                        sstInfo.Version = 2;
                    }

                    // Levels 4 and up (SSU5 onward) carry one extra header byte that is read and
                    // dropped so the next field lines up.
                    if (iUserVersion > 3) {
                        br.ReadByte();
                    }

                    // Level 7 (SSU8) adds a tag table: a count, then for each entry an id, a
                    // length and a name. Each entry is stored in sstInfo.TagIds under its id, and
                    // a repeated id overwrites the earlier entry.
                    if (iUserVersion >= 7) {
                        int iCount = br.ReadInt32();
                        for (int i = 0; i < iCount; i++) {
                            int tagId = br.ReadInt32();
                            int len = br.ReadInt32();
                            string name = br.ReadString(len);
                            sstInfo.TagIds[tagId] = new TesVT2TagId(tagId, name, 1);
                        }
                    }

                    // Each pass reads one record until the reader reports end of stream. A record
                    // cut short raises EndOfStreamException, which is turned into the TesException
                    // below.
                    while (!br.EndOfStream) {
                        TesVT2TransItem transItem = new TesVT2TransItem();

                        // System records hold only the list index and the two length-prefixed
                        // texts, with no Param byte.
                        if (bSys) {
                            transItem.SstType = TesVT2FileType.Sys;
                            transItem.Index = br.ReadByte();

                            int len = br.ReadInt32();
                            transItem.SrcText = br.ReadString(len);
                            len = br.ReadInt32();
                            transItem.DestText = br.ReadString(len);
                        } else {
                            transItem.SstType = TesVT2FileType.User;
                            transItem.Index = br.ReadByte();
                            // Level 1 (SSU2) user records skip straight to Param and the texts.
                            // The fields below appear in order of increasing level, so the reading
                            // order must match the layout exactly.
                            if (iUserVersion > 1) {
                                transItem.StringId = br.ReadInt32();
                                // Any positive string id marks the whole file as localized, and
                                // ExportXml later uses that to sort and emit sID attributes.
                                if (transItem.StringId > 0) {
                                    sstInfo.Localized = true;
                                }

                                transItem.FormId = br.ReadUInt32();

                                if (iUserVersion > 4) {
                                    transItem.RecType = br.ReadAsciiString(4);
                                }

                                transItem.FldType = br.ReadAsciiString(4);

                                if (iUserVersion > 2) {
                                    transItem.SstIndex = br.ReadUInt16();
                                }

                                // From level 4 up, a nonzero maximum index turns the zero-based
                                // index into one-based numbering. For example, SstIndex 0 and
                                // SstIndexMax 2 give FldNum 1 and SiblingCount 3. This matches the
                                // id and idMax pair written to XML.
                                if (iUserVersion > 3) {
                                    transItem.SstIndexMax = br.ReadUInt16();
                                    transItem.SstRecordHash = br.ReadUInt32();

                                    if (transItem.SstIndexMax > 0) {
                                        transItem.FldNum = transItem.SstIndex + 1;
                                        transItem.SiblingCount = transItem.SstIndexMax + 1;
                                    }
                                }

                                // From level 6 up, each record may reference a tag. An id missing
                                // from the table gets a placeholder with an empty name. UsageCount
                                // is raised once per referencing record, so after the loop it
                                // counts the records in this stream that use that tag.
                                if (iUserVersion > 5) {
                                    transItem.SstTagId = br.ReadByte();
                                    if (transItem.SstTagId > 0) {
                                        if (!sstInfo.TagIds.ContainsKey(transItem.SstTagId)) {
                                            sstInfo.TagIds[transItem.SstTagId] = new TesVT2TagId(transItem.SstTagId, "", 0);
                                        }
                                        sstInfo.TagIds[transItem.SstTagId].UsageCount++;
                                    }
                                }
                            }

                            transItem.Param = br.ReadByte();

                            int len = br.ReadInt32();
                            transItem.SrcText = br.ReadString(len);
                            len = br.ReadInt32();
                            transItem.DestText = br.ReadString(len);

                            // Such records are dropped before being added, so they never reach
                            // sstList.
                            if (transItem.SrcText.Length == 1 && transItem.DestText.Length == 0) {
                                // Removeマーク
                                continue;
                            }

                            // Older layouts clear bits 1, 4 and 5 of Param and keep the rest. For
                            // example, Param 0x33 (binary 00110011) becomes 0x01.
                            if (iUserVersion < 4) {
                                transItem.Param = (byte)(transItem.Param & ~(1 << 1));
                                transItem.Param = (byte)(transItem.Param & ~(1 << 4));
                                transItem.Param = (byte)(transItem.Param & ~(1 << 5));
                            }
                        }
                        // Appended after any items already in sstAppend, in stream order.
                        sstList.Add(transItem);
                    }
                }
            } catch (EndOfStreamException ex) {
                throw new TesException("$AlbeTix.TesException.TESVTSstBadEOF,Invalid xTranslator's sst/cache format. (unexpected EOF)", ex);
            }

            return sstList;
        }

        // https://stackoverflow.com/questions/792896/net-xmltextreader-and-character-offset
        public static TesVT2TransList ImportXml(string path, out TesVT2FileInfo sstInfo, Encoding enc = null, TesVT2TransList sstAppend = null, TesVT2ImportOpts opts = TesVT2ImportOpts.None) {
            using (FileStream fs = new FileStream(
                    path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                return ImportXml(fs, out sstInfo, enc, sstAppend, opts);
            }
        }
        
        /// <summary>
        /// Parses the XML dictionary in a fixed element order: the Params header, then String
        /// entries under Content. With GetHtText it also rebuilds the file text and records where
        /// each Source and Dest body sits in it, optionally unescaped. XmlException and
        /// XmlSyntaxException become TesException.
        /// </summary>
        public static TesVT2TransList ImportXml(Stream stream, out TesVT2FileInfo sstInfo, Encoding enc = null, TesVT2TransList sstAppend = null, TesVT2ImportOpts opts = TesVT2ImportOpts.None) {
            // The position pass below walks sstList in file order and sets PosInfo only on items
            // read in this call. Items appended from an earlier call would break that order, so
            // the two options cannot be combined.
            if (sstAppend != null && ((opts & TesVT2ImportOpts.GetHtText) != 0)) {
                throw new ArgumentOutOfRangeException(nameof(opts));
            }
            // UTF-8 is only the fallback; the StreamReader below still follows a byte order mark
            // if one is present.
            if (enc == null) {
                enc = Encoding.UTF8;
            }
            int iVal;
            string str;
            TesVT2TransList sstList;

            sstList = sstAppend;
            if (sstList == null) {
                sstList = new TesVT2TransList();
            }

            sstInfo = new TesVT2FileInfo();
            sstInfo.FileType = TesVT2FileType.Xml;
            sstInfo.HtText.SyntaxType = HtSyntaxType.UnknownTes; // 事前登録

            try {
                // Saved so the GetHtText pass can rewind and reread the same bytes as plain lines.
                long orgPos = stream.Position;
                using (StreamReader sr = new StreamReader(stream, enc, true)) {
                using (XmlTextReader xtr = new XmlTextReader(sr)) {
                    // Stops the reader from fetching external DTDs or entities referenced by the
                    // document.
                    xtr.XmlResolver = null;

                    xtr.Read();
                    // ReadStartElement throws XmlException when the expected element is not next,
                    // so elements out of order fail as a bad format.
                    xtr.ReadStartElement("SSTXMLRessources");

                    xtr.ReadStartElement("Params");

                    xtr.ReadStartElement("Addon");
                    sstInfo.Addon = xtr.ReadString();
                    xtr.ReadEndElement();

                    xtr.ReadStartElement("Source");
                    sstInfo.SrcLang = xtr.ReadString();
                    xtr.ReadEndElement();
                
                    xtr.ReadStartElement("Dest");
                    sstInfo.DestLang = xtr.ReadString();
                    xtr.ReadEndElement();

                    // Version is optional; when absent, sstInfo.Version keeps its default, and
                    // every v2-only branch below depends on it.
                    if (xtr.IsStartElement("Version")) {
                        xtr.ReadStartElement();
                        sstInfo.Version = xtr.ReadContentAsInt();
                        xtr.ReadEndElement();
                    }

                    // Closes Params, so no other Params children are accepted after Version.
                    xtr.ReadEndElement();

                    xtr.ReadStartElement("Content");
                    // Only String elements produce items. IsStartElement also skips whitespace, so
                    // an indented file reaches the next String element.
                    while (xtr.Read() && xtr.IsStartElement()) {
                        if (xtr.IsStartElement("String")) {
                            TesVT2TransItem transItem = new TesVT2TransItem();
                            transItem.SstType = TesVT2FileType.Xml;
                            // Position tracking is allocated only when highlighting is requested;
                            // otherwise PosInfo stays null and the position code is skipped.
                            if ((opts & TesVT2ImportOpts.GetHtText) != 0) {
                                transItem.PosInfo = new TesVT2TransItemPosInfo();
                            }

                            // The List value must parse as 0, 1 or 2; anything else, including a
                            // missing attribute, throws with the line and column.
                            str = xtr.GetAttribute("List"); // 必須
                            if (!int.TryParse(str, out iVal) || iVal < 0 || iVal > 2) {
                                throw new XmlException("Invalid List attribute value.", null, xtr.LineNumber, xtr.LinePosition);
                            }
                            transItem.Index = (byte)iVal;

                            if (sstInfo.Version >= 2) {
                                iVal = 0;
                                // sID is read as hexadecimal, so "00ABCD" becomes 0xABCD. A
                                // missing or empty sID leaves StringId at 0 and does not mark the
                                // file localized.
                                str = xtr.GetAttribute("sID"); // v2
                                if (!string.IsNullOrEmpty(str)) {
                                    if (!int.TryParse(str, NumberStyles.HexNumber, null, out iVal)) {
                                        throw new XmlException("Invalid sID attribute value.", null, xtr.LineNumber, xtr.LinePosition);
                                    }
                                    sstInfo.Localized = true;
                                }
                                transItem.StringId = iVal;
                            }

                            iVal = 0;
                            str = xtr.GetAttribute("Partial");
                            if (!string.IsNullOrEmpty(str) && !int.TryParse(str, out iVal)) {
                                throw new XmlException("Invalid Partial attribute value.", null, xtr.LineNumber, xtr.LinePosition);
                            }
                            // Partial="1" sets Partial in any version, while "2" means Locked only
                            // in version 2 files. Any other number is accepted and ignored.
                            if (iVal == 1) {
                                transItem.Partial = true;
                            } else if (sstInfo.Version >= 2 && iVal == 2) {
                                transItem.Locked = true;
                            }

                            xtr.ReadStartElement("String");

                            // In version 2 the optional EDID and REC elements come before Source,
                            // and they are only recognized in that order.
                            if (sstInfo.Version >= 2) {
                                if (xtr.IsStartElement("EDID")) {
                                    // An empty <EDID/> has no end tag, so ReadEndElement would
                                    // throw; Skip steps past it and leaves Edid unset.
                                    if (!xtr.IsEmptyElement) {
                                        xtr.ReadStartElement();
                                        transItem.Edid = xtr.ReadString();
                                        xtr.ReadEndElement();
                                    } else {
                                        xtr.Skip();
                                    }
                                }

                                if (xtr.IsStartElement("REC")) {
                                    iVal = 0;
                                    str = xtr.GetAttribute("id");
                                    // id is zero-based in XML and becomes one-based FldNum. For
                                    // example, id="0" gives FldNum 1 and SiblingCount 2, so
                                    // ExportXml writes the id back when sibling counts are not
                                    // recomputed.
                                    if (!string.IsNullOrEmpty(str)) {
                                        if (!int.TryParse(str, out iVal)) {
                                            throw new XmlException("Invalid id attribute value.", null, xtr.LineNumber, xtr.LinePosition);
                                        }
                                        iVal++;
                                        transItem.SiblingCount = 2;
                                    }
                                    transItem.FldNum = iVal;

                                    iVal = 0;
                                    str = xtr.GetAttribute("idMax");
                                    if (!string.IsNullOrEmpty(str)) {
                                        if (!int.TryParse(str, out iVal)) {
                                            throw new XmlException("Invalid idMax attribute value.", null, xtr.LineNumber, xtr.LinePosition);
                                        }
                                        transItem.SstIndexMax = iVal;
                                    }

                                    xtr.ReadStartElement();
                                    str = xtr.ReadString();
                                    // The body must be exactly "record:field" with one colon, such
                                    // as "XXXX:YYYY". An empty body leaves RecType and FldType
                                    // unset.
                                    if (!string.IsNullOrEmpty(str)) {
                                        string[] strVals = str.Split(':');
                                        if (strVals.Length != 2) {
                                            throw new XmlException("Invalid REC element value.", null, xtr.LineNumber, xtr.LinePosition);
                                        }
                                        transItem.RecType = strVals[0];
                                        transItem.FldType = strVals[1];
                                    }
                                    xtr.ReadEndElement();
                                }
                            }

                            if (xtr.IsStartElement("Source")) {
                                if (!xtr.IsEmptyElement) {
                                    xtr.ReadStartElement();
                                    // Line and column are taken on the text node just before
                                    // ReadString. ReadString leaves the reader on the end tag, so
                                    // the end numbers below point at the closing tag.
                                    if (transItem.PosInfo != null) {
                                        transItem.PosInfo.SrcStartLineNum = xtr.LineNumber;
                                        transItem.PosInfo.SrcStartLinePos = xtr.LinePosition;
                                    }
                                    transItem.SrcText = xtr.ReadString();
                                    if (transItem.PosInfo != null) {
                                        transItem.PosInfo.SrcEndLineNum = xtr.LineNumber;
                                        transItem.PosInfo.SrcEndLinePos = xtr.LinePosition;
                                    }
                                    xtr.ReadEndElement();
                                } else {
                                    xtr.Skip();
                                }
                            }

                            if (xtr.IsStartElement("Dest")) {
                                if (!xtr.IsEmptyElement) {
                                    xtr.ReadStartElement();
                                    if (transItem.PosInfo != null) {
                                        transItem.PosInfo.DestStartLineNum = xtr.LineNumber;
                                        transItem.PosInfo.DestStartLinePos = xtr.LinePosition;
                                    }

                                    transItem.DestText = xtr.ReadString();

                                    if (transItem.PosInfo != null) {
                                        transItem.PosInfo.DestEndLineNum = xtr.LineNumber;
                                        transItem.PosInfo.DestEndLinePos = xtr.LinePosition;
                                    }
                                    xtr.ReadEndElement();
                                } else {
                                    xtr.Skip();
                                }
                            }

                            // Optional voice data: responseId at most once, then any number of Fuz
                            // names in document order.
                            if (sstInfo.Version >= 2 && xtr.IsStartElement("FuzInfo")) {
                                xtr.ReadStartElement();
                                if (xtr.IsStartElement("responseId")) {
                                    xtr.ReadStartElement();
                                    transItem.FuzResponseId = xtr.ReadContentAsInt();
                                    xtr.ReadEndElement();
                                }
                                while (xtr.IsStartElement("Fuz")) {
                                    xtr.ReadStartElement();
                                    transItem.FuzNames.Add(xtr.ReadString());
                                    xtr.ReadEndElement();
                                }
                                xtr.ReadEndElement();
                            }

                            // Added before the closing </String> is consumed, so a malformed end
                            // tag throws after the item is already in sstList.
                            sstList.Add(transItem);
                            xtr.ReadEndElement();
                        }
                    }
                    xtr.ReadEndElement(); // Content
                    xtr.ReadEndElement(); // SSTXMLRessources

                    // Rereads the file as lines to build one text with '\n' between lines.
                    // lines[k] holds the offset where line k+1 starts, so a 1-based LineNumber n
                    // maps to lines[n-1]. For example, lines "ab" and "cd" give lines = [0, 3, 6].
                    if ((opts & TesVT2ImportOpts.GetHtText) != 0) {
                        StringBuilder sb = new StringBuilder();
                        List<int> lines = new List<int>();
                        lines.Add(0);
                        int len = 0;
                        
                        // The StreamReader's buffer still holds data from the XML pass, so it must
                        // be discarded after the Seek or ReadLine would continue from the stale
                        // buffer.
                        stream.Seek(orgPos, SeekOrigin.Begin);
                        sr.DiscardBufferedData();
                        while (!sr.EndOfStream) {
                            str = sr.ReadLine();
                            
                            // Adds 1 for the line break that ReadLine strips, so \r\n and \n both
                            // count as one character, matching the single '\n' appended to sb.
                            len += str.Length + 1;
                            lines.Add(len);
                            
                            if (sb.Length > 0) {
                                sb.Append('\n');
                            }
                            sb.Append(str);
                        }

                        // Two ranges cover the whole text; the per-item ranges added below sit on
                        // top of them.
                        sstInfo.HtText.AddRange(new TesHtTextRange(0, sb.Length, HtTag.Content, HtEsc.None));
                        sstInfo.HtText.AddRange(new TesHtTextRange(0, sb.Length, HtTag.ContentCtrl, HtEsc.None));

                        foreach (TesVT2TransItem transItem in sstList) {
                            if (transItem.PosInfo != null) {
                                if (!transItem.PosInfo.IsSrcPosEmpty) {
                                    int pos1 = transItem.SrcText.Length > 0 ?
                                                        transItem.PosInfo.SrcStartLinePos - 1 :             // 行先頭は1。現位置の文字数
                                                        transItem.PosInfo.SrcStartLinePos - 2 - 1;          // 現位置の手前の文字数(-2はXML閉じタグ)
                                    int pos2 = transItem.PosInfo.SrcEndLinePos - 2 - 1; // 終了位置はXML閉じタグの前
                                    transItem.SrcTextPos = lines[transItem.PosInfo.SrcStartLineNum - 1] + pos1;
                                    transItem.SrcTextLen = lines[transItem.PosInfo.SrcEndLineNum - 1] + pos2 - transItem.SrcTextPos;
                                    // Empty bodies get no highlight range, but their position and
                                    // zero length are still stored on the item.
                                    if (transItem.SrcTextLen > 0) {
                                        sstInfo.HtText.AddRange(new TesHtTextRange(transItem.SrcTextPos, transItem.SrcTextLen, 
                                                HtTag.TrnsSrc, HtEsc.Xml, transItem.DetectTrnsType()));
                                    }
                                }

                                if (!transItem.PosInfo.IsDestPosEmpty) {
                                    int pos1 = transItem.DestText.Length > 0 ?
                                                        transItem.PosInfo.DestStartLinePos - 1 :            // 行先頭は1。現位置の文字数
                                                        transItem.PosInfo.DestStartLinePos - 2 -1;          // 現位置の手前の文字数(-2はXML閉じタグ)
                                    int pos2 = transItem.PosInfo.DestEndLinePos - 2 -1; // 終了位置はXML閉じタグの前
                                    transItem.DestTextPos = lines[transItem.PosInfo.DestStartLineNum - 1] + pos1;
                                    transItem.DestTextLen = lines[transItem.PosInfo.DestEndLineNum - 1] + pos2 - transItem.DestTextPos;
                                    if (transItem.DestTextLen > 0) {
                                        sstInfo.HtText.AddRange(new TesHtTextRange(transItem.DestTextPos, transItem.DestTextLen,
                                                HtTag.TrnsDest, HtEsc.Xml, transItem.DetectTrnsType()));
                                    }
                                }

                                // PosInfo is only needed for this pass and is cleared so the items
                                // do not keep it.
                                transItem.PosInfo = null;
                            }
                        }

                        str = sb.ToString();
                        sb = null;

                        // 特殊文字のエスケープを解除した状態に変換する
                        if ((opts & TesVT2ImportOpts.GetUnescapedHtText) != 0 && str.Length > 0) {
                            StringBuilder sb2 = new StringBuilder(str.Length);
                            // All ranges are rebuilt because every offset after the first changed
                            // body shifts.
                            sstInfo.HtText.Items.Clear();

                            int curPos = 0;
                            foreach (TesVT2TransItem transItem in sstList) {
                                // Relies on sstList holding only this file's items in document
                                // order with each Source before its Dest, which the check at the
                                // start of the method ensures.
                                if (curPos < transItem.SrcTextPos) {
                                    sb2.Append(str.Substring(curPos, transItem.SrcTextPos - curPos));
                                    curPos = transItem.SrcTextPos;
                                }
                                curPos += transItem.SrcTextLen;
                                transItem.SrcTextPos = sb2.Length;
                                sb2.Append(TesHtTextUtils.NormalizeXmlString(transItem.SrcText));
                                transItem.SrcTextLen = sb2.Length - transItem.SrcTextPos;
                                if (transItem.SrcTextLen > 0) {
                                    sstInfo.HtText.AddRange(new TesHtTextRange(transItem.SrcTextPos, transItem.SrcTextLen,
                                            HtTag.TrnsSrc, HtEsc.Xml, transItem.DetectTrnsType()));
                                }

                                if (curPos < transItem.DestTextPos) {
                                    sb2.Append(str.Substring(curPos, transItem.DestTextPos - curPos));
                                    curPos = transItem.DestTextPos;
                                }
                                curPos += transItem.DestTextLen;
                                transItem.DestTextPos = sb2.Length;
                                sb2.Append(TesHtTextUtils.NormalizeXmlString(transItem.DestText));
                                transItem.DestTextLen = sb2.Length - transItem.DestTextPos;
                                if (transItem.DestTextLen > 0) {
                                    sstInfo.HtText.AddRange(new TesHtTextRange(transItem.DestTextPos, transItem.DestTextLen,
                                            HtTag.TrnsDest, HtEsc.Xml, transItem.DetectTrnsType()));
                                }
                            }
                            // Copies the tail after the last body, including the closing tags.
                            if (curPos < str.Length) {
                                sb2.Append(str.Substring(curPos));
                            }

                            str = sb2.ToString();

                            // The whole-text ranges are inserted at indices 0 and 1 with the new
                            // length, so they keep their place ahead of the item ranges.
                            sstInfo.HtText.InsertRange(0, new TesHtTextRange(0, str.Length, HtTag.Content, HtEsc.None));
                            sstInfo.HtText.InsertRange(1, new TesHtTextRange(0, str.Length, HtTag.ContentCtrl, HtEsc.None));
                        }

                        // The text is stored escaped or unescaped, matching the ranges just built.
                        sstInfo.HtText.Text = str;
                    }
                }}
            } catch (XmlException ex) {
                // Both XML parse error types are reported with the same TesException message,
                // keeping the inner exception.
                throw new TesException("$AlbeTix.TesException.TESVTXmlBadFormat,Invalid xTranslator's xml format.", ex);
            } catch (System.Security.XmlSyntaxException ex) {
                throw new TesException("$AlbeTix.TesException.TESVTXmlBadFormat,Invalid xTranslator's xml format.", ex);
            }

            return sstList;
        }

        /// <summary>
        /// File overload of the probe; it opens the file shared for read and write.
        /// </summary>
        public static TesVT2FileInfo DetectXmlFormat(string path, Encoding enc = null) {
            using (FileStream fs = new FileStream(
                    path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                return DetectXmlFormat(fs, enc);
            }
        }

        /// <summary>
        /// Reads only the Params header (Addon, Source, Dest and the optional Version) to tell
        /// whether the stream looks like the XML format. It returns null on any failure and always
        /// seeks back to the start position.
        /// </summary>
        public static TesVT2FileInfo DetectXmlFormat(Stream stream, Encoding enc = null) {
            TesVT2FileInfo sstInfo;
            long pos = stream.Position;
            sstInfo = null;
            if (enc == null) {
                enc = Encoding.UTF8;
            }
            try {
                // The final true leaves the stream open after disposal, so the Seek below still
                // works. A 1024-byte buffer is enough for the header.
                using (StreamReader sr = new StreamReader(stream, enc, true, 1024, true)) {
                using (XmlTextReader xtr = new XmlTextReader(sr)) {
                    xtr.XmlResolver = null;

                    xtr.Read();
                    xtr.ReadStartElement("SSTXMLRessources");

                    xtr.ReadStartElement("Params");

                    xtr.ReadStartElement("Addon");
                    string addon = xtr.ReadString();
                    xtr.ReadEndElement();

                    xtr.ReadStartElement("Source");
                    string srcLang = xtr.ReadString();
                    xtr.ReadEndElement();
                
                    xtr.ReadStartElement("Dest");
                    string destLang = xtr.ReadString();
                    xtr.ReadEndElement();

                    int version = 0;
                    if (xtr.IsStartElement("Version")) {
                        xtr.ReadStartElement();
                        version = xtr.ReadContentAsInt();
                        xtr.ReadEndElement();
                    }

                    // Built only after every header element was read without error, so a partial
                    // header yields null rather than a half-filled object.
                    sstInfo = new TesVT2FileInfo();
                    sstInfo.FileType = TesVT2FileType.Xml;
                    sstInfo.Addon = addon;
                    sstInfo.SrcLang = srcLang;
                    sstInfo.DestLang = destLang;
                    sstInfo.Version = version;
                }}
            } catch (XmlException) {
            } catch (System.Security.XmlSyntaxException) {
            } catch (Exception) {
            }
            // Also runs after a swallowed exception, so a failed probe leaves the stream where it
            // started.
            stream.Seek(pos, SeekOrigin.Begin);
            return sstInfo;
        }

        [Obsolete("最新のSST形式に未対応")]
        public static void ExportSst(string path, TesVT2TransList sstList, bool isSysDic) {
            using (FileStream fs = new FileStream(
                    path, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                ExportSst(fs, sstList, isSysDic);
            }
        }

        [Obsolete("最新のSST形式に未対応")]
        public static void ExportSst(Stream stream, TesVT2TransList sstList, bool isSysDic) {
            Encoding enc = Encoding.GetEncoding("unicode");
            using (BinaryWriter bw = new BinaryWriter(stream, enc)) {
                if (isSysDic) {
                    bw.Write(TesVT2Const.headerSST2);     // "SST2"
                } else {
                    bw.Write(TesVT2Const.headerSSU2);     // "SSU2"
                }

                foreach (TesVT2TransItem transItem in sstList) {
                    bw.Write(transItem.Index);
                    if (!isSysDic) {
                        bw.Write(transItem.Param);
                    }

                    bw.Write(enc.GetByteCount(transItem.SrcText));
                    bw.Write(enc.GetBytes(transItem.SrcText));

                    bw.Write(enc.GetByteCount(transItem.DestText));
                    bw.Write(enc.GetBytes(transItem.DestText));
                }
            }
        }
        
        /// <summary>
        /// Prepares text for WriteRaw, which writes it without further escaping. Text made only of
        /// valid XML characters has the five markup characters replaced by entities. Text that
        /// VerifyXmlChars rejects is passed through XmlConvert.EncodeName instead, which encodes
        /// invalid characters as _xHHHH_ sequences.
        /// </summary>
        private static string XmlEncode(string value) {
            bool needEncode = false;

            try {
                XmlConvert.VerifyXmlChars(value);
                needEncode = false;
            } catch {
                needEncode = true;
            }

            if (!needEncode) {
                return System.Security.SecurityElement.Escape(value);
            } else {
                return XmlConvert.EncodeName(value);
            }
        }

        /// <summary>
        /// Creates or truncates the target file and forwards both flags.
        /// </summary>
        public static void ExportXml(string path, TesVT2TransList sstList, TesVT2FileInfo sstInfo, bool bAutoSiblingCount = false, bool bWriteBom = false) {
            using (FileStream fs = new FileStream(
                    path, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                ExportXml(fs, sstList, sstInfo, bAutoSiblingCount, bWriteBom);
            }
        }

        /// <summary>
        /// Writes the XML format: a Params header, then one String element per item not flagged to
        /// omit. v2-only elements and attributes are written only when sstInfo.Version is at least
        /// 2.
        /// </summary>
        public static void ExportXml(Stream stream, TesVT2TransList originalSstList, TesVT2FileInfo sstInfo, bool bAutoSiblingCount = false, bool bWriteBom = false) {
            TesVT2TransList sstList = new TesVT2TransList(originalSstList);

            string addon = sstInfo.Addon;
            // Localized files are sorted by list and string id, which changes the order only in
            // sstList, the new list built above. The addon name loses its extension, so "Foo.esp"
            // is written as "Foo".
            if (sstInfo.Localized) {
                sstList.SortByListAndStringId();
                addon = Path.GetFileNameWithoutExtension(addon);
            }

            // Counts the items sharing each EDID:RecType:FldType key. With bAutoSiblingCount these
            // counts decide whether a REC id is needed, instead of each item's stored
            // SiblingCount.
            Dictionary<string, int> editorIds = new Dictionary<string, int>();
            foreach (TesVT2TransItem transItem in sstList) {
                string key = transItem.EdidInXml + ':' + transItem.RecType + ':' + transItem.FldType;
                if (editorIds.ContainsKey(key)) {
                    editorIds[key]++;
                } else {
                    editorIds.Add(key, 1);
                }
            }

            XmlWriterSettings xws;
            xws = new XmlWriterSettings();
            // Encoding.GetEncoding("UTF-8") emits a byte order mark, while UTF8Encoding(false)
            // does not.
            if (bWriteBom) {
                xws.Encoding = Encoding.GetEncoding("UTF-8");
            } else {
                xws.Encoding = new UTF8Encoding(false);
            }
            xws.Indent = true;
            xws.IndentChars = "  ";

            using (XmlWriter xw = XmlWriter.Create(stream, xws)) {
                // Writes standalone="yes" in the declaration for version 2 files and
                // standalone="no" otherwise.
                xw.WriteStartDocument(sstInfo.Version >= 2);
                xw.WriteStartElement("SSTXMLRessources");

                xw.WriteStartElement("Params");

                xw.WriteStartElement("Addon");
                xw.WriteRaw(XmlEncode(addon));
                xw.WriteEndElement();

                xw.WriteStartElement("Source");
                xw.WriteRaw(XmlEncode(sstInfo.SrcLang));
                xw.WriteEndElement();
                
                xw.WriteStartElement("Dest");
                xw.WriteRaw(XmlEncode(sstInfo.DestLang));
                xw.WriteEndElement();

                // Version is written only from 2 upward, matching ImportXml, which leaves Version
                // at its default when the element is absent.
                if (sstInfo.Version >= 2) {
                    xw.WriteStartElement("Version");
                    xw.WriteRaw(XmlEncode(sstInfo.Version.ToString()));
                    xw.WriteEndElement();
                }

                // Extra header elements are written as name and escaped content. An empty name is
                // skipped because it cannot form an element.
                foreach (string tag in sstInfo.AdditionalTags.Keys) {
                    string innerXml = sstInfo.AdditionalTags[tag];
                    if (tag.Length == 0) {
                        continue;
                    }
                    xw.WriteStartElement(tag);
                    xw.WriteRaw(XmlEncode(innerXml));
                    xw.WriteEndElement();
                }

                xw.WriteEndElement(); // Params

                xw.WriteStartElement("Content");

                foreach (TesVT2TransItem transItem in sstList) {
                    // Omitted items produce nothing, not even an empty String element.
                    if (transItem.OmitFlag) {
                        continue;
                    }
                    xw.WriteStartElement("String");

                    xw.WriteAttributeString("List", "", transItem.Index.ToString());

                    // sID is six uppercase hex digits, so 0xABC becomes "000ABC", which the
                    // importer's hex parse reads back. A zero id is left out.
                    if (sstInfo.Version >= 2 && sstInfo.Localized && transItem.StringId != 0) {
                        xw.WriteAttributeString("sID", "", transItem.StringId.ToString("X6"));
                    }

                    // Locked takes precedence and is written as Partial="2" only in version 2;
                    // older files can carry Partial="1" only.
                    if (sstInfo.Version >= 2) {
                        if (transItem.Locked) {
                            xw.WriteAttributeString("Partial", "", "2");
                        } else if (transItem.Partial) {
                            xw.WriteAttributeString("Partial", "", "1");
                        }
                    } else {
                        if (transItem.Partial) {
                            xw.WriteAttributeString("Partial", "", "1");
                        }
                    }

                    if (sstInfo.Version >= 2) {
                        xw.WriteStartElement("EDID");
                        xw.WriteRaw(XmlEncode(transItem.EdidInXml));
                        xw.WriteEndElement();

                        xw.WriteStartElement("REC");
                        string editorId = transItem.EdidInXml + ':' + transItem.RecType + ':' + transItem.FldType;
                        // && binds tighter than ||, so an id is written either when the item has
                        // siblings (counted or stored) and FldNum > 0, or whenever SstIndexMax >
                        // 0. For example, two items with the same key and FldNum 1 and 2 get
                        // id="0" and id="1".
                        if (((bAutoSiblingCount && editorIds.ContainsKey(editorId) && editorIds[editorId] > 1) ||
                                  (!bAutoSiblingCount  &&transItem.SiblingCount > 1)) && transItem.FldNum > 0 ||
                                transItem.SstIndexMax > 0) {
                            xw.WriteAttributeString("id", "", (transItem.FldNum - 1).ToString());
                        }
                        if (transItem.SstIndexMax > 0) {
                            xw.WriteAttributeString("idMax", "", transItem.SstIndexMax.ToString());
                        }
                        // Written as "record:field", the form ImportXml splits on the colon.
                        xw.WriteRaw(XmlEncode(transItem.RecType + ":" + transItem.FldType));
                        xw.WriteEndElement();
                    }

                    xw.WriteStartElement("Source");
                    xw.WriteRaw(XmlEncode(transItem.SrcText));
                    xw.WriteEndElement();
                    
                    xw.WriteStartElement("Dest");
                    xw.WriteRaw(XmlEncode(transItem.DestText));
                    xw.WriteEndElement();

                    // responseId is written only when it is zero or more, and empty Fuz names are
                    // skipped, so the block may be written with no children.
                    if (sstInfo.Version >= 2 && transItem.FuzInfoExists) {
                        xw.WriteStartElement("FuzInfo");
                        if (transItem.FuzResponseId >= 0) {
                            xw.WriteStartElement("responseId");
                            xw.WriteRaw(XmlEncode(transItem.FuzResponseId.ToString()));
                            xw.WriteEndElement();
                        }
                        foreach (string fuzName in transItem.FuzNames) {
                            if (fuzName.Length == 0) {
                                continue;
                            }
                            xw.WriteStartElement("Fuz");
                            xw.WriteRaw(XmlEncode(fuzName));
                            xw.WriteEndElement();
                        }
                        xw.WriteEndElement();
                    }

                    // Per-item extra elements follow the same rules as the header ones: they are
                    // escaped and empty names are skipped.
                    foreach (string tag in transItem.AdditionalTags.Keys) {
                        string innerXml = transItem.AdditionalTags[tag];
                        if (tag.Length == 0) {
                            continue;
                        }
                        xw.WriteStartElement(tag);
                        xw.WriteRaw(XmlEncode(innerXml));
                        xw.WriteEndElement();
                    }

                    xw.WriteEndElement();   // String
                }

                xw.WriteEndElement();   // Content

                xw.WriteEndElement();   // SSTXMLRessources
                // Closes any elements still open; the using block then flushes the writer to the
                // stream.
                xw.WriteEndDocument();
            }
        }
    }
}
