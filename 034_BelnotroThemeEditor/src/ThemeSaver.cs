/*
 * Writes a theme to a zip archive and reads it back into a ThemeZip. The entries go in a fixed
 * order (a text entry with the title and description, a JPEG preview, the theme XML, then the
 * named resource files), and Load reads them back by position, not by name. LoadPreview stops
 * after the preview; LoadTheme reads everything. ScaleImage produces the preview by resizing
 * within a box while keeping the aspect ratio.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace Belnotro.ThemeEditor
{
    public class ThemeSaver
    {
        public static void SaveTheme(ThemeZip theme, string file)
        {
            FileStream fsOut = new FileStream(file, FileMode.Create);
            ZipOutputStream zipStream = new ZipOutputStream(fsOut);
                
            // Level 0 stores every entry without compression.
            zipStream.SetLevel(0);
            
            // Description
            ZipEntry ze = new ZipEntry("Theme");
            zipStream.PutNextEntry(ze);
            StreamWriter sw = new StreamWriter(zipStream);
            sw.WriteLine(theme.Title);
            // The title takes the first line so that Load can split it off with ReadLine and read
            // the rest as the description.
            sw.Write(theme.Description);
            // Flushing, rather than closing the writer, pushes the text into the current entry
            // while keeping the zip stream open for the entries that follow, since closing a
            // StreamWriter also closes the stream under it.
            sw.Flush();

            // Preview
            Image preview = ScaleImage(theme.Preview, 300, 300);
            ZipEntry zp = new ZipEntry("Preview.jpg");
            zipStream.PutNextEntry(zp);
            preview.Save(zipStream, ImageFormat.Jpeg);

            // Theme XML
            ZipEntry zTheme = new ZipEntry("Theme.xml");
            zipStream.PutNextEntry(zTheme);
            zipStream.Write(theme.ThemeXML, 0, theme.ThemeXML.Length);

            // Files
            foreach (string name in theme.Files.Keys)
            {
                // Files whose value is null get no entry at all.
                if (theme.Files[name] != null)
                {
                    ZipEntry o = new ZipEntry(name);
                    zipStream.PutNextEntry(o);
                    byte[] objBytes = theme.Files[name];
                    zipStream.Write(objBytes, 0, objBytes.Length);
                }
            }

            zipStream.Close();
            fsOut.Close();
        }

        public static Image ScaleImage(Image img, int outputWidth, int outputHeight)
        {
            // The smaller ratio wins, so the image fits the box: 600×400 into 300×300 gives
            // min(0.75, 0.5) = 0.5 and a 300×200 result, while a 100×50 image gets ratio 3 and
            // grows to 300×150.
            double ratioY = ((double)outputHeight) / img.Height;
            double ratioX = ((double)outputWidth) / img.Width;
            double ratio = Math.Min(ratioY, ratioX);

            outputHeight = (int)(img.Height * ratio);
            outputWidth = (int)(img.Width * ratio);

            Bitmap bitMap = new Bitmap(outputWidth, outputHeight,
                (img.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : img.PixelFormat);
            // Under Mono a Bitmap made in memory reports 0 dpi, which SetResolution refuses; such an
            // image keeps the new bitmap's default resolution.
            if (img.HorizontalResolution > 0 && img.VerticalResolution > 0)
                bitMap.SetResolution(img.HorizontalResolution, img.VerticalResolution);
            Graphics graphics = Graphics.FromImage(bitMap);
            
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(
                img,
                new Rectangle(0, 0, outputWidth, outputHeight),
                new Rectangle(0, 0, img.Width, img.Height),
                GraphicsUnit.Pixel);

            graphics.Dispose();

            return bitMap;
        }

        public static ThemeZip LoadTheme(string file)
        {
            return Load(file, true);
        }
        
        public static ThemeZip LoadPreview(string file)
        {
            return Load(file, false);
        }
        private static ThemeZip Load(string file, bool getResources)
        {
            DateTime start = DateTime.Now;
            ThemeZip loadedTheme = new ThemeZip();

            try
            {
                Stream s = new FileStream(file, FileMode.Open);
                byte[] bufferStream;

                // For a full load the whole file is read into memory and the file is closed before
                // parsing; a preview-only load reads from the file stream and stops after the
                // preview.
                if (getResources)
                {
                    bufferStream = new byte[s.Length];
                    s.Read(bufferStream, 0, bufferStream.Length);
                    s.Close();
                    s = new MemoryStream(bufferStream);
                }

                ZipInputStream zipStream = new ZipInputStream(s);
                // Entries are taken positionally in the order SaveTheme writes them: description
                // text, preview, XML, then resources.
                ZipEntry theme = zipStream.GetNextEntry();
                StreamReader tr = new StreamReader(unzip(zipStream));
                loadedTheme.Title = tr.ReadLine();
                loadedTheme.Description = tr.ReadToEnd();
                loadedTheme.Location = file;
                    
                ZipEntry fc = zipStream.GetNextEntry();
                loadedTheme.Preview = Image.FromStream(unzip(zipStream));

                if (getResources)
                {
                    ZipEntry o = zipStream.GetNextEntry();
                    loadedTheme.ThemeXML = unzip(zipStream).ToArray();

                    while ((o = zipStream.GetNextEntry()) != null)
                    {
                        String name = o.Name;
                        MemoryStream imgStream = unzip(zipStream);

                        byte[] imageData = new byte[imgStream.Length];
                        imgStream.Read(imageData, 0, imageData.Length);

                        // Resources are keyed by entry name, so a later entry with the same name
                        // replaces an earlier one.
                        loadedTheme.Files[name] = imageData;
                    }
                }

                zipStream.Close();
                s.Close();

                TimeSpan span = DateTime.Now - start;
                Console.WriteLine(loadedTheme.Title + " Load Time:" + span.TotalMilliseconds + "ms");
            }
            catch (Exception)
            {
                // Any failure while opening or parsing is reported only through this title on an
                // otherwise partially filled ThemeZip.
                loadedTheme.Title = "Image Locked";
            }

            return loadedTheme;
        }

        /// <summary>
        /// Copies the current entry into a new stream in 2048-byte reads until Read returns 0 at
        /// the entry's end, then rewinds so the caller reads from the start.
        /// </summary>
        private static MemoryStream unzip(ZipInputStream s)
        {
            MemoryStream outStream = new MemoryStream();
            int size = 2048;
            byte[] data = new byte[2048];
            while (true)
            {
                size = s.Read(data, 0, data.Length);
                if (size > 0)
                {
                    outStream.Write(data, 0, size);
                }
                else
                {
                    break;
                }
            }

            outStream.Seek(0, SeekOrigin.Begin);
            return outStream;
        }
    }
}
