// Stand-in for NAudio.WinMM's WaveOut: the sound card's speaker, reached through winmm.dll, which
// no machine here has. Once playing, it reads from its provider at the provider's rate and
// appends what it reads to the file named by WAVEOUT_FILE, when that is set.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOut : IWavePlayer
    {
        IWaveProvider provider;
        Thread thread;
        volatile PlaybackState state = PlaybackState.Stopped;

        /// <summary>
        /// Only stored in this stub; NAudio's WaveOut applies the value to the output device's
        /// volume.
        /// </summary>
        public float Volume { get; set; } = 1.0f;
        public PlaybackState PlaybackState => state;
        public WaveFormat OutputWaveFormat => provider.WaveFormat;
        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
        }

        public void Play()
        {
            if (state == PlaybackState.Playing)
                return;
            state = PlaybackState.Playing;
            thread = new Thread(Playback) { IsBackground = true, Name = "WaveOut" };
            thread.Start();
        }

        public void Pause()
        {
            if (state == PlaybackState.Playing)
                End(PlaybackState.Paused);
        }

        public void Stop()
        {
            if (state != PlaybackState.Stopped)
            {
                End(PlaybackState.Stopped);
                PlaybackStopped?.Invoke(this, new StoppedEventArgs());
            }
        }

        public void Dispose()
        {
            Stop();
        }

        void End(PlaybackState newState)
        {
            state = newState;
            if (thread != Thread.CurrentThread)
                thread.Join();
        }

        void Playback()
        {
            string file = Environment.GetEnvironmentVariable("WAVEOUT_FILE");
            Stream output = string.IsNullOrEmpty(file) ? null : new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            const int milliseconds = 100;
            byte[] buffer = new byte[provider.WaveFormat.AverageBytesPerSecond * milliseconds / 1000 / provider.WaveFormat.BlockAlign * provider.WaveFormat.BlockAlign];
            Stopwatch clock = Stopwatch.StartNew();
            // The loop goes on while Read returns 0 bytes, unlike NAudio, whose WaveOut stops and
            // raises PlaybackStopped once its provider gives nothing more.
            for (long n = 1; state == PlaybackState.Playing; n++)
            {
                int read = provider.Read(buffer, 0, buffer.Length);
                output?.Write(buffer, 0, read);
                output?.Flush();
                long wait = n * milliseconds - clock.ElapsedMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
            }
            output?.Dispose();
        }
    }
}
