using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace Belnotro.Media.Tests
{
    /// <summary>
    /// xUnit creates an instance for each test and disposes it afterwards, so each test gets its
    /// own temporary directory and it is deleted afterwards.
    /// </summary>
    public class AVToolsTests : IDisposable
    {
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "AVToolsTests_" + Guid.NewGuid().ToString("N"));

        public AVToolsTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            Directory.Delete(m_directory, true);
        }

        [Fact]
        public void ConvertsAWaveToMp3AndReportsItsDuration()
        {
            string wave = Path.Combine(m_directory, "tone.wav");
            WriteTone(wave, 2);
            string mp3 = Path.Combine(m_directory, "tone.mp3");

            bool canceled = false;
            Assert.True(AVTools.ConvertToMP3(wave, mp3, ref canceled));

            MediaInfo info = AVTools.GetMediaInfo(mp3);
            Assert.Equal("mp3", info.AudioCodec);
            Assert.Equal(1, info.AudioChannels);
            // The tone lasts 2 s. The range allows for a little slack in the encoded length.
            Assert.InRange(AVTools.GetDuration(mp3), 1.9, 2.2);
        }

        [Fact]
        public void ConvertsAVideoToFlvWhoseSizeAndFrameRateAreRead()
        {
            string video = Path.Combine(m_directory, "clip.avi");
            // ffmpeg's lavfi testsrc generates the 2 s, 160x120, 25 fps input. ffmpeg has to be on
            // the PATH.
            RunFFmpeg("-f lavfi -i testsrc=duration=2:size=160x120:rate=25 \"" + video + "\"");
            string flv = Path.Combine(m_directory, "clip.flv");

            Assert.True(AVTools.ConvertToFLV(video, flv));

            MediaInfo info = AVTools.GetMediaInfo(flv);
            Assert.Equal("flv1", info.VideoCodec);
            Assert.Equal(new Size(160, 120), info.VideoSize);
            Assert.Equal(25, info.FrameRate);
        }

        [Fact]
        public void EditVideoCutsThePartAsked()
        {
            string video = Path.Combine(m_directory, "clip.flv");
            RunFFmpeg("-f lavfi -i testsrc=duration=3:size=160x120:rate=25 -c:v flv \"" + video + "\"");
            string cut = Path.Combine(m_directory, "cut.flv");

            bool canceled;
            Assert.True(AVTools.EditVideo(video, cut, true, false, 0.5m, 1m, out canceled));

            Assert.False(canceled);
            // The source clip lasts 3 s, and the result is expected to last about one second.
            Assert.InRange(AVTools.GetDuration(cut), 0.9, 1.2);
        }

        [Fact]
        public void ALengthWithAFractionIsWrittenWithAPointInAGermanCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses a decimal comma, but the command line must still read "2.5".
            // The culture is restored in finally, so the thread keeps it for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                EncoderParams p = new EncoderParams { InputFile = "clip.avi", OutputFile = "clip.flv", Duration = 2.5 };
                Assert.Contains("-t 2.5 ", p.ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>A mono 16-bit 8 kHz sine tone of the given length.</summary>
        private static void WriteTone(string file, int seconds)
        {
            const int rate = 8000;
            int samples = rate * seconds;
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(new[] { 'R', 'I', 'F', 'F' });
                // The RIFF size is 36 plus the data bytes. For 2 s that is 16000 samples and 32000
                // bytes, so 32036.
                writer.Write(36 + samples * 2);
                writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
                // The fmt chunk is 16 bytes: format 1 (PCM), 1 channel.
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(rate);
                // The byte rate is 8000 × 2 = 16000, with a block align of 2 bytes and 16 bits per
                // sample.
                writer.Write(rate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(new[] { 'd', 'a', 't', 'a' });
                writer.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                {
                    // This writes a 440 Hz sine at amplitude 8000 out of the 16-bit range.
                    writer.Write((short)(Math.Sin(2 * Math.PI * 440 * i / rate) * 8000));
                }
            }
        }

        private static void RunFFmpeg(string arguments)
        {
            // -nostdin keeps ffmpeg from reading the console, and -y overwrites an existing output
            // file.
            ProcessStartInfo start = new ProcessStartInfo("ffmpeg", "-nostdin -loglevel error -y " + arguments);
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
