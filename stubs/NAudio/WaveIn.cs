// Stand-in for NAudio.WinMM's WaveIn: the sound card's microphone, reached through winmm.dll,
// which no machine here has. Once recording, it raises DataAvailable every BufferMilliseconds with
// that much audio, taken in turn from the 16-bit PCM WAV file named by WAVEIN_FILE (from its start
// again at its end), or silence when WAVEIN_FILE is unset.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveIn : IDisposable
    {
        Thread thread;
        volatile bool recording;

        public int BufferMilliseconds { get; set; } = 100;
        public int DeviceNumber { get; set; }
        public WaveFormat WaveFormat { get; set; } = new WaveFormat(8000, 16, 1);
        public event EventHandler<WaveInEventArgs> DataAvailable;

        public void StartRecording()
        {
            recording = true;
            thread = new Thread(Record) { IsBackground = true, Name = "WaveIn" };
            thread.Start();
        }

        public void StopRecording()
        {
            recording = false;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join();
        }

        public void Dispose()
        {
            StopRecording();
        }

        void Record()
        {
            string file = Environment.GetEnvironmentVariable("WAVEIN_FILE");
            WaveFileReader reader = string.IsNullOrEmpty(file) ? null : new WaveFileReader(file);
            byte[] buffer = new byte[BufferMilliseconds * WaveFormat.AverageBytesPerSecond / 1000];
            Stopwatch clock = Stopwatch.StartNew();
            for (long n = 1; recording; n++)
            {
                for (int read = 0; reader != null && reader.Length > 0 && read < buffer.Length; )
                {
                    int count = reader.Read(buffer, read, buffer.Length - read);
                    if (count == 0)
                        reader.Position = 0;
                    read += count;
                }
                long wait = n * BufferMilliseconds - clock.ElapsedMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
                if (recording)
                    DataAvailable?.Invoke(this, new WaveInEventArgs(buffer, buffer.Length));
            }
            reader?.Dispose();
        }
    }
}
