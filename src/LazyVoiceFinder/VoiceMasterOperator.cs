/*
 * Plays, edits, copies and exports the audio and lip files behind a result item's VoiceFileRef,
 * whether they are loose files or entries in a BSA archive read through its reader. Each command
 * first copies the audio into a temp folder. A .fuz is split to its .xwm part, .xwm is turned into
 * WAV by the external program at AppOptions.xwmaEncodePath, and .mp3 and .ogg are decoded to WAV
 * with NAudio. Play records the cached WAV name on the file item and plays it through the nested
 * NASoundPlayer or the associated program. ExtractCore is shared by the folder and clipboard
 * commands and renames its output to a name taken from the dialogue text or the clipboard. Cleanup
 * closes the player and then deletes the play temp files.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using NAudio.Vorbis;
using NAudio.Wave;

using AlbeTix.Misc;
using AlbeTix.Tes;


namespace LazyVoiceFinder
{
    /// <summary>
    /// Plays, edits, copies and exports the voice files of the listed lines.
    /// </summary>
    public class VoiceMasterOperator
    {
        /// <summary>
        /// Temp folder handed to _playTempFiles as its root in the constructor; Play later resolves
        /// cached WAV names against that root.
        /// </summary>
        private string _playTempFolder;
        /// <summary>
        /// Source of the temp file names Play writes converted clips to; Cleanup deletes them.
        /// </summary>
        private BxTempFiles _playTempFiles;
        /// <summary>
        /// One player shared by every Play call, so starting a clip stops the one before it.
        /// </summary>
        private NASoundPlayer _naSoundPlayer;
        /// <summary>
        /// AudioFullPath of the item last started in the built-in player; Play compares it,
        /// together with IsPlaying, to turn a second Play on the same item into a stop.
        /// </summary>
        private string _lastPlayPath;


        /// <summary>
        /// The temp root is set here, before any Play, because Play reads GetTempRootFolder to look
        /// for cached WAV files.
        /// </summary>
        public VoiceMasterOperator()
        {
            _playTempFolder = AppOptions.TempFiles.GetTempFolder();
            _playTempFiles = new BxTempFiles();
            _playTempFiles.SetTempRootFolder(_playTempFolder);
            _naSoundPlayer = new NASoundPlayer();
            _lastPlayPath = "";
        }


        /// <summary>
        /// The player is closed before the temp files are removed, so the WAV reader no longer
        /// holds the file it is playing when deletion runs.
        /// </summary>
        public void Cleanup()
        {
            if (_naSoundPlayer != null)
            {
                _naSoundPlayer.Close();
            }
            if (_playTempFiles != null)
            {
                _playTempFiles.CleanupTempFiles();
            }
        }

        /// <summary>
        /// Always false while the associated-player option is on, because that playback runs in
        /// another process that this class does not track.
        /// </summary>
        public bool IsPlaying()
        {
            if (!AppOptions.playWavWithAssociatedPlayer && _naSoundPlayer.IsPlaying())
            {
                return true;
            }
            return false;
        }

        public void Stop()
        {
            if (_naSoundPlayer != null)
            {
                _naSoundPlayer.Stop();
            }
        }

        /// <summary>
        /// Re-applies the volume option to the clip that is loaded; with nothing loaded the player
        /// does nothing.
        /// </summary>
        public void ApplyVolume()
        {
            if (_naSoundPlayer != null)
            {
                _naSoundPlayer.ApplyVolume();
            }
        }

        /// <summary>
        /// The item is not used: every item gets the same temp folder, and Edit and ExtractCore
        /// name their files in it after the item's FileNameWithoutExt.
        /// </summary>
        protected string GetEditTempFolder(VoiceFileItem fileItem)
        {
            return AppOptions.TempFiles.GetTempFolder();
        }

        /// <summary>
        /// Replaces each invalid character with '_' so the length stays the same, then also
        /// replaces a trailing space or dot. For example "Who? Me." becomes "Who_ Me_". The text
        /// must be non-empty, because the last index is read; both callers check for that before
        /// calling.
        /// </summary>
        public string ReplaceInvalidFileNameChars(string text)
        {
            StringBuilder builder = new StringBuilder(text);
            // Outside Windows only '\0' and '/' are reported invalid, so the rest of the Windows set
            // is added; the names then pass BxPath.IsValidFileName on every system.
            char[] invalidChars = Path.GetInvalidFileNameChars().Concat("\"<>|:*?\\").Concat(Enumerable.Range(1, 31).Select(code => (char)code)).ToArray();
            for (int index = 0; index < builder.Length; index++)
            {
                if (invalidChars.Contains(builder[index]))
                {
                    builder[index] = '_';
                }
            }

            // Only the final character is checked, so "Hi.." becomes "Hi._" and keeps its inner
            // dot.
            int lastIndex = builder.Length - 1;
            if (builder[lastIndex] == ' ' || builder[lastIndex] == '.')
            {
                builder[lastIndex] = '_';
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the voice file's lower-cased name without extension. When renaming with text is
        /// asked for and a dialogue response exists, it returns that response's trimmed text,
        /// shortened and made valid. It returns "" when there is no voice file.
        /// </summary>
        public string DetermineExtractFileName(CheckResultItem resultItem, bool renameWithText)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return "";
            }

            string fileName = resultItem.VoiceFileRef.FileNameWithoutExt.ToLower();
            if (renameWithText && resultItem.DialogResponseRef != null)
            {
                // The length limit is 240 minus the length of the exe folder minus 4, clamped to
                // the range 10 to 100. With a 30-character folder it is 206, which becomes 100.
                // With a 235-character folder it is 1, which becomes 10.
                int maxLength = 240 - AppOptions.exeFolder.Length - 4;
                maxLength = Math.Min(Math.Max(maxLength, 10), 100);

                string text = resultItem.DialogResponseRef.Text1.Text.Trim();
                // The text is cut before the characters are replaced; replacement keeps the
                // length, so the name never exceeds maxLength.
                text = text.Substring(0, Math.Min(text.Length, maxLength));
                // Whitespace-only text leaves the file name unchanged.
                if (text.Length > 0)
                {
                    fileName = ReplaceInvalidFileNameChars(text);
                }
            }
            return fileName;
        }

        /// <summary>
        /// Turns clipboard text into a bare file name. The code keeps the first line, drops any
        /// folder part, caps the result at 150 characters and removes the extension, returning ""
        /// when nothing usable is left. For example, "C:\voice\Hello there.wav" followed by a
        /// second line gives "Hello there".
        /// </summary>
        public string GetFileNameFromClipboardWithoutExtension()
        {
            string text;
            try
            {
                if (!Clipboard.ContainsText())
                {
                    return "";
                }
                text = Clipboard.GetText(TextDataFormat.UnicodeText);
            }
            catch (Exception)
            {
                // A clipboard that can't be read (under Mono, one offered in every format) holds no
                // usable name.
                return "";
            }
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            // Tabs also end the name, so text with several tab-separated fields gives only the
            // first field.
            int position = text.IndexOfAny(new char[] { '\r', '\n', '\t' });
            if (position >= 0)
            {
                text = text.Substring(0, position).Trim();
            }
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            // ':' is included so that a drive prefix such as "C:name" is dropped along with any
            // folders.
            position = text.LastIndexOfAny(new char[] { '\\', '/', ':' });
            if (position >= 0)
            {
                text = text.Substring(position + 1);
            }
            text = text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            // Only the first 150 characters are kept; the trailing whitespace this can expose is
            // trimmed next.
            if (text.Length > 150)
            {
                text = text.Substring(0, 150);
            }
            text = text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            // If removing the extension leaves nothing, or leaves a name BxPath rejects, the whole
            // text is kept with its extension and its invalid characters are replaced instead.
            string fileName = BxPath.GetFileNameWithoutExtension(text);
            if (string.IsNullOrEmpty(fileName) || !BxPath.IsValidFileName(fileName))
            {
                fileName = ReplaceInvalidFileNameChars(text);
            }
            return fileName;
        }

        /// <summary>
        /// Uses the same parsing as the rename command, so a true result means that command will
        /// get a name.
        /// </summary>
        public bool IsValidFileNameInClipboard()
        {
            return !string.IsNullOrEmpty(GetFileNameFromClipboardWithoutExtension());
        }

        /// <summary>
        /// Converts the item's audio to WAV, reusing an earlier conversion when it is still
        /// current, and plays it. Conversion errors surface as ApplicationException. Items without
        /// a voice file or audio are ignored.
        /// </summary>
        public void Play(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            if (!fileItem.HasAudioFile)
            {
                return;
            }

            // Toggle: with the built-in player, playing the same item again while it still sounds
            // just stops it.
            if (!AppOptions.playWavWithAssociatedPlayer && _lastPlayPath == fileItem.AudioFullPath && _naSoundPlayer.IsPlaying())
            {
                _naSoundPlayer.Stop();
                return;
            }

            string playPath = null;
            string tempRoot = _playTempFiles.GetTempRootFolder();
            // The cached WAV is used only if it is not older than the source, which is the archive
            // itself for BSA entries. A missing cache file reports a 1601 write time, so it always
            // fails this check and the clip is rebuilt.
            if (!string.IsNullOrEmpty(fileItem.CachedWavFileName) && !string.IsNullOrEmpty(tempRoot))
            {
                string cachedPath = Path.Combine(tempRoot, fileItem.CachedWavFileName);
                DateTime sourceTime = File.GetLastWriteTime(fileItem.AudioInBsa ? fileItem.AudioBsaReader.FilePath : fileItem.AudioFullPath);
                if (File.GetLastWriteTime(cachedPath).CompareTo(sourceTime) >= 0)
                {
                    playPath = cachedPath;
                }
            }

            if (string.IsNullOrEmpty(playPath))
            {
                // tempBase supplies the names for the MP3 and Ogg decodes; the other branches take
                // their names from GetTempFile directly.
                string tempBase = _playTempFiles.GetTempFile("", true);
                string ext = Path.GetExtension(fileItem.AudioFileName).ToLower();
                playPath = _playTempFiles.GetTempFile(ext, false);

                if (fileItem.AudioInBsa)
                {
                    // A .fuz from an archive is read whole into memory, and only its .xwm part is
                    // written out; null is passed where a lip path would go.
                    if (ext == ".fuz")
                    {
                        playPath = _playTempFiles.GetTempFile(".xwm", false);
                        using (MemoryStream stream = new MemoryStream(fileItem.AudioBsaReader.GetFileData(fileItem.AudioRelativePath, 0)))
                        {
                            TesFuzUtil.ExtractFuz(stream, playPath, null, false);
                        }
                    }
                    else
                    {
                        fileItem.AudioBsaReader.ExtractFileData(fileItem.AudioRelativePath, playPath);
                    }
                }
                else if (ext == ".fuz")
                {
                    playPath = _playTempFiles.GetTempFile(".xwm", false);
                    TesFuzUtil.ExtractFuz(fileItem.AudioFullPath, playPath, null, false);
                }
                else
                {
                    File.Copy(fileItem.AudioFullPath, playPath);
                }

                // The external program converts .xwm to WAV. A nonzero exit code logs its output
                // and throws. A failure to launch is wrapped in ApplicationException, and the
                // catch rethrows that type unchanged so the exit-code message is not wrapped
                // again.
                if (Path.GetExtension(playPath) == ".xwm")
                {
                    string wavPath = _playTempFiles.GetTempFile(".wav", false);
                    BxCmdLauncher launcher = new BxCmdLauncher();
                    string arguments = "\"" + playPath + "\" \"" + wavPath + "\"";
                    try
                    {
                        int exitCode = launcher.LaunchWait(AppOptions.xwmaEncodePath, arguments, Path.GetDirectoryName(wavPath), -1);
                        if (exitCode != 0)
                        {
                            MainForm.LogWrite(launcher.StdoutText + "\r\n", false);
                            throw new ApplicationException(Trns.GetFormat("$Msg.ExternalCommandError,Error in external command '{0}'. Exit code,{1}(0x{1:X8})", AppOptions.xwmaEncodePath, exitCode));
                        }
                    }
                    catch (ApplicationException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException(Trns.GetFormat("$Msg.LaunchError, Cannot be launch external command '{0}'.", AppOptions.xwmaEncodePath), ex);
                    }
                    playPath = wavPath;
                }
                else if (Path.GetExtension(playPath) == ".mp3")
                {
                    string wavPath = tempBase + ".wav";
                    using (Mp3FileReader reader = new Mp3FileReader(playPath))
                    {
                        // MP3 frames decode to PCM, which is written as is. The Vorbis reader
                        // yields float samples, which CreateWaveFile16 converts to 16-bit PCM.
                        WaveFileWriter.CreateWaveFile(wavPath, reader);
                    }
                    playPath = wavPath;
                }
                else if (Path.GetExtension(playPath) == ".ogg")
                {
                    string wavPath = tempBase + ".wav";
                    using (VorbisWaveReader reader = new VorbisWaveReader(playPath))
                    {
                        WaveFileWriter.CreateWaveFile16(wavPath, reader);
                    }
                    playPath = wavPath;
                }
            }

            // Only a WAV result is played, so formats none of the branches above convert are
            // skipped silently. The cache name is stored before the player is chosen, so either
            // player reuses it next time.
            if (Path.GetExtension(playPath) == ".wav")
            {
                fileItem.CachedWavFileName = Path.GetFileName(playPath);
                if (AppOptions.playWavWithAssociatedPlayer)
                {
                    // A quoted path opens in the program associated with .wav. The method returns
                    // before _lastPlayPath is updated, so the toggle does not apply to that
                    // program.
                    Process.Start("\"" + playPath + "\"");
                    return;
                }
                _naSoundPlayer.Play(playPath);
                _lastPlayPath = fileItem.AudioFullPath;
            }
        }

        /// <summary>
        /// Puts a WAV copy of the item's audio in the edit temp folder and opens it in the
        /// configured sound editor. The code converts .fuz, .xwm, .mp3 and .ogg as Play does, then
        /// renames the WAV to the extract name. Errors from the converter or the editor launch
        /// surface as ApplicationException.
        /// </summary>
        public void Edit(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            if (!fileItem.HasAudioFile)
            {
                return;
            }

            string editFolder = GetEditTempFolder(fileItem);
            // Every intermediate file is named after the item, so the .xwm and the .wav sit side
            // by side under basePath.
            string basePath = Path.Combine(editFolder, fileItem.FileNameWithoutExt.Trim());
            string ext = Path.GetExtension(fileItem.AudioFileName).ToLower();
            string editPath = basePath + ext;

            if (fileItem.AudioInBsa)
            {
                if (ext == ".fuz")
                {
                    editPath = basePath + ".xwm";
                    using (MemoryStream stream = new MemoryStream(fileItem.AudioBsaReader.GetFileData(fileItem.AudioRelativePath, 0)))
                    {
                        TesFuzUtil.ExtractFuz(stream, editPath, null, false);
                    }
                }
                else
                {
                    fileItem.AudioBsaReader.ExtractFileData(fileItem.AudioRelativePath, editPath);
                }
            }
            else if (ext == ".fuz")
            {
                editPath = basePath + ".xwm";
                TesFuzUtil.ExtractFuz(fileItem.AudioFullPath, editPath, null, false);
            }
            else
            {
                File.Copy(fileItem.AudioFullPath, editPath);
            }

            if (Path.GetExtension(editPath) == ".xwm")
            {
                string wavPath = basePath + ".wav";
                BxCmdLauncher launcher = new BxCmdLauncher();
                string arguments = "\"" + editPath + "\" \"" + wavPath + "\"";
                try
                {
                    int exitCode = launcher.LaunchWait(AppOptions.xwmaEncodePath, arguments, Path.GetDirectoryName(wavPath), -1);
                    if (exitCode != 0)
                    {
                        MainForm.LogWrite(launcher.StdoutText + "\r\n", false);
                        throw new ApplicationException(Trns.GetFormat("$Msg.ExternalCommandError,Error in external command '{0}'. Exit code,{1}(0x{1:X8})", AppOptions.xwmaEncodePath, exitCode));
                    }
                }
                catch (ApplicationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Trns.GetFormat("$Msg.LaunchError, Cannot be launch external command '{0}'.", AppOptions.xwmaEncodePath), ex);
                }
                editPath = wavPath;
            }
            else if (Path.GetExtension(editPath) == ".mp3")
            {
                string wavPath = basePath + ".wav";
                using (Mp3FileReader reader = new Mp3FileReader(editPath))
                {
                    WaveFileWriter.CreateWaveFile(wavPath, reader);
                }
                editPath = wavPath;
            }
            else if (Path.GetExtension(editPath) == ".ogg")
            {
                string wavPath = basePath + ".wav";
                using (VorbisWaveReader reader = new VorbisWaveReader(editPath))
                {
                    WaveFileWriter.CreateWaveFile16(wavPath, reader);
                }
                editPath = wavPath;
            }

            if (Path.GetExtension(editPath) == ".wav")
            {
                // Renaming uses the edit-rename option. A rename that fails, for example because
                // the target already exists, is ignored and the editor opens the unrenamed file.
                string newFileName = DetermineExtractFileName(resultItem, AppOptions.renameEditFileWithText);
                if (BxPath.IsValidFileName(newFileName))
                {
                    string renamedPath = Path.Combine(editFolder, newFileName + ".wav");
                    try
                    {
                        // The comparison ignores case, so no move is tried when the names differ
                        // only in letter case.
                        if (!editPath.Equals(renamedPath, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Move(editPath, renamedPath);
                            editPath = renamedPath;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (Path.GetExtension(editPath) == ".wav")
            {
                try
                {
                    // With no editor configured, the WAV is left in the temp folder and nothing is
                    // launched.
                    if (AppOptions.soundEditorPath.Length > 0)
                    {
                        Process.Start(AppOptions.soundEditorPath, "\"" + editPath + "\"");
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Trns.GetFormat("$Msg.LaunchError, Cannot be launch external command '{0}'.", AppOptions.soundEditorPath), ex);
                }
            }
        }

        /// <summary>
        /// Copies the item's lip and audio files into the edit temp folder. It optionally converts
        /// the audio to WAV and renames every produced file to newFileNameWithoutExt. It returns
        /// the renamed path of the audio in its original format, or of the lip when there is no
        /// audio, and "" when there is no voice file. Callers derive the .wav and .lip paths from
        /// this by changing the extension.
        /// </summary>
        public string ExtractCore(CheckResultItem resultItem, string newFileNameWithoutExt, bool convertToWave = true)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return "";
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            string tempXwmPath = "";
            string resultPath = "";
            try
            {
                string basePath = Path.Combine(GetEditTempFolder(fileItem), fileItem.FileNameWithoutExt.Trim());
                // After a separate lip file is copied, lipPath is set to null, so ExtractFuz
                // writes no lip from the .fuz. Without a separate lip, the .fuz's lip part is
                // written to this path and added to the rename set.
                string lipPath = basePath + ".lip";
                // Holds every file to be renamed at the end, compared without regard to case.
                HashSet<string> extractedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                if (fileItem.HasLipFile)
                {
                    if (fileItem.LipInBsa)
                    {
                        fileItem.LipBsaReader.ExtractFileData(fileItem.LipRelativePath, lipPath);
                    }
                    else
                    {
                        File.Copy(fileItem.LipFullPath, lipPath);
                    }
                    extractedFiles.Add(lipPath);
                    // The lip becomes the result only until audio is found, which replaces it.
                    resultPath = lipPath;
                    lipPath = null;
                }

                if (fileItem.HasAudioFile)
                {
                    string ext = Path.GetExtension(fileItem.AudioFileName).ToLower();
                    string audioPath = basePath + ext;
                    if (fileItem.AudioInBsa)
                    {
                        // The audio is always copied in its original format, so without conversion
                        // a .fuz itself is the result.
                        fileItem.AudioBsaReader.ExtractFileData(fileItem.AudioRelativePath, audioPath);
                    }
                    else
                    {
                        File.Copy(fileItem.AudioFullPath, audioPath);
                    }
                    extractedFiles.Add(audioPath);
                    resultPath = audioPath;

                    if (convertToWave)
                    {
                        if (ext == ".fuz")
                        {
                            string xwmPath = basePath + ".xwm";
                            // The .xwm is only a step toward WAV; it is kept out of the rename set
                            // and deleted in the finally block.
                            TesFuzUtil.ExtractFuz(audioPath, xwmPath, lipPath, false);
                            tempXwmPath = xwmPath;
                            audioPath = xwmPath;
                            if (lipPath != null)
                            {
                                extractedFiles.Add(lipPath);
                            }
                        }

                        if (Path.GetExtension(audioPath) == ".xwm")
                        {
                            string wavPath = basePath + ".wav";
                            BxCmdLauncher launcher = new BxCmdLauncher();
                            string arguments = "\"" + audioPath + "\" \"" + wavPath + "\"";
                            try
                            {
                                int exitCode = launcher.LaunchWait(AppOptions.xwmaEncodePath, arguments, Path.GetDirectoryName(wavPath), -1);
                                if (exitCode != 0)
                                {
                                    MainForm.LogWrite(launcher.StdoutText + "\r\n", false);
                                    throw new ApplicationException(Trns.GetFormat("$Msg.ExternalCommandError,Error in external command '{0}'. Exit code,{1}(0x{1:X8})", AppOptions.xwmaEncodePath, exitCode));
                                }
                            }
                            catch (ApplicationException)
                            {
                                throw;
                            }
                            catch (Exception ex)
                            {
                                throw new ApplicationException(Trns.GetFormat("$Msg.LaunchError, Cannot be launch external command '{0}'.", AppOptions.xwmaEncodePath), ex);
                            }
                            audioPath = wavPath;
                            extractedFiles.Add(audioPath);
                        }
                        else if (Path.GetExtension(audioPath) == ".mp3")
                        {
                            string wavPath = basePath + ".wav";
                            using (Mp3FileReader reader = new Mp3FileReader(audioPath))
                            {
                                WaveFileWriter.CreateWaveFile(wavPath, reader);
                            }
                            audioPath = wavPath;
                            extractedFiles.Add(audioPath);
                        }
                        else if (Path.GetExtension(audioPath) == ".ogg")
                        {
                            string wavPath = basePath + ".wav";
                            using (VorbisWaveReader reader = new VorbisWaveReader(audioPath))
                            {
                                WaveFileWriter.CreateWaveFile16(wavPath, reader);
                            }
                            audioPath = wavPath;
                            extractedFiles.Add(audioPath);
                        }
                    }
                }

                // Each extracted file keeps its extension and gets the new name in the same
                // folder. For example, with "abc" and the new name "Hello", abc.fuz, abc.lip and
                // abc.wav become Hello.fuz, Hello.lip and Hello.wav. If a target already exists,
                // File.Move throws, and the exception leaves the method after the finally block
                // runs.
                if (!string.IsNullOrEmpty(newFileNameWithoutExt) && BxPath.IsValidFileName(newFileNameWithoutExt))
                {
                    foreach (string extractedPath in extractedFiles)
                    {
                        string renamedPath = Path.Combine(Path.GetDirectoryName(extractedPath), newFileNameWithoutExt + Path.GetExtension(extractedPath));
                        if (File.Exists(extractedPath) && !extractedPath.Equals(renamedPath, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Move(extractedPath, renamedPath);
                        }
                    }
                    // The result path is renamed in the same way, so callers get the moved file's
                    // path.
                    resultPath = Path.Combine(Path.GetDirectoryName(resultPath), newFileNameWithoutExt + Path.GetExtension(resultPath));
                }
            }
            finally
            {
                if (tempXwmPath.Length > 0 && File.Exists(tempXwmPath))
                {
                    File.Delete(tempXwmPath);
                }
            }
            return resultPath;
        }

        /// <summary>
        /// Extracts and converts the item using the extract-rename option, then opens the folder
        /// holding the result in the shell. A launch failure becomes ApplicationException.
        /// </summary>
        public void OpenExtractedFolder(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            string newFileName = DetermineExtractFileName(resultItem, AppOptions.renameExtractedFileWithText);
            string extractedPath = ExtractCore(resultItem, newFileName, true);
            if (string.IsNullOrEmpty(extractedPath))
            {
                return;
            }

            string folder = Path.GetDirectoryName(extractedPath);
            try
            {
                // Starting a quoted folder path with the shell opens it in the file manager.
                Process.Start("\"" + folder + "\"");
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Trns.GetFormat("$Msg.LaunchError, Cannot be launch external command '{0}'.", "Explorer"), ex);
            }
        }

        public void OpenSourceFolder(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            try
            {
                // For an archive entry, the folder shown is the one from AudioBasePath, because
                // the entry has no folder of its own on disk.
                string folder = Path.GetDirectoryName(fileItem.AudioInBsa ? fileItem.AudioBasePath : fileItem.AudioFullPath);
                Process.Start("\"" + folder + "\"");
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Trns.GetFormat("$Msg.LaunchError, Cannot be launch external command '{0}'.", "Explorer"), ex);
            }
        }

        /// <summary>
        /// Extracts without conversion under the copy-rename option and puts the files on the
        /// clipboard as a file drop list: the audio, or the lip when there is no audio, plus a
        /// same-named .lip when both exist.
        /// </summary>
        public void CopySourceFiles(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            string newFileName = DetermineExtractFileName(resultItem, AppOptions.renameCopyFileWithText);
            string extractedPath = ExtractCore(resultItem, newFileName, false);
            if (string.IsNullOrEmpty(extractedPath))
            {
                return;
            }

            StringCollection dropList = new StringCollection();
            List<string> fileNames = new List<string>();
            dropList.Add(extractedPath);
            fileNames.Add(Path.GetFileName(extractedPath));
            if (fileItem.HasAudioFile && fileItem.HasLipFile)
            {
                string lipPath = Path.ChangeExtension(extractedPath, ".lip");
                if (File.Exists(lipPath))
                {
                    dropList.Add(lipPath);
                    fileNames.Add(Path.GetFileName(lipPath));
                }
            }

            // A file drop list lets the copied files be pasted as files in the shell.
            Clipboard.SetFileDropList(dropList);
            MainForm.LogWrite(Trns.Get("$Msg.CopiedFilesToClipboard,Copied file to clipboard:", false) + " " + string.Join(", ", fileNames) + "\r\n", false);
        }

        /// <summary>
        /// Extracts with conversion and puts only the WAV on the clipboard. It does nothing when
        /// the item has no audio or when no WAV was produced for its format.
        /// </summary>
        public void CopyWaveFile(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }
            if (!resultItem.VoiceFileRef.HasAudioFile)
            {
                return;
            }

            string newFileName = DetermineExtractFileName(resultItem, AppOptions.renameCopyFileWithText);
            string extractedPath = ExtractCore(resultItem, newFileName, true);
            if (string.IsNullOrEmpty(extractedPath))
            {
                return;
            }

            // The WAV shares the renamed base name, so it is found by swapping the extension on
            // the returned audio path.
            string wavPath = Path.ChangeExtension(extractedPath, ".wav");
            if (!File.Exists(wavPath))
            {
                return;
            }

            Clipboard.SetFileDropList(new StringCollection() { wavPath });
            MainForm.LogWrite(Trns.Get("$Msg.CopiedFilesToClipboard,Copied file to clipboard:", false) + " " + Path.GetFileName(wavPath) + "\r\n", false);
        }

        public void CopyRelativePath(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }
            // Places the display form of the relative path on the clipboard as Unicode text.
            Clipboard.SetText(resultItem.VoiceFileRef.DisplayRelativePath, TextDataFormat.UnicodeText);
        }

        public void CopyFileName(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }
            Clipboard.SetText(resultItem.VoiceFileRef.DisplayFileName, TextDataFormat.UnicodeText);
        }

        /// <summary>
        /// Works like CopySourceFiles, but takes the new name from the clipboard text and does
        /// nothing when that text yields no name.
        /// </summary>
        public void RenameCopySourceFilesWithClipboardText(CheckResultItem resultItem)
        {
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            string newFileName = GetFileNameFromClipboardWithoutExtension();
            if (string.IsNullOrEmpty(newFileName))
            {
                return;
            }

            string extractedPath = ExtractCore(resultItem, newFileName, false);
            if (string.IsNullOrEmpty(extractedPath))
            {
                return;
            }

            StringCollection dropList = new StringCollection();
            List<string> fileNames = new List<string>();
            dropList.Add(extractedPath);
            fileNames.Add(Path.GetFileName(extractedPath));
            if (fileItem.HasAudioFile && fileItem.HasLipFile)
            {
                string lipPath = Path.ChangeExtension(extractedPath, ".lip");
                if (File.Exists(lipPath))
                {
                    dropList.Add(lipPath);
                    fileNames.Add(Path.GetFileName(lipPath));
                }
            }

            Clipboard.SetFileDropList(dropList);
            MainForm.LogWrite(Trns.Get("$Msg.CopiedRenamedFilesToClipboard,Copied renamed files to clipboard:", false) + " " + string.Join(", ", fileNames) + "\r\n", false);
        }

        /// <summary>
        /// Recreates the item's relative path under the export folder and writes the original audio
        /// and lip files there, overwriting loose copies. Nothing happens when no export folder is
        /// set.
        /// </summary>
        public void DoExportSourceFile(CheckResultItem resultItem)
        {
            if (AppOptions.exportFolder.Length == 0)
            {
                return;
            }
            if (resultItem == null || resultItem.VoiceFileRef == null)
            {
                return;
            }

            VoiceFileItem fileItem = resultItem.VoiceFileRef;
            // Backslashes in the relative path become the platform separator for disk paths, while
            // the archive calls keep the backslash form.
            string exportDir = Path.GetDirectoryName(Path.Combine(AppOptions.exportFolder, fileItem.RelativePathWithoutExt.Replace('\\', Path.DirectorySeparatorChar)));
            if (!Directory.Exists(exportDir))
            {
                Directory.CreateDirectory(exportDir);
            }

            if (fileItem.HasAudioFile)
            {
                string audioExportPath = Path.Combine(AppOptions.exportFolder, fileItem.AudioRelativePath.Replace('\\', Path.DirectorySeparatorChar));
                if (fileItem.AudioInBsa)
                {
                    fileItem.AudioBsaReader.ExtractFileData(fileItem.AudioRelativePath, audioExportPath);
                }
                else
                {
                    File.Copy(fileItem.AudioFullPath, audioExportPath, true);
                }
                MainForm.LogFormat(Trns.GetFormat("$Msg.FileExported,Exported : {0}", audioExportPath) + "\r\n");
            }

            if (fileItem.HasLipFile)
            {
                string lipExportPath = Path.Combine(AppOptions.exportFolder, fileItem.LipRelativePath.Replace('\\', Path.DirectorySeparatorChar));
                if (fileItem.LipInBsa)
                {
                    fileItem.LipBsaReader.ExtractFileData(fileItem.LipRelativePath, lipExportPath);
                }
                else
                {
                    File.Copy(fileItem.LipFullPath, lipExportPath, true);
                }
                MainForm.LogFormat(Trns.GetFormat("$Msg.FileExported,Exported : {0}", lipExportPath) + "\r\n");
            }
        }


        //--------------------------------------------------
        // NASoundPlayer (plays WAV files through NAudio)


        private class NASoundPlayer
        {
            /// <summary>
            /// Output device; it pulls samples from the channel. Stop disposes it and sets it to
            /// null.
            /// </summary>
            private DirectSoundOut _naSoundOut;
            /// <summary>
            /// Volume-controlled channel built on the reader.
            /// </summary>
            private WaveChannel32 _naWaveChannel;
            /// <summary>
            /// Reader holding the WAV file open while the clip is loaded.
            /// </summary>
            private WaveFileReader _naWaveReader;


            /// <summary>
            /// No device or file is opened until Play.
            /// </summary>
            public NASoundPlayer()
            {
            }


            /// <summary>
            /// Stops playback and releases the output, the channel and the reader.
            /// </summary>
            public void Stop()
            {
                // NAudio objects
                if (_naSoundOut != null)
                {
                    // The output is stopped first so it no longer pulls samples when the channel
                    // and the reader under it are closed.
                    _naSoundOut.Stop();
                    _naSoundOut.Dispose();
                    _naSoundOut = null;
                }
                if (_naWaveChannel != null)
                {
                    _naWaveChannel.Close();
                    _naWaveChannel.Dispose();
                    _naWaveChannel = null;
                }
                if (_naWaveReader != null)
                {
                    _naWaveReader.Close();
                    _naWaveReader.Dispose();
                    _naWaveReader = null;
                }
            }

            /// <summary>
            /// Stops playback, as Stop does.
            /// </summary>
            public void Close()
            {
                Stop();
            }

            /// <summary>
            /// Whether the sound output is playing now.
            /// </summary>
            public bool IsPlaying()
            {
                // Debug trace of the output's presence and state on each query.
                MainForm.LogDebugFormat("_NASoundPlayer.IsPlaying() _naSoundOut={0} state={1} playing={2}\r\n",
                    (_naSoundOut != null),
                    (_naSoundOut != null ? _naSoundOut.PlaybackState.ToString() : "null"),
                    (_naSoundOut != null ? _naSoundOut.PlaybackState == PlaybackState.Playing : false));

                // Playing only while the sound output reports Playing.
                if (_naSoundOut != null && _naSoundOut.PlaybackState == PlaybackState.Playing)
                {
                    MainForm.LogDebugFormat("_NASoundPlayer.IsPlaying() result=true(Playing)\r\n");
                    return true;
                }

                MainForm.LogDebugFormat("_NASoundPlayer.IsPlaying() result=false(NOT Playing)\r\n");
                return false;
            }

            /// <summary>
            /// Plays a WAV file, stopping any clip that is still playing.
            /// </summary>
            public void Play( string playPath )
            {
                // Releases the previous clip before building a new one, so at most one clip is
                // loaded at a time.
                Stop();

                // NAudio reader and channel
                _naWaveReader = new WaveFileReader(playPath);
                _naWaveChannel = new WaveChannel32(_naWaveReader);
                // Without this, WaveChannel32 would keep supplying silence after the file ends,
                // and playback would never stop on its own.
                _naWaveChannel.PadWithZeroes = false;

                // NAudio output on the channel
                _naSoundOut = new DirectSoundOut();
                // Init must come before Play, and the volume is applied once the channel exists.
                _naSoundOut.Init(_naWaveChannel);

                // Volume from the options
                ApplyVolume();

                // Each new output gets its own handler; the previous output was disposed by Stop,
                // so handlers do not pile up.
                _naSoundOut.PlaybackStopped += _naSoundOut_PlaybackStopped;
                _naSoundOut.Play();
            }

            /// <summary>
            /// Applies the playback volume from the options to the channel.
            /// </summary>
            public void ApplyVolume()
            {
                if (_naWaveChannel != null)
                {
                    float vol = AppOptions.playbackVolumeFloat;
                    // Volume is written only when it differs from the option.
                    if (_naWaveChannel.Volume != vol)
                    {
                        _naWaveChannel.Volume = vol;
                    }
                }
            }


            /// <summary>
            /// Raised by NAudio when playback ends or is stopped.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void _naSoundOut_PlaybackStopped(object sender, StoppedEventArgs e)
            {
                // Logs the event and stops the output that raised it. _naSoundOut is not cleared
                // here; IsPlaying reports false because the state is no longer Playing. Invoke
                // waits until the form's update has run.
                MainForm.LogDebugFormat("_NASoundPlayer.PlaybackStopped event\r\n");

                ((DirectSoundOut)sender).Stop();

                // The buttons and menus follow the end of playback, updated on the window's thread.
                AppOptions.mainForm.Invoke( new MethodInvoker(()=>{ AppOptions.mainForm.UpdateUIStatusByItemChange(); } ) );
            }
        }
    }
}
