/*
 * Streams music into a DynamicSoundEffectInstance from an optional intro file followed by a main
 * file. Each source is either a raw WAV (when ParisContentManager.RawDataMode is set) or Ogg
 * Vorbis decoded to 16-bit PCM. When the instance raises BufferNeeded, BufferNeededEvent fills
 * about one second of audio from the current StreamInfo, moves on to the next stream when one runs
 * short, and lets only the last stream loop. Tick, called per frame, stops a finished non-looping
 * song and drives UpdateVolume, which fades out on a soft stop and eases the dim level toward its
 * target. mBufferLock serializes buffer filling with the stream reset in Play and the stop at the
 * end of a fade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using System.IO;
using System.Threading;
using System.Diagnostics;
using NVorbis;
using NLog;

namespace Paris.Engine.Audio
{
    public class Song : IDisposable
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private DynamicSoundEffectInstance m_soundEffect;
        /// <summary>
        /// Caps each FileStream.Read in WAV mode at 32767 bytes, so larger requests are split
        /// across loop passes.
        /// </summary>
        private const int SONG_MAX_READ_SIZE = short.MaxValue;
        /// <summary>
        /// GetSampleSizeInBytes turns this into the byte size of each submitted buffer, e.g. 44100
        /// Hz stereo 16-bit gives 176400 bytes.
        /// </summary>
        private const int SONG_BUFFER_DURATION = 1000;  // in ms
        /// <summary>
        /// Tick checks for the end of the song only once the queue of pending buffers has dropped
        /// to this count or below.
        /// </summary>
        private const int SONG_MIN_PREBUFFER_COUNT = 1;
        private const float SONG_FADE_OUT_DURATION = 0.5f; // in seconds
        private const float SONG_DIM_DURATION = 0.2f; // in seconds
        
        private byte[] m_buffer;
        /// <summary>
        /// Float samples from the Vorbis reader, half the length of m_buffer because each float
        /// becomes two bytes of PCM.
        /// </summary>
        private float[] m_oggreadBuffer;
        private int m_iBufferSize;
        private bool m_bLoop;
        private bool m_bStopping;
        private float m_fFadeIncrement;
        /// <summary>
        /// Index into m_streams of the stream being read; Tick reads it without the lock while
        /// BufferNeededEvent advances it under the lock.
        /// </summary>
        private volatile int m_iCurrentStream;
        private float m_fDimFadeIncrement;

        /// <summary>
        /// The volume heard is m_fVolume times m_fCurrentDimVolume; m_fDimVolume is only the target
        /// that the current dim level moves toward.
        /// </summary>
        private float m_fVolume = 1.0f;
        private float m_fDimVolume = 1.0f;
        private float m_fCurrentDimVolume = 1.0f;

        private object mBufferLock = new object();

        /// <summary>
        /// One source file plus its read state: a WAV file positioned at the start of its data
        /// chunk, or an Ogg file read through a VorbisReader.
        /// </summary>
        private class StreamInfo
        {
            private FileStream m_fileStream;
            private VorbisReader m_oggreader;
            private int m_iStartPos;
            private int m_iDataSize;
            private int m_iSampleRate;
            private int m_iChannels;
            public StreamInfo(string i_sFilename)
            {
                i_sFilename = "Audio\\Music\\" + i_sFilename;

                if (ParisContentManager.RawDataMode)
                {
                    m_fileStream = new FileStream(ParisContentManager.RawDataPath + "\\" + i_sFilename + ".wav", FileMode.Open, FileAccess.Read);

                    // music will have following structure:
                    // - RIFF (4 bytes)
                    // - chunk_size (4 bytes)
                    // - WAVE (4 bytes)
                    // - LOOP {
                    //   - ChunkId (4 bytes)
                    //   - ChunkSize (4 bytes)
                    //   - (fmt) {
                    //     - audioFormat (2 bytes)
                    //     - numChannels (2 bytes)
                    //     - sampleRate (4 bytes)
                    //     - byteRate (4 bytes)
                    //     - blockAlign (2 bytes)
                    //     - bitsPerSample (2 bytes)
                    //     - other_data (ChunkSize - 16 bytes)
                    //   }
                    //   - (data) {
                    //     - raw data in file is now ready to play}
                    // }

                    BinaryReader reader = new BinaryReader(m_fileStream);
                    reader.ReadChars(4);
                    reader.ReadInt32();
                    reader.ReadChars(4);

                    // find fmt and data chunks, skipping every other chunk
                    string chunkName = new string(reader.ReadChars(4)); // reads 4 bytes
                    int fmtSize = reader.ReadInt32();
                    reader.ReadInt16(); // audioFormat
                    m_iChannels = reader.ReadInt16();
                    m_iSampleRate = reader.ReadInt32();
                    reader.ReadInt32(); // byteRate
                    reader.ReadInt16(); // blockAlign
                    reader.ReadInt16(); // bitsPerSample
                    // Skips any fmt bytes beyond the 16 standard ones, e.g. fmtSize 18 skips 2.
                    reader.ReadChars(fmtSize - 16);
                    chunkName = new string(reader.ReadChars(4));
                    // Each chunk that is not data is skipped by reading its size and then that
                    // many bytes; the name match ignores case.
                    while (chunkName.ToLower() != "data")
                    {
                        reader.ReadChars(reader.ReadInt32());
                        chunkName = new string(reader.ReadChars(4));
                    }
                    m_iDataSize = reader.ReadInt32();
                    // Looping steps back by DataSize from the end of the file, so the data chunk
                    // is expected to run to the end of the file.
                    m_iStartPos = (int)reader.BaseStream.Position;
                }
                else
                {
                    m_fileStream = new FileStream(Path.Combine(global::System.AppContext.BaseDirectory, "Content", i_sFilename.Replace('\\', '/') + ".ogg"), FileMode.Open, FileAccess.Read);
                    OpenOggStream();
                }
            }

            public FileStream Stream { get { return m_fileStream; } set { m_fileStream = value; } }

            public int StartPos { get { return m_iStartPos; } }
            public int DataSize { get { return m_iDataSize; } }
            /// <summary>
            /// The Vorbis reader's values win when one is open; WAV streams use the header fields
            /// read in the constructor.
            /// </summary>
            public int SampleRate { get { return m_oggreader != null ? m_oggreader.SampleRate : m_iSampleRate; } }
            public int Channels { get { return m_oggreader != null ? m_oggreader.Channels : m_iChannels; } }

            /// <summary>
            /// Rewinds the file and wraps it in a new reader; the false argument keeps the reader
            /// from closing the FileStream when disposed, so the file can be reopened when looping.
            /// </summary>
            private void OpenOggStream()
            {
                m_fileStream.Seek(0, SeekOrigin.Begin);
                m_oggreader = new VorbisReader(m_fileStream, false);
            }

            private void CloseOggStream()
            {
                if (m_oggreader != null)
                {
                    m_oggreader.Dispose();
                    m_oggreader = null;
                }
            }

            /// <summary>
            /// Writes up to i_readSize bytes into i_buffer from i_bufferPos and returns the byte
            /// count. For Ogg, byte sizes are halved into float counts; e.g. 176400 bytes asks for
            /// 88200 floats, and if 50000 come back while looping, the reader is reopened and 38200
            /// more are placed from float offset 50000.
            /// </summary>
            public int Read(byte[] i_buffer, float[] i_readBuffer, int i_bufferPos, int i_readSize, bool i_bLoop)
            {
                if (m_oggreader != null)
                {
                    int readSamples = m_oggreader.ReadSamples(i_readBuffer, 0, i_readSize / 2);
                    ConvertOggBuffer(i_buffer, i_readBuffer, i_bufferPos / 2, readSamples);
                    while (readSamples < i_readSize / 2 && i_bLoop)
                    {
                        CloseOggStream();
                        OpenOggStream();
                        int read = m_oggreader.ReadSamples(i_readBuffer, 0, i_readSize / 2 - readSamples);
                        ConvertOggBuffer(i_buffer, i_readBuffer, i_bufferPos / 2 + readSamples, read);
                        readSamples += read;
                    }

                    // Without looping a short count is returned as is, and 0 once the stream is
                    // exhausted.
                    return readSamples * 2;
                }
                else
                {
                    int totalReadCount = 0;
                    while (totalReadCount < i_readSize && (Stream.Position != Stream.Length || i_bLoop))
                    {
                        int readCount = Stream.Read(i_buffer, i_bufferPos + totalReadCount, Math.Min(i_readSize - totalReadCount, SONG_MAX_READ_SIZE));
                        totalReadCount += readCount;
                        // At the end of the file while looping, the position jumps back to the
                        // start of the data chunk and reading goes on until the request is filled.
                        if (i_bLoop && totalReadCount < i_readSize && Stream.Position == Stream.Length)
                        {
                            Stream.Position -= DataSize;
                        }
                    }

                    return totalReadCount;
                }
            }

            /// <summary>
            /// Scales floats in [-1, 1] to signed 16-bit little-endian values, clamping anything
            /// outside; e.g. 0.5 becomes 16383 (bytes 0xFF, 0x3F) and 1.2 becomes 32767.
            /// i_bufferPos counts samples, so byte indexes are doubled.
            /// </summary>
            private void ConvertOggBuffer(byte[] i_buffer, float[] i_readBuffer, int i_bufferPos, int i_bufferSize)
            {
                for (int j = 0; j < i_bufferSize; j++)
                {
                    int temp = (int)(short.MaxValue * i_readBuffer[j]);
                    if (temp > short.MaxValue)
                    {
                        temp = short.MaxValue;
                    }
                    else if (temp < short.MinValue)
                    {
                        temp = short.MinValue;
                    }
                    i_buffer[(i_bufferPos + j) * 2] = (byte)(temp & 255);
                    i_buffer[(i_bufferPos + j) * 2 + 1] = (byte)(temp >> 8);
                }
            }

            public void Close()
            {
                m_fileStream.Close();
                CloseOggStream();
            }
        }

        /// <summary>
        /// The intro, when given, sits at index 0 and the main song last; only the last entry is
        /// read with looping.
        /// </summary>
        private List<StreamInfo> m_streams = new List<StreamInfo>();

        /// <summary>
        /// The intro is added first so it plays first, but the sound instance takes its format from
        /// the main stream, so the intro must share its sample rate and channel count.
        /// </summary>
        public Song(string i_sFilename, string i_sIntroFilename)
        {
            m_streams.Add(new StreamInfo(i_sIntroFilename));
            LoadMainSong(i_sFilename);
        }

        public Song(string i_sFilename)
        {
            LoadMainSong(i_sFilename);
        }

        ~Song()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Work is done only when disposing and the instance is still held, so a second Dispose
        /// call or the finalizer does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && m_soundEffect != null)
            {
                Stop(true);
                m_soundEffect.Dispose();
                m_soundEffect = null;

                foreach (StreamInfo stream in m_streams)
                {
                    stream.Close();
                }

                m_streams.Clear();
            }
        }

        /// <summary>
        /// Zero volume counts as not playing, so a faded-out or fully dimmed song skips Tick's end
        /// check.
        /// </summary>
        public bool IsPlaying { get { return m_soundEffect.State == SoundState.Playing && m_soundEffect.Volume > 0.0f; } }
        public bool IsStopping { get { return m_bStopping; } }
        public bool IsStopped { get { return m_soundEffect.State == SoundState.Stopped; } }

        public float Volume { get { return m_fVolume; } set { m_fVolume = value; } }
        /// <summary>
        /// Sets a per-second rate that brings the current dim level to the new target in
        /// SONG_DIM_DURATION, e.g. from 1.0 to 0.4 the rate is -3.0.
        /// </summary>
        public float DimVolume { get { return m_fDimVolume; } set { m_fDimFadeIncrement = (value - m_fCurrentDimVolume) / SONG_DIM_DURATION; m_fDimVolume = value;} }

        private void LoadMainSong(string i_sFilename)
        {
            m_streams.Add(new StreamInfo(i_sFilename));

            lock (mBufferLock)
            {
                // The instance format and the buffer sizes come from the last stream added, which
                // is the main song.
                m_soundEffect = new DynamicSoundEffectInstance(m_streams[m_streams.Count - 1].SampleRate, (AudioChannels)m_streams[m_streams.Count - 1].Channels);
                m_iBufferSize = m_soundEffect.GetSampleSizeInBytes(TimeSpan.FromMilliseconds(SONG_BUFFER_DURATION));
                m_soundEffect.BufferNeeded += new EventHandler<EventArgs>(BufferNeededEvent);

                m_buffer = new byte[m_iBufferSize];
                m_oggreadBuffer = new float[m_iBufferSize / 2];
            }
        }

        public void Tick(float i_fDeltaTime)
        {
            // DataSize is only nonzero for WAV streams, so this stop happens only when the last
            // stream is Ogg, the song does not loop and no buffers remain queued.
            if (IsPlaying)
            {
                if (m_soundEffect.PendingBufferCount <= SONG_MIN_PREBUFFER_COUNT)
                {
                    StreamInfo currStream = m_streams[m_iCurrentStream];
                    if (!m_bLoop && m_iCurrentStream >= m_streams.Count - 1 && m_soundEffect.PendingBufferCount == 0 && currStream.DataSize == 0)
                    {
                        m_soundEffect.Stop();
                    }
                }
            }

            UpdateVolume(i_fDeltaTime);
        }

        public void Play(bool i_bLoop)
        {
            m_bLoop = i_bLoop;

            // Playback restarts from the first stream only when it is not already playing or
            // fading out; Play during a fade cancels the fade and carries on from the current
            // stream.
            if (m_soundEffect.State != SoundState.Playing && !m_bStopping)
            {
                lock (mBufferLock)
                {
                    m_iCurrentStream = 0;
                }
            }

            m_bStopping = false;
            // A zero delta pushes the current volume to the instance without advancing any fade.
            UpdateVolume(0.0f);
            m_soundEffect.Play();
        }

        public void Stop(bool i_bImmediate)
        {
            if (i_bImmediate)
            {
                m_soundEffect.Stop();
            }
            else
            {
                m_bStopping = true;
                // Linear fade from the current Volume to zero over 0.5 s, e.g. Volume 0.8 falls
                // 1.6 per second.
                m_fFadeIncrement = Volume / SONG_FADE_OUT_DURATION;
            }
        }

        public void UpdateVolume(float i_fDeltaTime)
        {
            if (i_fDeltaTime > 0.0f)
            {
                if (m_bStopping)
                {
                    Volume = ParisMath.Clamp(Volume - (m_fFadeIncrement * (float)i_fDeltaTime), 0.0f, Volume);
                    // If the lock is busy, m_bStopping stays set and the stop is tried again on
                    // the next tick.
                    if (Volume <= 0.0f && Monitor.TryEnter(mBufferLock))
                    {
                        m_bStopping = false;
                        m_soundEffect.Stop();
                        Monitor.Exit(mBufferLock);
                    }
                }

                if (DimVolume != m_fCurrentDimVolume)
                {
                    // Clamping to the target on whichever side the rate approaches from stops
                    // overshoot; e.g. current 1.0, rate -3, delta 0.1 gives 0.7, then 0.4 is
                    // reached and held.
                    m_fCurrentDimVolume = ParisMath.Clamp(m_fCurrentDimVolume + (m_fDimFadeIncrement * (float)i_fDeltaTime), (Math.Sign(m_fDimFadeIncrement) >= 0 ? 0.0f : DimVolume), (Math.Sign(m_fDimFadeIncrement) >= 0 ? DimVolume : 1.0f));
                }
            }

            m_soundEffect.Volume = Volume * m_fCurrentDimVolume;
        }

        private void BufferNeededEvent(object sender, EventArgs e)
        {
            Stopwatch sw = Stopwatch.StartNew();
            lock (mBufferLock)
            {
                double timeWaited = sw.ElapsedMilliseconds;
                // Logs when getting the lock took more than 5 ms.
                if (timeWaited > 5)
                {
                    log.Info("Had to wait {0} ms to fill buffer because of threading locking.", timeWaited);
                }

                if (m_iCurrentStream < m_streams.Count)
                {
                    int bytesRead = m_streams[m_iCurrentStream].Read(m_buffer, m_oggreadBuffer, 0, m_iBufferSize, m_bLoop && m_iCurrentStream == m_streams.Count - 1);

                    // A short read moves on to the next stream only once per call; e.g. an intro
                    // returning 100000 of 176400 bytes leaves the main stream to fill the other
                    // 76400 from offset 100000.
                    if (bytesRead < m_iBufferSize && m_iCurrentStream < m_streams.Count - 1)
                    {
                        m_iCurrentStream++;
                        bytesRead += m_streams[m_iCurrentStream].Read(m_buffer, m_oggreadBuffer, bytesRead, m_iBufferSize - bytesRead, m_bLoop);
                    }

                    // Nothing is submitted once playback has been stopped, nor an empty buffer at
                    // the end of a track that does not loop.
                    if (m_soundEffect.State != SoundState.Stopped && bytesRead > 0)
                    {
                        m_soundEffect.SubmitBuffer(m_buffer, 0, bytesRead);
                    }
                }
            }
        }
    }
}
