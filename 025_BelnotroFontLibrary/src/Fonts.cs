/*
 * Loads four embedded TrueType resources into one shared PrivateFontCollection on first use and
 * exposes its first family as a FontFamily. The property getter builds the collection lazily
 * through the static loader. That loader uses a throwaway instance to copy each resource into
 * unmanaged memory, and the static list keeps those blocks for the collection's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace Belnotro.FontLibrary
{
    public class Fonts
    {
        /// <summary>
        /// Null until the first SEGOE_UI read calls LoadFonts; every later read reuses it.
        /// </summary>
        private static PrivateFontCollection _globalFonts;
        // Unmanaged blocks handed to AddMemoryFont; they must live as long as _globalFonts.
        private static readonly List<IntPtr> _fontMemory = new List<IntPtr>();

        public static System.Drawing.FontFamily SEGOE_UI
        {
            get
            {
                if (_globalFonts == null)
                {
                    LoadFonts();
                }
                // An empty Families array means none of the four resources produced a usable
                // family.
                if (_globalFonts.Families.Length <= 0)
                {
                    throw new Exception("Unable to load Fonts.");
                }
                // Mono's libgdiplus makes no Font from a private collection's family; there the
                // system's sans serif family stands in.
                try
                {
                    // Probe call whose result is discarded; only whether it throws matters.
                    _globalFonts.Families[0].GetEmHeight(System.Drawing.FontStyle.Regular);
                }
                catch (ArgumentException)
                {
                    return System.Drawing.FontFamily.GenericSansSerif;
                }
                return _globalFonts.Families[0];
            }
        }

        private static void LoadFonts()
        {
            _globalFonts = new PrivateFontCollection();
            // The instance lets the instance overload reach this library's assembly through
            // GetType().Assembly to find the resources.
            Fonts loader = new Fonts();
            loader.LoadFonts("Belnotro.FontLibrary.Fonts.segoeui.ttf");
            loader.LoadFonts("Belnotro.FontLibrary.Fonts.segoeuib.ttf");
            loader.LoadFonts("Belnotro.FontLibrary.Fonts.segoeuii.ttf");
            loader.LoadFonts("Belnotro.FontLibrary.Fonts.segoeuiz.ttf");
        }

        private void LoadFonts(string fontResourceName)
        {
            Stream srcStream = base.GetType().Assembly.GetManifestResourceStream(fontResourceName);
            // The stream length is cast to int, so each resource must fit in an int-sized block.
            IntPtr data = Marshal.AllocCoTaskMem((int)srcStream.Length);
            byte[] fontBytes = new byte[srcStream.Length];
            srcStream.Read(fontBytes, 0, (int)srcStream.Length);
            Marshal.Copy(fontBytes, 0, data, (int)srcStream.Length);
            _globalFonts.AddMemoryFont(data, (int)srcStream.Length);
            srcStream.Close();
            srcStream.Dispose();
            _fontMemory.Add(data);
        }
    }
}
