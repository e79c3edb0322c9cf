using System;
using System.IO;
using System.Text;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.DesignCenter.Tests
{
    /// <summary>
    /// The default text component as the component library delivers it, with one content field
    /// (the text) bound to the FBText property, and the movies the editor loads.
    /// </summary>
    internal static class TextComponent
    {
        /// <summary>
        /// The id is fixed so tests can find this control in the control XML.
        /// </summary>
        public const string TextControlId = "6f1f4d0e-0a6e-4b8e-9d7a-0d0c2f5b9a11";

        public static Component Create()
        {
            var component = new Component(DomainConstants.DefaultTextComponentId, DateTime.Now);
            component.Name = "Text";
            component.Label = "Text";
            component.ClassPath = "components.Text";
            component.ComponentVersion = new Version(1, 0);
            // There is one control, with ContentIndex 0, bound to FBText, so the component has a
            // single content field.
            component.ControlXML =
                "<Controls Appearance=\"true\" Timing=\"true\" Effects=\"true\" width=\"200\" height=\"40\">" +
                "<Control ID=\"" + TextControlId + "\" Name=\"TextBox\" Property=\"FBText\" Label=\"Text\" Value=\"\" ContentIndex=\"0\" Multiline=\"true\" Font=\"true\" FBFontFamily=\"Folio Medium\" FBFontSize=\"12\" FBFontColor=\"000000\" />" +
                "</Controls>";
            component.ComponentSWF = new ComponentResource { FullyQualifiedPath = "Text.swf", Resource = BlankMovie() };
            return component;
        }

        /// <summary>A one-frame SWF movie with an empty 800x600 stage.</summary>
        public static byte[] BlankMovie()
        {
            // RECT of 4 values in 15 bits each: 0, 16000, 0, 12000 twips.
            byte[] rect = Bits(15, new[] { 0, 16000, 0, 12000 });
            var body = new MemoryStream();
            body.Write(rect, 0, rect.Length);
            // The frame rate is an 8.8 fixed-point value stored low byte first (0, 24 = 24.0),
            // then the frame count as a little-endian UInt16.
            body.Write(new byte[] { 0, 24, 1, 0 }, 0, 4);      // 24 fps, 1 frame
            // The tag header is (code << 6) | length. ShowFrame has code 1 and length 0, so
            // 0x0040, written little-endian.
            body.Write(new byte[] { 0x40, 0x00 }, 0, 2);        // ShowFrame
            body.Write(new byte[] { 0x00, 0x00 }, 0, 2);        // End
            var movie = new MemoryStream();
            // "FWS" marks an uncompressed SWF, followed by the version byte.
            movie.Write(Encoding.ASCII.GetBytes("FWS"), 0, 3);
            movie.WriteByte(9);
            // The length counts the whole file, including the 8-byte header: 17 body bytes make
            // 25. BitConverter writes in machine order, which is little-endian as SWF requires on
            // the usual platforms.
            movie.Write(BitConverter.GetBytes((int)body.Length + 8), 0, 4);
            body.WriteTo(movie);
            return movie.ToArray();
        }

        /// <summary>
        /// The bits are laid out as the size in 5 bits, then each value in size bits, most
        /// significant bit first, with zero padding to a whole byte. Values must be non-negative
        /// and fit in size bits, and size must fit in 5 bits. PadLeft never cuts a longer binary
        /// string.
        /// </summary>
        private static byte[] Bits(int size, int[] values)
        {
            var bits = new StringBuilder(Convert.ToString(size, 2).PadLeft(5, '0'));
            foreach (int v in values)
                bits.Append(Convert.ToString(v, 2).PadLeft(size, '0'));
            while (bits.Length % 8 != 0)
                bits.Append('0');
            var result = new byte[bits.Length / 8];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(bits.ToString(i * 8, 8), 2);
            return result;
        }
    }
}
