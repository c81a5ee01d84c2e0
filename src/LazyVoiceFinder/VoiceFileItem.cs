using System;
using System.IO;
using System.Linq;
using AlbeTix.Misc;
using AlbeTix.Tes;

namespace LazyVoiceFinder
{
    /// <summary>
    /// voice file
    /// </summary>
    public class VoiceFileItem
    {
        /// <summary>
        /// after FinalizeItem called, _IsFinalize becomes true and Prior and Second are fixed
        /// </summary>
        private bool _IsFinalize = false;
        /// <summary>
        /// relative path of Prior audio file
        /// </summary>
        private string _AudioRelativePath = "";
        /// <summary>
        /// base path to find out Prior audio file
        /// </summary>
        private string _AudioBasePath = "";
        /// <summary>
        /// BsaReader to load Prior audio file
        /// </summary>
        private TesBsaReader _AudioBsaReader = null;

        /// <summary>
        /// load flag about resources
        /// </summary>
        private static bool _IsResourceLoadad = false;
        /// <summary>
        /// Message Resource "Audio"
        /// </summary>
        private static string _MsgAudio;
        /// <summary>
        /// Message Resource "Lip"
        /// </summary>
        private static string _MsgLip;
        /// <summary>
        /// Message Resource "None"
        /// </summary>
        private static string _MsgNoFile;

        /// <summary>
        /// relative path without extension
        /// </summary>
        public string RelativePathWithoutExt { get; set; }

        /// <summary>
        /// original file name without base path and extension
        /// </summary>
        public string FileNameWithoutExt { get { return BxPath.GetFileName(this.RelativePathWithoutExt); } }

        /// <summary>
        /// .fuz base path
        /// </summary>
        public string FuzBasePath { get; set; }

        /// <summary>
        /// raw base path
        /// </summary>
        public string RawBasePath { get; set; }

        /// <summary>
        /// raw file extension
        /// </summary>
        public string RawExt { get; set; }

        /// <summary>
        /// raw file overridden flag
        /// </summary>
        public bool RawOverridden { get; set; }

        /// <summary>
        /// .lip base path
        /// </summary>
        public string LipBasePath { get; set; }

        /// <summary>
        /// fuz BsaReader
        /// </summary>
        public TesBsaReader FuzBsaReader { get; set; }

        /// <summary>
        /// raw BsaReader
        /// </summary>
        public TesBsaReader RawBsaReader { get; set; }

        /// <summary>
        /// lip BsaReader
        /// </summary>
        public TesBsaReader LipBsaReader { get; set; }

        /// <summary>
        /// Voice esp/esm plugin name
        /// </summary>
        public string PluginName { get; set; }

        /// <summary>
        /// Voice type
        /// </summary>
        public string VoiceType { get; set; }

        /// <summary>
        /// Dialog topic FormID
        /// </summary>
        public int FormId { get; set; }

        /// <summary>
        /// response number
        /// </summary>
        public int ResponseNum { get; set; }

        /// <summary>
        /// check state
        /// </summary>
        public CheckState State { get; set; }

        /// <summary>
        /// master lip file
        /// </summary>
        public bool IsLipMaster { get; set; }

        /// <summary>
        /// Referncing master lip file 
        /// </summary>
        public bool IsLipReferred { get; set; }

        /// <summary>
        /// Cached .wav file name
        /// </summary>
        public string CachedWavFileName { get; set; }
        
        /// <summary>
        /// decide attribute Prior and Second
        /// </summary>
        public void FinalizeItem()
        {
            // The choice is computed once and cached; SetFile resets the flag so a later file
            // forces it to be recomputed.
            if (this._IsFinalize)
            {
                return;
            }

            // Raw wins when a .wav sits beside a .fuz and a .lip, or when there is no .fuz at all;
            // otherwise the .fuz is used. With a .fuz, a raw .wav and a .lip present, the .wav is
            // chosen and the item is flagged Overridden.
            if ((this.FuzBasePath.Length > 0 && this.RawBasePath.Length > 0 && this.RawExt==".wav" && this.LipBasePath.Length > 0)
                || (this.FuzBasePath.Length == 0 && this.RawBasePath.Length > 0))
            {
                // The extension is appended to the lower-cased relative path, so the audio path
                // keeps the name of the key's first file with the winning extension added.
                this._AudioRelativePath = this.RelativePathWithoutExt + this.RawExt;
                this._AudioBasePath = this.RawBasePath;
                this._AudioBsaReader = this.RawBsaReader;

                // A raw file that wins over an existing .fuz, or one that replaced an earlier raw
                // file, counts as an override.
                if (this.FuzBasePath.Length > 0 || this.RawOverridden)
                {
                    this.State |= CheckState.Overridden;
                }
            }
            else if (this.FuzBasePath.Length > 0)
            {
                this._AudioRelativePath = this.RelativePathWithoutExt + ".fuz";
                this._AudioBasePath = this.FuzBasePath;
                this._AudioBsaReader = this.FuzBsaReader;
            }

            // If neither branch matched, the audio path stays empty and HasAudioFile reports
            // false. Only SetFile clears this flag, so any direct change to the path properties is
            // not picked up after finalizing.
            this._IsFinalize = true;
        }

        /// <summary>
        /// has audio file
        /// </summary>
        public bool HasAudioFile { get { this.FinalizeItem(); return (this._AudioRelativePath.Length > 0); } }

        /// <summary>
        /// has lip file
        /// </summary>
        public bool HasLipFile { get { this.FinalizeItem(); return (this.LipBasePath.Length > 0); } }

        /// <summary>
        /// has fuz file 
        /// </summary>
        public bool HasFuzFile { get { this.FinalizeItem(); return (this.FuzBasePath.Length > 0); } }

        /// <summary>
        /// has raw file
        /// </summary>
        public bool HasRawFile { get { this.FinalizeItem(); return (this.RawBasePath.Length > 0); } }

        /// <summary>
        /// Prior audio file exists in Bsa file
        /// </summary>
        public bool AudioInBsa { get { this.FinalizeItem(); return (this._AudioBsaReader != null); } }

        /// <summary>
        /// lip file exists in Bsa file
        /// </summary>
        public bool LipInBsa { get { this.FinalizeItem(); return (this.LipBsaReader != null); } }

        /// <summary>
        /// fuz file exists in Bsa file 
        /// </summary>
        public bool FuzInBsa { get { this.FinalizeItem(); return (this.FuzBsaReader != null); } }

        /// <summary>
        /// raw file exists in Bsa file
        /// </summary>
        public bool RawInBsa { get { this.FinalizeItem(); return (this.RawBsaReader != null); } }

        /// <summary>
        /// Bsa or Loose for Display
        /// </summary>
        public string DisplayBsaName
        {
            // When the audio is loose but the lip is in a Bsa, the Bsa name of the lip is shown.
            get
            {
                this.FinalizeItem();

                if (this.HasAudioFile && this.AudioInBsa)
                {
                    return Path.GetFileName(this.AudioBasePath);
                }
                else if (this.HasLipFile && this.LipInBsa)
                {
                    return Path.GetFileName(this.LipBasePath);
                }
                else
                {
                    return "Loose";
                }
            }
        }

        /// <summary>
        /// full path for Display
        /// </summary>
        public string DisplayFullPath
        {
            get
            {
                this.FinalizeItem();

                if (this.HasAudioFile)
                {
                    return this.AudioFullPath;
                }
                else if (this.HasLipFile)
                {
                    return this.LipFullPath;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// base path for Display
        /// </summary>
        public string DisplayBasePath
        {
            get
            {
                this.FinalizeItem();

                if (this.HasAudioFile)
                {
                    return this.AudioBasePath;
                }
                else if (this.HasLipFile)
                {
                    return this.LipBasePath;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// relative path for Display
        /// </summary>
        public string DisplayRelativePath
        {
            get
            {
                this.FinalizeItem();

                if (this.HasAudioFile)
                {
                    return this.AudioRelativePath;
                }
                else if (this.HasLipFile)
                {
                    return this.LipRelativePath;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// file name for Display
        /// </summary>
        public string DisplayFileName
        {
            get
            {
                this.FinalizeItem();

                if (this.HasAudioFile)
                {
                    return this.AudioFileName;
                }
                else if (this.HasLipFile)
                {
                    return this.LipFileName;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// extensions for Display
        /// </summary>
        public string DisplayFileExts
        {
            get
            {
                this.FinalizeItem();

                // The result has the form ".wav, .lip", ".fuz", ".lip" or an empty string when
                // neither file exists.
                string strAudioExts = (this.HasAudioFile ? Path.GetExtension(this._AudioRelativePath) : "");
                string strLipExt = (this.HasLipFile ? ".lip" : "");

                return strAudioExts + ((this.HasAudioFile && this.HasLipFile) ? ", " : "") + strLipExt;
            }
        }

        /// <summary>
        /// Audio file relative path
        /// </summary>
        public string AudioRelativePath { get { this.FinalizeItem(); return this._AudioRelativePath; } }

        /// <summary>
        /// Audio file base path
        /// </summary>
        public string AudioBasePath { get { this.FinalizeItem(); return this._AudioBasePath; } }

        /// <summary>
        ///  Audio file bsa reader 
        /// </summary>
        public TesBsaReader AudioBsaReader { get { this.FinalizeItem(); return this._AudioBsaReader; } }

        /// <summary>
        /// Prior Audio File name
        /// </summary>
        public string AudioFileName
        {
            get
            {
                this.FinalizeItem();

                return BxPath.GetFileName(this._AudioRelativePath);
            }
        }

        /// <summary>
        /// impossible to get Prior audio file stream if base path is Bsa
        /// </summary>
        public string AudioFullPath
        {
            get
            {
                this.FinalizeItem();

                // Loose files get a real combined file system path. For a Bsa the archive path and
                // the inner path are only joined with the system separator for display, so the
                // result cannot be opened as a file.
                if (!this.AudioInBsa)
                {
                    return BxPath.Combine(this._AudioBasePath, this._AudioRelativePath.Replace('\\', Path.DirectorySeparatorChar));
                }
                else
                {
                    return this.AudioBasePath + Path.DirectorySeparatorChar + this._AudioRelativePath;
                }
            }
        }

        /// <summary>
        /// .lip File name 
        /// </summary>
        public string LipFileName
        {
            get
            {
                this.FinalizeItem();
                
                if (!this.HasLipFile)
                {
                    return "";
                }

                // The name is built from the shared stem and is not read back from the archive, so
                // it is always lower-case.
                return this.FileNameWithoutExt + ".lip";
            }
        }

        /// <summary>
        /// .lip Realtive path 
        /// </summary>
        public string LipRelativePath
        {
            get
            {
                this.FinalizeItem();

                if (!this.HasLipFile)
                {
                    return "";
                }

                return this.RelativePathWithoutExt + ".lip";
            }
        }

        /// <summary>
        /// combined file path
        /// </summary>
        public string LipFullPath
        {
            get
            {
                this.FinalizeItem();

                if (!this.HasLipFile)
                {
                    return "";
                }

                // Same rule as AudioFullPath: only the loose form is a usable file system path.
                if (!this.LipInBsa)
                {
                    return BxPath.Combine(this.LipBasePath, this.LipRelativePath.Replace('\\', Path.DirectorySeparatorChar));
                }
                else
                {
                    return this.LipBasePath + Path.DirectorySeparatorChar + this.LipRelativePath;
                }
            }
        }

        /// <summary>
        /// tips for filename
        /// </summary>
        public string TipFileName
        {
            get
            {
                this.FinalizeItem();

                // These static messages are set by the first constructor call. Before any item
                // exists they are null and the tips show blank labels.
                string strAudio = _MsgNoFile;
                string strLip   = _MsgNoFile;

                if (this.HasAudioFile)
                {
                    strAudio = this.AudioFileName;
                }

                if (this.HasLipFile)
                {
                    strLip = this.LipFileName;
                }

                return String.Format("{0}: {1}\r\n{2}: {3}", _MsgAudio, strAudio, _MsgLip, strLip);
            }
        }

        /// <summary>
        /// tips for relative file path
        /// </summary>
        public string TipRelativePath
        {
            get
            {
                this.FinalizeItem();

                string strAudio = _MsgNoFile;
                string strLip = _MsgNoFile;

                if (this.HasAudioFile)
                {
                    strAudio = this.AudioRelativePath;
                }

                if (this.HasLipFile)
                {
                    strLip = this.LipRelativePath;
                }

                return String.Format("{0}: {1}\r\n{2}: {3}", _MsgAudio, strAudio, _MsgLip, strLip);
            }
        }

        /// <summary>
        /// tips for base path
        /// </summary>
        public string TipBasePath
        {
            get
            {
                this.FinalizeItem();

                string strAudio = _MsgNoFile;
                string strLip = _MsgNoFile;

                if (this.HasAudioFile)
                {
                    strAudio = this.AudioBasePath;
                }

                if (this.HasLipFile)
                {
                    strLip = this.LipBasePath;
                }

                return String.Format("{0}: {1}\r\n{2}: {3}", _MsgAudio, strAudio, _MsgLip, strLip);
            }
        }

        /// <summary>
        /// tips for full file path
        /// </summary>
        public string TipFullPath
        {
            get
            {
                this.FinalizeItem();

                string strAudio = _MsgNoFile;
                string strLip = _MsgNoFile;

                if (this.HasAudioFile)
                {
                    strAudio = this.AudioFullPath;
                }

                if (this.HasLipFile)
                {
                    strLip = this.LipFullPath;
                }

                return String.Format("{0}: {1}\r\n{2}: {3}", _MsgAudio, strAudio, _MsgLip, strLip);
            }
        }

        /// <summary>
        /// NO VOICE FILE
        /// </summary>
        public static string TipNoVoice { get { return String.Format("{0}: {1}\r\n{2}: {3}", _MsgAudio, _MsgNoFile, _MsgLip, _MsgNoFile); } }

        /// <summary>
        /// set file
        /// </summary>
        /// <param name="basePath">Base Path</param>
        /// <param name="relPath">Relative Path</param>
        /// <param name="bsaReader">Bsa Reader</param>
        public void SetFile(string basePath, string relPath, TesBsaReader bsaReader)
        {
            // Lower-cased so that the extension comparisons below ignore case.
            string ext = Path.GetExtension(relPath).ToLower();

            if (ext == ".fuz")
            {
                // A second .fuz replaces the first, and the later call always wins. The item is
                // flagged Overridden at once because the .fuz branch in FinalizeItem does not add
                // that flag.
                if (this.FuzBasePath.Length > 0)
                {
                    this.State |= CheckState.Overridden;
                }

                this.FuzBasePath   = basePath;
                this.FuzBsaReader  = bsaReader;
                this._IsFinalize   = false;
            }
            else if (ext == ".lip")
            {
                // A later .lip silently replaces an earlier one and no Overridden flag is set.
                this.LipBasePath  = basePath;
                this.LipBsaReader = bsaReader;
                this._IsFinalize  = false;
            }
            else if (AppOptions.tesEnv.GetRawVoiceFileExtensions().Contains(ext))
            {
                if (this.RawBasePath.Length > 0)
                {
                    this.RawOverridden = true;
                }
                
                // Replaces the stored raw file only when the new extension ranks equal or higher,
                // so equal priority lets the later source win. Overridden is still set even when
                // the new file loses.
                if (AppOptions.tesEnv.CompareRawVoiceFilePriority(ext, this.RawExt) >= 0)
                {
                    this.RawBasePath   = basePath;
                    this.RawExt        = ext;
                    this.RawBsaReader  = bsaReader;
                }

                this._IsFinalize   = false;
            }
            else if (ext == ".wav")
            {
                if (this.RawBasePath.Length > 0)
                {
                    this.RawOverridden = true;
                }

                // An unconditional replace; the latest .wav always wins.
                this.RawBasePath   = basePath;
                this.RawExt        = ext;
                this.RawBsaReader  = bsaReader;
                this._IsFinalize   = false;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public VoiceFileItem()
        {
            // Every path is set to an empty string rather than null, because FinalizeItem and the
            // Has* properties read .Length without checking for null.
            this.RelativePathWithoutExt =
            this._AudioRelativePath = this._AudioBasePath =
            this.FuzBasePath = this.RawBasePath = this.RawExt = this.LipBasePath = "";
            this.VoiceType = this.PluginName = "";

            // Localized messages are loaded once, on the first construction, and shared by every
            // item.
            if (!_IsResourceLoadad)
            {
                _MsgAudio = Trns.Get("$Msg.Audio,Audio", false);
                _MsgLip = Trns.Get("$Msg.Lip,Lip", false);
                _MsgNoFile = Trns.Get("$Msg.NoFile,None", false);

                _IsResourceLoadad = true;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="basePath">Base path</param>
        /// <param name="relPath">Relative path</param>
        /// <param name="bsaReader">Bsa Reader</param>
        public VoiceFileItem(string basePath, string relPath, TesBsaReader bsaReader) : this()
        {
            // Lower-casing the stem keeps item names consistent no matter how the first file was
            // cased.
            this.RelativePathWithoutExt = Path.ChangeExtension(relPath, null).ToLower();
            this.SetFile(basePath, relPath, bsaReader);
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="src"></param>
        public VoiceFileItem(VoiceFileItem src)
        {
            this.RelativePathWithoutExt = src.RelativePathWithoutExt;
            this.FuzBasePath    = src.FuzBasePath;
            this.RawBasePath    = src.RawBasePath;
            this.RawExt         = src.RawExt;
            this.RawOverridden  = src.RawOverridden;
            this.LipBasePath    = src.LipBasePath;
            this.FuzBsaReader   = src.FuzBsaReader;
            this.RawBsaReader   = src.RawBsaReader;
            this.LipBsaReader   = src.LipBsaReader;
            this.PluginName     = src.PluginName;
            this.VoiceType      = src.VoiceType;
            this.FormId         = src.FormId;
            this.ResponseNum    = src.ResponseNum;
            this.State          = src.State;
            this.IsLipMaster    = src.IsLipMaster;
            this.IsLipReferred  = src.IsLipReferred;
            this.CachedWavFileName = src.CachedWavFileName;
            // The cached audio choice is copied but _IsFinalize is not, so the copy recalculates
            // it on first access; that overwrites these fields whenever an audio choice is made.
            this._AudioRelativePath = src._AudioRelativePath;
            this._AudioBasePath = src._AudioBasePath;
            this._AudioBsaReader = src._AudioBsaReader;
        }

        /// <summary>
        /// Hash Key
        /// </summary>
        /// <param name="formId">form id</param>
        /// <param name="responseNum">response number</param>
        /// <param name="relativePath">relative path</param>
        /// <param name="basePath">base path</param>
        /// <returns></returns>
        public static string GetKey(int formId, int responseNum, string relativePath, string basePath)
        {
            // Removing the extension lets .fuz, .wav, .lip and other files with the same stem
            // share one item, so they compete for priority. Otherwise each format has its own key.
            if (AppOptions.overrideVoiceFormat)
            {
                relativePath = BxPath.ChangeExtension(relativePath, null);
            }

            // Leaving out the base path merges the same file from different Bsa files or folders
            // into one item, so later sources override earlier ones. Including it keeps each
            // source separate.
            if (AppOptions.overrideDupVoiceFiles)
            {
                // For example, formId 0x1A2B, response 1 and "sound\voice\a.esp\t\x_00001a2b_1"
                // give "00001A2B:1:sound\voice\a.esp\t\x_00001a2b_1".
                return String.Format("{0:X8}:{1}:{2}", formId, responseNum, relativePath);
            }
            else
            {
                return String.Format("{0:X8}:{1}:{2}:{3}", formId, responseNum, relativePath, basePath);
            }
        }
    }
}
