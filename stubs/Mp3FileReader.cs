// Stand-in for NAudio's Mp3FileReader, whose frame decompressor goes through the Windows ACM codec
// (missing here), written from its callers only: VoiceMasterOperator opens an .mp3 by path and
// writes it out with WaveFileWriter.CreateWaveFile. It is NAudio.Core's Mp3FileReaderBase with a
// frame decompressor over NLayer, giving 16-bit PCM like the ACM decoder.
using System;
using NLayer;

namespace NAudio.Wave
{
    public class Mp3FileReader : Mp3FileReaderBase
    {
        public Mp3FileReader(string mp3FileName)
            : base(mp3FileName, mp3Format => new NLayerFrameDecompressor(mp3Format))
        {
        }

        private class NLayerFrameDecompressor : IMp3FrameDecompressor
        {
            private readonly MpegFrameDecoder m_decoder = new MpegFrameDecoder();
            // One frame holds at most 1152 samples per channel.
            private readonly float[] m_samples = new float[1152 * 2];

            public NLayerFrameDecompressor(WaveFormat mp3Format)
            {
                OutputFormat = new WaveFormat(mp3Format.SampleRate, 16, mp3Format.Channels);
            }

            public WaveFormat OutputFormat { get; }

            public int DecompressFrame(Mp3Frame frame, byte[] dest, int destOffset)
            {
                int count = m_decoder.DecodeFrame(new NLayerFrame(frame), m_samples, 0);
                for (int i = 0; i < count; i++)
                {
                    short sample = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(m_samples[i] * 32767.0)));
                    dest[destOffset + i * 2] = (byte)sample;
                    dest[destOffset + i * 2 + 1] = (byte)(sample >> 8);
                }
                return count * 2;
            }

            public void Reset()
            {
                m_decoder.Reset();
            }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// An NAudio frame seen as an NLayer frame: the fields come from the 4-byte header, and the
        /// bits are read after the header and its CRC.
        /// </summary>
        private class NLayerFrame : IMpegFrame
        {
            private readonly Mp3Frame m_frame;
            private readonly int m_header;
            private int m_bitPos;

            public NLayerFrame(Mp3Frame frame)
            {
                m_frame = frame;
                byte[] raw = frame.RawData;
                m_header = (raw[0] << 24) | (raw[1] << 16) | (raw[2] << 8) | raw[3];
                Reset();
            }

            public int SampleRate { get { return m_frame.SampleRate; } }
            public int SampleRateIndex { get { return (m_header >> 10) & 3; } }
            public int FrameLength { get { return m_frame.FrameLength; } }
            public int BitRate { get { return m_frame.BitRate; } }
            public NLayer.MpegVersion Version
            {
                get
                {
                    switch ((m_header >> 19) & 3)
                    {
                        case 3: return NLayer.MpegVersion.Version1;
                        case 2: return NLayer.MpegVersion.Version2;
                        case 0: return NLayer.MpegVersion.Version25;
                        default: return NLayer.MpegVersion.Unknown;
                    }
                }
            }
            // Header layer bits 01, 10 and 11 stand for layers III, II and I.
            public NLayer.MpegLayer Layer { get { return (NLayer.MpegLayer)(4 - ((m_header >> 17) & 3)); } }
            public MpegChannelMode ChannelMode { get { return (MpegChannelMode)((m_header >> 6) & 3); } }
            public int ChannelModeExtension { get { return (m_header >> 4) & 3; } }
            public int SampleCount { get { return m_frame.SampleCount; } }
            public int BitRateIndex { get { return (m_header >> 12) & 15; } }
            public bool IsCopyrighted { get { return ((m_header >> 3) & 1) != 0; } }
            public bool HasCrc { get { return ((m_header >> 16) & 1) == 0; } }
            public bool IsCorrupted { get { return false; } }

            public void Reset()
            {
                m_bitPos = (HasCrc ? 6 : 4) * 8;
            }

            public int ReadBits(int bitCount)
            {
                byte[] raw = m_frame.RawData;
                int value = 0;
                for (int i = 0; i < bitCount; i++, m_bitPos++)
                {
                    int bytePos = m_bitPos >> 3;
                    int bit = bytePos < raw.Length ? (raw[bytePos] >> (7 - (m_bitPos & 7))) & 1 : 0;
                    value = (value << 1) | bit;
                }
                return value;
            }
        }
    }
}
