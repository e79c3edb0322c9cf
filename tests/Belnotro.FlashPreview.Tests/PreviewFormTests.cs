using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnotro.FlashPreview.Tests
{
    public class PreviewFormTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own instance in xunit, so every test has its own file name, and
        /// Dispose deletes that file afterwards.
        /// </summary>
        private readonly string m_file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".swf");

        public void Dispose()
        {
            // File.Delete does not throw when the file is missing, so a test that failed before
            // writing still disposes.
            File.Delete(m_file);
        }

        [Fact]
        public void PlaysASwfFileThatReportsItLoaded()
        {
            File.WriteAllBytes(m_file, Swf(new byte[0]));
            using (PreviewForm form = new PreviewForm())
            {
                // Single throws unless the form holds exactly one Flash control.
                f_in_box__lib.f_in_box__control flash = form.Controls.OfType<f_in_box__lib.f_in_box__control>().Single();
                string call = null;
                // The handler only runs while messages are pumped, which WaitFor does.
                flash.OnFlashCall += delegate(object sender, string request) { call = request; };

                form.PlaySWF(m_file, new Size(320, 240));

                Assert.True(form.Visible);
                Assert.True(WaitFor(() => call != null));
                Assert.Contains("CS_loadComplete", call);
            }
        }

        [Fact]
        public void TheMoviesQuitCommandClosesTheWindow()
        {
            // A frame script calling fscommand("quit"): ActionGetURL "FSCommand:quit" "", then
            // ActionEnd.
            byte[] url = System.Text.Encoding.ASCII.GetBytes("FSCommand:quit\0\0");
            // The action record: the code byte, a two-byte length (16 for "FSCommand:quit\0\0"),
            // the two strings, then the end byte. That makes 3 + 16 + 1 = 20 bytes.
            byte[] doAction = new byte[] { 0x83, (byte)url.Length, 0 }.Concat(url).Concat(new byte[] { 0 }).ToArray();
            // A short tag header is two little-endian bytes, with the tag code shifted above a
            // six-bit length. With 20 bytes the header is 20, 3. Since the length is or-ed into
            // one byte, the action must stay under 63 bytes.
            byte[] tag = new byte[] { (byte)((12 << 6) | doAction.Length), (byte)((12 << 6) >> 8) }.Concat(doAction).ToArray();
            File.WriteAllBytes(m_file, Swf(tag));
            using (PreviewForm form = new PreviewForm())
            {
                form.PlaySWF(m_file, new Size(320, 240));

                // Either way the form counts as closed, whether the quit disposed it or only hid
                // it.
                Assert.True(WaitFor(() => form.IsDisposed || !form.Visible));
            }
        }

        /// <summary>
        /// An uncompressed one-frame SWF with a 550x400 stage at 12 frames a second and the
        /// given tags in its frame.
        /// </summary>
        private static byte[] Swf(byte[] frameTags)
        {
            // The four zero bytes at offset 4 hold the file length, which is filled in below. The
            // header is 26 bytes.
            byte[] head = { 0x46, 0x57, 0x53, 0x08, 0, 0, 0, 0, 0x78, 0x00, 0x05, 0x5f, 0x00, 0x00, 0x0f, 0xa0, 0x00, 0x00, 0x0c, 0x01, 0x00, 0x43, 0x02, 0x33, 0x66, 0x99 };
            // These four bytes close the frame after the given tags.
            byte[] data = head.Concat(frameTags).Concat(new byte[] { 0x40, 0x00, 0x00, 0x00 }).ToArray();
            // The length covers the whole file, 26 + tags + 4. With no tags that is 30, and with
            // the quit tag (22 bytes) it is 52. BitConverter writes in the host's byte order.
            BitConverter.GetBytes(data.Length).CopyTo(data, 4);
            return data;
        }

        /// <summary>
        /// Polls for up to 10 s, pumping messages so the form and the Flash control can run on this
        /// thread.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked once more, so a condition met just at the deadline still passes.
            return condition();
        }
    }
}
