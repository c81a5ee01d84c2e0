// Stand-in for NAudio's DirectSoundOut (the DirectSound device is Windows only and no sound card
// exists here), written from its caller (NASoundPlayer) only. A background thread consumes the
// wave provider at the playback rate, reading a buffer and waiting for its duration, until the
// provider ends or Stop is called; then PlaybackStopped is raised as the device does, on the
// SynchronizationContext captured at construction if there is one.
using System;
using System.Threading;

namespace NAudio.Wave
{
    public class DirectSoundOut : IDisposable
    {
        private readonly SynchronizationContext m_syncContext;
        private readonly ManualResetEvent m_stopEvent = new ManualResetEvent(false);
        private IWaveProvider m_waveProvider;
        private Thread m_playThread;
        private volatile PlaybackState m_playbackState = PlaybackState.Stopped;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public DirectSoundOut()
        {
            m_syncContext = SynchronizationContext.Current;
        }

        public PlaybackState PlaybackState
        {
            get { return m_playbackState; }
        }

        public void Init(IWaveProvider waveProvider)
        {
            m_waveProvider = waveProvider;
        }

        public void Play()
        {
            if (m_playbackState == PlaybackState.Playing)
            {
                return;
            }
            m_playbackState = PlaybackState.Playing;
            m_stopEvent.Reset();
            m_playThread = new Thread(PlaybackThread) { IsBackground = true };
            m_playThread.Start();
        }

        /// <summary>
        /// Waits for the playback thread to end, unless called from it (a PlaybackStopped handler
        /// without a SynchronizationContext).
        /// </summary>
        public void Stop()
        {
            m_playbackState = PlaybackState.Stopped;
            m_stopEvent.Set();
            Thread thread = m_playThread;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void PlaybackThread()
        {
            Exception exception = null;
            try
            {
                WaveFormat format = m_waveProvider.WaveFormat;
                // Buffers of about 100 ms, in whole blocks.
                byte[] buffer = new byte[Math.Max(format.BlockAlign, format.AverageBytesPerSecond / 10 / format.BlockAlign * format.BlockAlign)];
                while (m_playbackState == PlaybackState.Playing)
                {
                    int read = m_waveProvider.Read(buffer, 0, buffer.Length);
                    if (read == 0)
                    {
                        break;
                    }
                    m_stopEvent.WaitOne((int)(read * 1000L / format.AverageBytesPerSecond));
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                m_playbackState = PlaybackState.Stopped;
                RaisePlaybackStopped(exception);
            }
        }

        private void RaisePlaybackStopped(Exception exception)
        {
            EventHandler<StoppedEventArgs> handler = PlaybackStopped;
            if (handler == null)
            {
                return;
            }
            if (m_syncContext == null)
            {
                handler(this, new StoppedEventArgs(exception));
            }
            else
            {
                m_syncContext.Post(state => handler(this, new StoppedEventArgs(exception)), null);
            }
        }
    }
}
