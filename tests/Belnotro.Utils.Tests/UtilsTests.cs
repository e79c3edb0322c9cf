using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Threading;
using Belnotro.Utils;
using Belnotro.Utils.Audio;
using Belnotro.Utils.Files;
using Belnotro.Utils.Grafx;
using Belnotro.Utils.Service;
using Belnotro.Utils.UI.Messages;
using Xunit;

namespace Belnotro.Utils.Tests
{
    public class UtilsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes one instance per test, so each test gets its own folder, and Dispose deletes
        /// it with its contents.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "BelnotroUtilsTests_" + Guid.NewGuid().ToString("N"));

        public UtilsTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void ResourceNamesAreMadeCompliantAndThenPassTheCheck()
        {
            string name = StringUtils.ConvertToCompliancy("My Photo (1)&co.png");
            // Space, brackets and ampersand each become an underscore, giving "__1__", while the
            // extension's dot stays.
            Assert.Equal("My_Photo__1__co.png", name);
            Assert.True(StringUtils.IsCompliantFileName(name));
            Assert.False(StringUtils.IsCompliantFileName("My Photo.png"));
        }

        [Fact]
        public void RomanBulletsUseSubtractivePairs()
        {
            Assert.Equal("IV", StringUtils.ConvertToRoman(4));
            // 1994 = M + CM + XC + IV = 1000 + 900 + 90 + 4.
            Assert.Equal("MCMXCIV", StringUtils.ConvertToRoman(1994));
        }

        [Fact]
        public void FilesEqualComparesContent()
        {
            string a = Path.Combine(m_dir, "a.bin"), b = Path.Combine(m_dir, "b.bin"), c = Path.Combine(m_dir, "c.bin");
            File.WriteAllBytes(a, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(b, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(c, new byte[] { 1, 2, 4 });
            Assert.True(FileUtil.FilesEqual(a, b));
            Assert.False(FileUtil.FilesEqual(a, c));
            // A missing file gives false, not an exception.
            Assert.False(FileUtil.FilesEqual(a, Path.Combine(m_dir, "missing.bin")));
        }

        [Fact]
        public void ContentLengthComesFromTheServerAndIsZeroOnFailure()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            // The freed port is taken by HttpListener, and the same address is asked again once
            // the server is gone.
            probe.Stop();

            string prefix = "http://127.0.0.1:" + port + "/";
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                // Only one request is answered, with a length header and an empty body.
                server.BeginGetContext(ar =>
                {
                    HttpListenerContext context = server.EndGetContext(ar);
                    context.Response.ContentLength64 = 12345;
                    context.Response.Close();
                }, null);

                Assert.Equal(12345, FileUtil.GetContentLengthFromUrl(prefix + "image.jpg"));
            }
            // The server is disposed by now, so the request fails and the helper returns 0.
            Assert.Equal(0, FileUtil.GetContentLengthFromUrl(prefix + "image.jpg"));
        }

        [Fact]
        public void WaveWriterWritesAValidPcmHeader()
        {
            MemoryStream stream = new MemoryStream();
            WaveWriter writer = new WaveWriter(stream, new WaveFormat(44100, 16, 2));
            // Two writes, 1000 + 24 = 1024 data bytes, check that the header counts their sum.
            writer.Write(new byte[1000]);
            writer.Write(new byte[24]);
            writer.Close();

            byte[] wav = stream.ToArray();
            // A 44-byte header precedes the 1024 data bytes.
            Assert.Equal(44 + 1024, wav.Length);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(wav, 0, 4));
            // The RIFF size counts everything after its first 8 bytes: 1068 - 8 = 1060 = 36 +
            // 1024.
            Assert.Equal(36 + 1024, BitConverter.ToInt32(wav, 4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(wav, 8, 8));
            Assert.Equal(1, BitConverter.ToInt16(wav, 20));          // PCM
            Assert.Equal(2, BitConverter.ToInt16(wav, 22));          // channels
            Assert.Equal(44100, BitConverter.ToInt32(wav, 24));
            // 44100 samples * 2 channels * 2 bytes = 176400; block align is 2 * 2 = 4.
            Assert.Equal(176400, BitConverter.ToInt32(wav, 28));     // bytes a second
            Assert.Equal(4, BitConverter.ToInt16(wav, 32));          // block align
            Assert.Equal(16, BitConverter.ToInt16(wav, 34));
            Assert.Equal("data", Encoding.ASCII.GetString(wav, 36, 4));
            Assert.Equal(1024, BitConverter.ToInt32(wav, 40));
        }

        [Fact]
        public void Mp3HeaderReadsModeRateAndLengthAfterAnId3Tag()
        {
            // ID3v2 tag of 20 bytes, then 10 frames of MPEG-1 layer III, 128 kbps, 44100 Hz,
            // mono: 417 bytes each, so 4170 * 8 / 128000 seconds.
            MemoryStream mp3 = new MemoryStream();
            // The ID3v2 size is syncsafe, 7 bits a byte, so a last byte of 20 means 20 bytes of
            // tag after this 10-byte header.
            mp3.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, 0, 0, 0, 20 }, 0, 10);
            mp3.Write(new byte[20], 0, 20);
            for (int i = 0; i < 10; i++)
            {
                // A frame is 144 * 128000 / 44100 bytes, rounded down to 417.
                byte[] frame = new byte[417];
                frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0xC0;
                mp3.Write(frame, 0, frame.Length);
            }
            string file = Path.Combine(m_dir, "voice.mp3");
            File.WriteAllBytes(file, mp3.ToArray());

            MP3Header header = new MP3Header();
            Assert.True(header.ReadMP3Information(file));
            Assert.Equal("Single Channel", header.strMode);
            Assert.Equal(44100, header.intFrequency);
            // 4170 * 8 / 128000 = 0.260625 seconds, compared to 6 decimal places.
            Assert.Equal(4170 * 8 / 128000.0, header.dblLength, 6);

            // A lone header-like pattern with no second frame where the first one would end is
            // not taken for MP3.
            byte[] notMp3 = new byte[1000];
            notMp3[0] = 0xFF; notMp3[1] = 0xFB; notMp3[2] = 0x90; notMp3[3] = 0xC0;
            File.WriteAllBytes(file, notMp3);
            Assert.False(new MP3Header().ReadMP3Information(file));
        }

        [Fact]
        public void SplitThenMergedTransparencyKeepsEachPixelsAlphaAndColour()
        {
            // Five pixels wide, so neither the 1-byte mask rows nor the 3-byte colour rows fill
            // whole 4-byte words and both are padded. The middle row is see-through.
            Bitmap source = new Bitmap(5, 3, PixelFormat.Format32bppArgb);
            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 5; x++)
                    source.SetPixel(x, y, Color.FromArgb(y == 1 ? 0 : 128, 200, 100, 50));

            byte[] image, transparency;
            Assert.True(ImageUtils.SplitTransparency(source, out image, out transparency));
            Bitmap merged = ImageUtils.MergeTransparency(image, transparency);

            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 5; x++)
                    Assert.Equal(y == 1 ? 0 : 128, merged.GetPixel(x, y).A);
            Assert.InRange(merged.GetPixel(2, 0).R, 180, 220);
        }

        private class DictionaryResourceManager : ResourceManager
        {
            public Dictionary<string, string> Strings = new Dictionary<string, string>();

            public override string GetString(string name, CultureInfo culture)
            {
                string value;
                // An unknown name gives null rather than looking in any resource file.
                return Strings.TryGetValue(name, out value) ? value : null;
            }
        }

        [Fact]
        public void CompositeMessageExpandsNewLineTagsAndFillsParameters()
        {
            DictionaryResourceManager resources = new DictionaryResourceManager();
            // {0} to {3} are filled from the arguments; the <br> here becomes a line break.
            resources.Strings["MessageText.ValueOutOfRange"] = "The value is {0}.<br>{1} {2} {3}";
            resources.Strings["MessageTitle.ValueOutOfRange"] = "Value Out Of Range";

            UserMessage message = BaseMessageHelper.GetCompositeMessage("ValueOutOfRange", resources, "less than minimum", 5, "<", "<br>");

            // Only the <br> in the resource text becomes a new line; the "<" and "<br>" passed as
            // arguments stay as given.
            Assert.Equal("The value is less than minimum." + Environment.NewLine + "5 < <br>", message.Text);
            Assert.Equal("Value Out Of Range", message.Title);
        }

        [Fact]
        public void CryptRoundTripsAndGivesTheSameCipherForTheSameText()
        {
            string cipher = FBCrypt.Encrypt("user@example.com");
            Assert.NotEqual("user@example.com", cipher);
            // The same text always gives the same cipher, so ciphers can be compared directly.
            Assert.Equal(cipher, FBCrypt.Encrypt("user@example.com"));
            Assert.Equal("user@example.com", FBCrypt.Decrypt(cipher));
        }
    }
}
