/*
 * Helper classes nested in MainForm, each owning one part of the window's state. SearchManager
 * picks the dialogue language that searches run against and schedules delayed searches.
 * VolumeManager binds the volume sliders and icons to this process's Windows audio session through
 * NAudio. If no such session is found, it instead uses AppOptions values that the voice operator
 * applies. LogWindowManager adds a status-bar button that collapses the log pane and, while the
 * pane is collapsed, picks the button's icon by the most severe log count. VolumeManager's
 * handlers do nothing until Initialize has finished.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AlbeTix.FormEx;
using AlbeTix.Misc;
using AlbeTix.Tes;
using LazyVoiceFinder.Properties;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace LazyVoiceFinder
{
    public partial class MainForm : Form
    {
        private partial class SearchManager
        {
            /// <summary>
            /// Sets the toolbar icon to the Migemo mode that the loaded game uses for the current
            /// search language.
            /// </summary>
            private void UpdateMigemoUIStatus()
            {
                var langName = GetSearchTargetLangName();
                var mode = AppOptions.loadingGameMode.GetMigemoModeByLang(langName);
                m_mainForm.toolBarItem_MatchMigemo.Image = mode.ToIconBitmap();
            }

            /// <summary>
            /// Holding Ctrl swaps the configured target between Dialogue1 and Dialogue2. Dialogue2
            /// then falls back to Dialogue1 when no game is loaded or the game has no second
            /// dialogue language. For example, pressing Ctrl while on Dialogue1 in a one-language
            /// game ends back at Dialogue1, so nothing changes.
            /// </summary>
            public void SwitchSearchTargetIfNeeded(bool force = false)
            {
                var newTarget = AppOptions.searchTarget;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    if (newTarget == SearchTarget.Dialogue1) newTarget = SearchTarget.Dialogue2;
                    else newTarget = SearchTarget.Dialogue1;
                }
                if (newTarget == SearchTarget.Dialogue2)
                {
                    if (AppOptions.loadingGameMode == AppGameMode.None ||
                        AppOptions.loadingGameMode.DialogueLangItem2 == TesGameLang.None)
                    {
                        newTarget = SearchTarget.Dialogue1;
                    }
                }
                // ChangeSearchTarget is only called on an actual change or when forced, so
                // calling this repeatedly is cheap.
                if (force || AppOptions.searchTarget != newTarget)
                {
                    ChangeSearchTarget(newTarget, force);
                }
            }

            /// <summary>
            /// Does nothing while disabled or while auto-search is off. With a positive
            /// autoSearchStartDelay the timer is restarted, so each call within the interval pushes
            /// the search back and only the last of several quick calls fires. The interval comes
            /// from the delay argument. A delay setting of 0 searches at once.
            /// </summary>
            protected void ReservationDelayedSearch(int delay)
            {
                if (!Enabled) return;
                if (AppOptions.allowAutoSearchStart)
                {
                    if (AppOptions.autoSearchStartDelay > 0)
                    {
                        m_startSearchTimer.Stop();
                        m_startSearchTimer.Interval = delay;
                        m_startSearchTimer.Start();
                    }
                    else
                    {
                        StartSearch(false);
                    }
                }
            }
        }


        /// <summary>
        /// Implements IAudioSessionEventsHandler so that volume, mute and state changes made to
        /// this process's audio session outside the app also reach this class.
        /// </summary>
        private class VolumeManager : IAudioSessionEventsHandler
        {
            private bool m_enabled;
            private MainForm m_mainForm;
            private bool m_isSupportWASAPI;
            private MMDevice m_device;
            private AudioSessionControl m_session;
            private ToolStripMenuItem m_menuItem;
            private ToolStripButton m_toolItem;
            /// <summary>
            /// Every slider in this set is kept showing the same volume and mute state by UpdateUI.
            /// </summary>
            private HashSet<BxToolStripVolumeSliderItem> m_volumeSliderItems;
            private string m_toolTipBaseText;
            private string m_toolTipMutedText;
            /// <summary>
            /// Set while a change is being passed on. Writing to a slider or to the session can
            /// raise a change event again, and the handlers skip their work while this is true. It
            /// is volatile because the audio callbacks may read it on another thread.
            /// </summary>
            private volatile bool m_updatingUI;

            public bool Enabled { get { return m_enabled; } }
            public bool IsSupportWASAPI { get { return m_isSupportWASAPI; } }

            public VolumeManager()
            {
                m_volumeSliderItems = new HashSet<BxToolStripVolumeSliderItem>();
            }

            /// <summary>
            /// Call once, after the form's menu and toolbar items exist.
            /// </summary>
            public void Initialize(MainForm mainForm)
            {
                m_enabled = false;
                m_mainForm = mainForm;
                m_menuItem = m_mainForm.mainMenuItem_Options_PlaybackVolume;
                m_toolItem = m_mainForm.toolBarItem_PlaybackVolume;

                m_volumeSliderItems.Add(m_mainForm.mainMenuItem_Options_PlaybackVolume_Slider);
                m_volumeSliderItems.Add(m_mainForm.playbackVolumeMenu_Slider);

                m_toolTipBaseText = AppFormat.GetMenuItemNonMnemonicString(m_menuItem);
                m_toolTipMutedText = Trns.Get("$Msg.Muted,Muted");

                int volume;
                bool muted;
                try
                {
                    var enumerator = new MMDeviceEnumerator();
                    m_device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);

                    // 先に何か鳴らす（そうしないとWASAPIのセッションが認識できない）
                    var player = new System.Media.SoundPlayer(Resources.BlankWave);
                    player.PlaySync();
                    player.Dispose();

                    // The session is matched by process id. If no session matches, m_session stays
                    // null and the AppOptions fallback is used.
                    var manager = m_device.AudioSessionManager;
                    var pid = Process.GetCurrentProcess().Id;
                    for (int i = 0; i < manager.Sessions.Count; i++)
                    {
                        var session = manager.Sessions[i];
                        if (session.GetProcessID == (uint)pid)
                        {
                            m_session = session;
                            break;
                        }
                    }

                    if (m_device != null && m_session != null)
                    {
                        m_session.RegisterEventClient(this);
                        m_isSupportWASAPI = true;
                    }
                }
                catch (Exception)
                {
                }

                // When the process session was found, the stored options are reset to 100% and
                // unmuted, and the UI starts from the session's own 0..1 volume scaled to percent
                // with truncation, so 0.357 shows as 35. If any step above threw, the fallback
                // values are shown instead.
                if (m_isSupportWASAPI)
                {
                    AppOptions.playbackVolume = 100;
                    AppOptions.playbackVolumeMuted = false;
                    volume = (int)(m_session.SimpleAudioVolume.Volume * 100);
                    muted = m_session.SimpleAudioVolume.Mute;
                }
                else
                {
                    volume = AppOptions.playbackVolume;
                    muted = AppOptions.playbackVolumeMuted;
                }

                UpdateUI(
                    volume,
                    muted);

                // The handlers are attached only after the first UpdateUI, so setting the sliders'
                // starting values does not run them.
                foreach (var sliderItem in m_volumeSliderItems)
                {
                    sliderItem.VolumeChanged += VolumeSlider_VolumeChanged;
                    sliderItem.MuteChanged += VolumeSlider_MuteChanged;
                }

                m_enabled = true;
            }

            /// <summary>
            /// Pushes one state to every control: both icons, the toolbar text ("&lt;menu text&gt;
            /// : 35%" or "&lt;menu text&gt; : &lt;muted text&gt;") and each slider.
            /// </summary>
            private void UpdateUI(int vol, bool muted)
            {
                m_menuItem.Image = BxToolStripVolumeSliderItem.GetVolumeBitmap(vol, muted);
                m_toolItem.Image = BxToolStripVolumeSliderItem.GetVolumeBitmap(vol, muted);

                var text = m_toolTipBaseText;
                text += " : ";
                if (muted) text += m_toolTipMutedText;
                else text += vol.ToString() + "%";
                m_toolItem.Text = text;

                foreach (var sliderItem in m_volumeSliderItems)
                {
                    sliderItem.Volume = vol;
                    sliderItem.Muted = muted;
                }
            }

            /// <summary>
            /// In session mode this writes volume / 100 to the session only when it differs (35
            /// becomes 0.35f). Otherwise it stores the percent in AppOptions and has the voice
            /// operator, if there is one, apply it. Then it mirrors the value to the other slider
            /// and the icons while m_updatingUI blocks re-entry.
            /// </summary>
            private void VolumeSlider_VolumeChanged(object sender, EventArgs e)
            {
                if (!m_enabled) return;

                if (!m_updatingUI)
                {
                    try
                    {
                        m_updatingUI = true;
                        BxToolStripVolumeSliderItem sliderItem = (BxToolStripVolumeSliderItem)sender;
                        if (m_isSupportWASAPI)
                        {
                            float s = sliderItem.Volume / 100.0f;
                            if (m_session.SimpleAudioVolume.Volume != s)
                            {
                                m_session.SimpleAudioVolume.Volume = s;
                            }
                        }
                        else
                        {
                            AppOptions.playbackVolume = sliderItem.Volume;
                            if (m_mainForm.m_voiceOperator != null)
                            {
                                m_mainForm.m_voiceOperator.ApplyVolume();
                            }
                        }
                        UpdateUI(sliderItem.Volume, sliderItem.Muted);
                    }
                    finally
                    {
                        m_updatingUI = false;
                    }
                }
            }

            /// <summary>
            /// Same flow as VolumeSlider_VolumeChanged, but for the mute flag.
            /// </summary>
            private void VolumeSlider_MuteChanged(object sender, EventArgs e)
            {
                if (!m_enabled) return;

                if (!m_updatingUI)
                {
                    try
                    {
                        m_updatingUI = true;
                        BxToolStripVolumeSliderItem sliderItem = (BxToolStripVolumeSliderItem)sender;
                        if (m_isSupportWASAPI)
                        {
                            if (m_session.SimpleAudioVolume.Mute != sliderItem.Muted)
                            {
                                m_session.SimpleAudioVolume.Mute = sliderItem.Muted;
                            }
                        }
                        else
                        {
                            AppOptions.playbackVolumeMuted = sliderItem.Muted;
                            if (m_mainForm.m_voiceOperator != null)
                            {
                                m_mainForm.m_voiceOperator.ApplyVolume();
                            }
                        }
                        UpdateUI(sliderItem.Volume, sliderItem.Muted);
                    }
                    finally
                    {
                        m_updatingUI = false;
                    }
                }
            }

            /// <summary>
            /// These notifications are not used; the empty bodies only satisfy the interface.
            /// </summary>
            public void OnChannelVolumeChanged(uint channelCount, IntPtr newVolumes, uint channelIndex)
            {
            }

            public void OnDisplayNameChanged(string displayName)
            {
            }

            public void OnGroupingParamChanged(ref Guid groupingId)
            {
            }

            public void OnIconPathChanged(string iconPath)
            {
            }

            /// <summary>
            /// Only Initialize sets m_enabled back to true, so every handler does nothing from here
            /// on.
            /// </summary>
            public void OnSessionDisconnected(AudioSessionDisconnectReason disconnectReason)
            {
                // 初期化したデフォルトデバイスが無効になったら無効化
                m_enabled = false;
            }

            public void OnStateChanged(AudioSessionState state)
            {
                if (!m_enabled) return;

                // 初期化したデフォルトセッションが無効になったら無効化
                if (state == AudioSessionState.AudioSessionStateExpired)
                {
                    m_enabled = false;
                }
            }

            /// <summary>
            /// The session may call this on a thread other than the UI thread, so UpdateUI is
            /// marshalled with Invoke. Invoke waits for UpdateUI to finish, so m_updatingUI covers
            /// the whole update. A volume of 0.5 shows as 50%.
            /// </summary>
            public void OnVolumeChanged(float volume, bool isMuted)
            {
                if (!m_enabled) return;

                if (!m_updatingUI)
                {
                    try
                    {
                        m_updatingUI = true;
                        m_mainForm.Invoke(new MethodInvoker(() =>
                        {
                            UpdateUI((int)(volume * 100), isMuted);
                        }));
                    }
                    finally
                    {
                        m_updatingUI = false;
                    }
                }
            }
        }

        /// <summary>
        /// Owns the status-bar toggle for splitContainer2.Panel2 and the ok, warning and error log
        /// counts.
        /// </summary>
        private class LogWindowManager
        {
            protected MainForm m_mainForm;
            protected ToolStripButton m_logButtonItem;

            private static object m_logCountLocker = new object();
            /// <summary>
            /// The counts are static and guarded by the lock, so they are shared by every instance
            /// and can be added to from any thread.
            /// </summary>
            private static volatile int m_logCountOk = 0, m_logCountWarn = 0, m_logCountError = 0;

            private static Bitmap m_bmpClose, m_bmpOpenNone, m_bmpOpenOk, m_bmpOpenWarn, m_bmpOpenError;
            protected bool m_logCollapsed;

            /// <summary>
            /// Makes magenta transparent in five icons, inserts the toggle button just before
            /// statusBarItem_RightSeparator, and draws its first icon.
            /// </summary>
            public LogWindowManager(MainForm mainForm)
            {
                m_mainForm = mainForm;

                m_bmpClose = Resources.imgLogClose16;
                m_bmpClose.MakeTransparent(Color.Magenta);

                m_bmpOpenNone = Resources.imgLogOpenNone16;
                m_bmpOpenNone.MakeTransparent(Color.Magenta);
                m_bmpOpenOk = Resources.imgLogOpenOk16;
                m_bmpOpenOk.MakeTransparent(Color.Magenta);
                m_bmpOpenWarn = Resources.imgLogOpenWarn16;
                m_bmpOpenWarn.MakeTransparent(Color.Magenta);
                m_bmpOpenError = Resources.imgLogOpenErr16;
                m_bmpOpenError.MakeTransparent(Color.Magenta);

                var dummyBmp = Resources.imgLogClose16;
                dummyBmp.MakeTransparent(Color.Magenta);

                m_logButtonItem = new ToolStripButton(Trns.Get("$Msg.ToggleLogWindow,Toggle Log Window"));
                m_logButtonItem.AutoToolTip = true;
                m_logButtonItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                m_logButtonItem.ImageTransparentColor = Color.Magenta;
                m_logButtonItem.Overflow = ToolStripItemOverflow.Never;
                m_logButtonItem.ImageScaling = ToolStripItemImageScaling.None;
                m_logButtonItem.Checked = false;
                m_logButtonItem.CheckOnClick = true;
                m_logButtonItem.CheckedChanged += logButtonItem_CheckedChanged;
                var sz = m_mainForm.statusBar.Items;
                sz.Insert(sz.IndexOf(m_mainForm.statusBarItem_RightSeparator), m_logButtonItem);
                UpdateUIStatus();
            }

            /// <summary>
            /// Checked means the log pane is collapsed. Collapsing resets the counts, so the icon
            /// then reflects only entries logged while the pane is hidden.
            /// </summary>
            private void logButtonItem_CheckedChanged(object sender, EventArgs e)
            {
                m_logCollapsed = m_logButtonItem.Checked;
                m_mainForm.splitContainer2.Panel2Collapsed = m_logCollapsed;
                if (m_logCollapsed)
                {
                    ClearCount();
                }
                UpdateUIStatus();
            }

            /// <summary>
            /// While collapsed, the icon shows the most severe non-zero count, in the order error,
            /// then warning, then ok; for example, 3 ok and 1 warning gives the warning icon. While
            /// the pane is open, the close icon shows whatever the counts are.
            /// </summary>
            protected void UpdateUIStatus()
            {
                Bitmap newImage;
                if (m_logCollapsed)
                {
                    if (ErrorCount > 0) newImage = m_bmpOpenError;
                    else if (WarnCount > 0) newImage = m_bmpOpenWarn;
                    else if (OkCount > 0) newImage = m_bmpOpenOk;
                    else newImage = m_bmpOpenNone;
                }
                else
                {
                    newImage = m_bmpClose;
                }
                // Invoke lets count updates come from any thread; before the form's handle exists
                // the update runs directly.
                MethodInvoker update = () =>
                {
                    if (m_logButtonItem.Image != newImage)
                    {
                        m_logButtonItem.Image = newImage;
                    }
                };
                if (m_mainForm.InvokeRequired) m_mainForm.Invoke(update); else update();
            }

            public int OkCount { get { lock (m_logCountLocker) { return m_logCountOk; } } }
            public int WarnCount { get { lock (m_logCountLocker) { return m_logCountWarn; } } }
            public int ErrorCount { get { lock (m_logCountLocker) { return m_logCountError; } } }

            /// <summary>
            /// The count is added under the lock, and the icon is refreshed after the lock is
            /// released, so the UI call never runs while holding m_logCountLocker.
            /// </summary>
            public void AddOkCount(int addCount)
            {
                lock (m_logCountLocker)
                {
                    m_logCountOk += addCount;
                }
                UpdateUIStatus();
            }

            public void AddWarnCount(int addCount)
            {
                lock (m_logCountLocker)
                {
                    m_logCountWarn += addCount;
                }
                UpdateUIStatus();
            }

            public void AddErrorCount(int addCount)
            {
                lock (m_logCountLocker)
                {
                    m_logCountError += addCount;
                }
                UpdateUIStatus();
            }


            public void ClearCount()
            {
                lock (m_logCountLocker)
                {
                    m_logCountOk = m_logCountWarn = m_logCountError = 0;
                }
                UpdateUIStatus();
            }

            /// <summary>
            /// The setter syncs the button. A real change of Checked raises
            /// logButtonItem_CheckedChanged, which collapses or shows the pane. If Checked already
            /// matches, only the field changes.
            /// </summary>
            public bool LogCollapsed
            {
                get
                {
                    return m_logCollapsed;
                }
                set
                {
                    m_logCollapsed = value;
                    if (m_logButtonItem.Checked != m_logCollapsed)
                    {
                        m_logButtonItem.Checked = m_logCollapsed;
                    }
                }
            }

        }

        /// <summary>
        /// Delegate shapes for a parameterless log clear and for a colored log write that returns a
        /// string.
        /// </summary>
        delegate void LogClearCallback();
        delegate string LogWriteCallback(Color color, string msg, bool noHeader);
    }
}
