// Stand-in for NAudio.Vorbis.VorbisWaveReader (the NAudio.Vorbis package is not served), written
// from its callers only: VoiceMasterOperator opens an .ogg by path in a using block and hands it to
// WaveFileWriter.CreateWaveFile16 as an ISampleProvider. Decoding is done by NVorbis.
using System;
using NAudio.Wave;
using NVorbis;

namespace NAudio.Vorbis
{
    public class VorbisWaveReader : ISampleProvider, IDisposable
    {
        private readonly VorbisReader m_reader;

        public VorbisWaveReader(string fileName)
        {
            m_reader = new VorbisReader(fileName);
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(m_reader.SampleRate, m_reader.Channels);
        }

        public WaveFormat WaveFormat { get; }

        /// <summary>
        /// Reads interleaved float samples; 0 at the end of the stream.
        /// </summary>
        public int Read(float[] buffer, int offset, int count)
        {
            // Only whole sample frames are asked for, as NVorbis requires.
            return m_reader.ReadSamples(buffer, offset, count - count % m_reader.Channels);
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }
}
