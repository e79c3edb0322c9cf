/*
 * Opens a PowerPoint presentation through COM interop and converts chosen slides into a Story of
 * pages sized for an 800 by 600 canvas. The constructor starts PowerPoint and accepts only
 * versions 11.0 and 12.0 and 4:3 slides. GetStory walks each requested slide and gathers the
 * background, media, text and image shapes as intermediate Ppt objects in m_objects. CreatePage
 * then turns those objects into scaled page components, and the objects are moved to m_allElements
 * so later slides can reuse identical background files. Shapes that fail to convert are appended
 * to Report and do not stop the run. GetStory disposes the converter in its finally block, so each
 * instance serves one conversion.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Belnotro.Media;
using Belnotro.StoryBuilder;
using Belnotro.StoryBuilder.Model;
using Belnotro.StoryBuilder.Model.Components;
using Belnotro.Utils.Files;
using Belnotro.Utils.UI;
using Belnotro.Utils;
using MFont = Belnotro.StoryBuilder.Model.Font;
using System.ComponentModel;
using Text = System.String;

namespace Belnotro.PowerPointConverter
{
    #region Converter

    public sealed class Converter : IDisposable
    {
        #region fields
        /// <summary>
        /// Tolerance for comparing the slide aspect ratio with 4:3 in the constructor. A 720 by 540
        /// slide gives 1.333333, within the tolerance; a 960 by 540 slide gives 1.777 and is
        /// rejected.
        /// </summary>
        private const float sm_floatEpsilon = 0.0001f; // Tolerance of epsilon float comparison

        /// <summary>
        /// Source path, kept so GetStory can name the story after the file without its extension.
        /// </summary>
        private string _fileName = null;
        /// <summary>
        /// Buffer for the objects of the slide being converted; it is cleared after each page is
        /// built.
        /// </summary>
        private List<IPowerPointType> m_objects;
        /// <summary>
        /// Collects the objects of every slide converted so far. GetBackGroundProperties scans it
        /// for an earlier background whose file has the same content.
        /// </summary>
        private List<IPowerPointType> m_allElements;
        /// <summary>
        /// Factor from PowerPoint points to the 800-unit-wide story page, set in GetStory as 800
        /// divided by the slide width. A 720-point slide gives 1.111; an 800-point slide gives
        /// exactly 1, and positions are then copied unchanged.
        /// </summary>
        private double m_scale;

        private int m_progress;
        private int m_slideCount;
        /// <summary>
        /// Folder that receives exported shape images, background images and copied or converted
        /// media files.
        /// </summary>
        private string m_tempDir;
        private string m_statusMessage = Text.Empty;
        private string m_errorMessage = Text.Empty;
        /// <summary>
        /// Backs Canceled and is passed by reference to the AVTools conversion calls in ExportTo.
        /// </summary>
        private bool m_canceled = false;

        /// <summary>
        /// Running PowerPoint instance. The constructor creates it and Dispose quits it and clears
        /// the reference.
        /// </summary>
        private Application m_powerPointApplication = null;
        /// <summary>
        /// The opened presentation. Dispose closes it and clears the reference.
        /// </summary>
        private Presentation m_powerPointPresentation = null;

        /// <summary>
        /// Width-to-height ratio every accepted presentation must match; CreatePage's fixed 800 by
        /// 600 background relies on it.
        /// </summary>
        private readonly float m_aspectRatioFourByThree = 1.33333333f;

        /// <summary>
        /// Backing delegate for the ProgressChanged event's custom add and remove accessors.
        /// </summary>
        private ProgressChangedEventHandler m_progressHandler;
        #endregion
        /// <summary>
        /// Set by Dispose; GetStory refuses to run once it is true.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Hidden rich text box used only to turn plain notes text into RTF for page notes.
        /// </summary>
        private System.Windows.Forms.RichTextBox RText;

        #region events
        /// <summary>
        /// Raised once per converted slide from GetStory; the null check covers the case where
        /// nobody has subscribed.
        /// </summary>
        private void OnProgressChanged(ProgressChangedEventArgs args)
        {
            if (null != m_progressHandler)
                m_progressHandler(this, args);
        }

        /// <summary>
        /// Occurs when the progress has changed.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add
            {
                m_progressHandler += value;
            }
            remove
            {
                m_progressHandler -= value;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the cancel flag.
        /// </summary>
        public bool Canceled
        {
            // GetStory checks this before each slide and each shape, and media conversion sees it
            // through m_canceled. Setting it stops the loops early, and the pages collected so far
            // are still returned.
            get { return m_canceled; }
            set { m_canceled = value; }
        }

        /// <summary>
        /// Gets current conversion status.
        /// </summary>
        public Text Status
        {
            // Updated to name the kind of shape being converted; it is never reset after the run.
            get { return m_statusMessage; }
        }

        /// <summary>
        /// Gets or sets a conversion report.
        /// </summary>
        public Text Report
        {
            // Holds the accumulated per-shape failure lines, or "OK" once a run finishes without
            // any.
            get
            {
                return m_errorMessage;
            }
            private set
            {
                // A null value becomes an empty string, so the Trim and IsNullOrEmpty calls on
                // Report elsewhere never meet null.
                if (null == value)
                    m_errorMessage = Text.Empty;
                else
                    m_errorMessage = value;
            }
        }

        /// <summary>
        /// Gets the conversion progress in percents.
        /// </summary>
        public int Progress
        {
            // Percentage from 0 to 100, updated after each converted slide and set to 100 at the
            // end of GetStory.
            get { return m_progress; }
        }

        /// <summary>
        /// Gets the slides count that can be converted.
        /// </summary>
        public int SlideCount
        {
            // Number of slides in the opened presentation, read once by the constructor.
            get { return m_slideCount; }
        }
        #endregion

        #region Converter();
        /// <summary>
        /// Opens the file in PowerPoint and validates it. Any failure, including an unsupported
        /// version or aspect ratio, disposes the instance and rethrows, so a constructed object
        /// always holds an open presentation.
        /// </summary>
        public Converter(string fileName, string tempDirectory)
        {
            try
            {
                _fileName = fileName;
                m_tempDir = tempDirectory;
                // Creating ApplicationClass starts or attaches to a PowerPoint process through
                // COM.
                m_powerPointApplication = new ApplicationClass();
                RText = new System.Windows.Forms.RichTextBox();

                // Only 11.0 and 12.0 are accepted. CreatePage and GetBackGroundProperties branch
                // on "11.0" and treat every other value as the 12.0 layout.
                if (m_powerPointApplication.Version != "11.0" && m_powerPointApplication.Version != "12.0")
                {
                    // The catch below calls Dispose again after this rethrow; by then the COM
                    // references are already null.
                    Dispose();
                    throw new System.NotSupportedException("Version");
                }

                // Opens the presentation read-only, not as an untitled copy, and without a window.
                m_powerPointPresentation = m_powerPointApplication.Presentations.Open(fileName,
                    MsoTriState.msoTrue,
                    MsoTriState.msoFalse,
                    MsoTriState.msoFalse);

                // SlideWidth and SlideHeight are in points; the ratio must equal 4:3 within
                // sm_floatEpsilon.
                float aspectRatio = m_powerPointPresentation.PageSetup.SlideWidth / m_powerPointPresentation.PageSetup.SlideHeight;
                float deltaAspectRatio = Math.Abs(aspectRatio - m_aspectRatioFourByThree);
                if (deltaAspectRatio > Converter.sm_floatEpsilon)
                {
                    Dispose();
                    throw new System.NotSupportedException("AspectRatio");
                }

                // Upper bound for the slide numbers that GetStory accepts.
                m_slideCount = m_powerPointPresentation.Slides.Count;
            }
            catch
            {
                // Releases PowerPoint for any failure during construction before the exception
                // reaches the caller.
                Dispose();
                throw;
            }
        }
        #endregion

        #region GetStory();
        /// <summary>
        /// Converts the given 1-based slide numbers in the collection's order; duplicates produce
        /// duplicate pages. Numbers outside the range 1 to the slide count are skipped. The finally
        /// block disposes the converter, so a second call throws ObjectDisposedException.
        /// </summary>
        public Story GetStory(ICollection<int> slides)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("PowerPointConverter is disposed.");
            }

            Story story = new Story();
            // Fresh lists for each call; m_allElements starts empty, so background reuse works
            // only within this run.
            m_objects = new List<IPowerPointType>();
            m_allElements = new List<IPowerPointType>();

            Slide ppSlide = null;
            TextFrame textFrame = null;
            PptText pptText = null;
            PptImage pptImage = null;
            PptVideo pptVideo = null;
            PptAudio pptAudio = null;
            PptBackGround pptBackGround = null;

            // Counts converted slides for the progress formula; it starts at 1 so the first slide
            // reports a nonzero percentage.
            int ppId = 1;

            try
            {
                // For example, a slide width of 720 gives m_scale 1.111, so a shape at x 360 lands
                // near x 400 on the page.
                m_scale = (800 / Convert.ToDouble(m_powerPointPresentation.PageSetup.SlideWidth));

                foreach (int n in slides)
                {
                    // Out-of-range numbers are skipped silently and do not advance ppId, though
                    // they still count in slides.Count for the percentage.
                    if (n >= 1 && n <= m_powerPointPresentation.Slides.Count)
                    {
                        ppSlide = m_powerPointPresentation.Slides[n];

                        // Cancellation breaks out of the slide loop; the code after the loop still
                        // sets progress to 100 and returns the partial story.
                        if (Canceled)
                            break;

                        // Check for background image
                        m_statusMessage = "Converting Background";
                        pptBackGround = new PptBackGround();
                        // GetBackGroundProperties returns null when the slide has no visible,
                        // non-white background, and then nothing is added.
                        pptBackGround = GetBackGroundProperties(ppSlide);

                        if (null != pptBackGround)
                            m_objects.Add(pptBackGround);

                        // One shape can yield more than one object: an auto shape with text
                        // becomes a PptText and also an image whose text has been blanked.
                        foreach (Shape ppShape in ppSlide.Shapes)
                        {
                            // Breaking here still builds the page from the objects collected so
                            // far on this slide.
                            if (Canceled)
                                break;

                            // Check for Media: Audio, Video
                            if (ppShape.Type == MsoShapeType.msoMedia)
                            {
                                if (ppShape.MediaType == PpMediaType.ppMediaTypeMovie)
                                {
                                    m_statusMessage = "Converting Video";
                                    pptVideo = new PptVideo();
                                    pptVideo = GetVideoProperties(ppShape);

                                    if (null != pptVideo)
                                        m_objects.Add(pptVideo);
                                }
                                if (ppShape.MediaType == PpMediaType.ppMediaTypeSound)
                                {
                                    m_statusMessage = "Converting Audio";
                                    pptAudio = new PptAudio();
                                    pptAudio = GetAudioProperties(ppShape);

                                    if (null != pptAudio)
                                        m_objects.Add(pptAudio);
                                }
                            }

                            // Check for TextFrame
                            if (ppShape.HasTextFrame == MsoTriState.msoTrue)
                            {
                                textFrame = ppShape.TextFrame;

                                if (textFrame.TextRange.Text.Length > 0)
                                {
                                    m_statusMessage = "Converting Text";
                                    pptText = new PptText();
                                    pptText = GetFontProperties(ppShape);

                                    if (null != pptText)
                                        m_objects.Add(pptText);
                                }
                            }

                            // Image
                            if (ppShape.Type != MsoShapeType.msoPlaceholder ||
                                ppShape.AutoShapeType == MsoAutoShapeType.msoShapeMixed)
                            {
                                if (ppShape.Type != MsoShapeType.msoMedia &&
                                    ppShape.Type != MsoShapeType.msoTextBox)
                                {
                                    m_statusMessage = "Converting Image";

                                    // The text of an auto shape is converted separately
                                    if (ppShape.Type == MsoShapeType.msoAutoShape)
                                    {
                                        ppShape.TextFrame.TextRange.Text = "";
                                    }

                                    pptImage = new PptImage();
                                    pptImage = GetImageProperties(ppShape, ppSlide.SlideNumber);

                                    if (null != pptImage)
                                        m_objects.Add(pptImage);
                                }
                            }
                        }

                        // The page is built before this slide's objects move into m_allElements,
                        // so the background lookup only ever compares against earlier slides.
                        story.AddPage(CreatePage(ppSlide, m_objects));

                        // Transfers the slide's objects to the run-wide list and clears the buffer
                        // for the next slide.
                        if (null != m_objects)
                        {
                            foreach (IPowerPointType item in m_objects)
                            {
                                m_allElements.Add(item);
                            }
                            m_objects.Clear();
                        }

                        // Integer percentage using the value of ppId before the increment. With
                        // three requested slides the reports are 33, 66 and 100.
                        m_progress = 100 * ppId++ / slides.Count;
                        OnProgressChanged(new ProgressChangedEventArgs(m_progress, null));
                    }
                }

                // Set without raising ProgressChanged, so the last event a listener sees may be
                // below 100 when numbers were skipped or the run was canceled.
                m_progress = 100;
                // "OK" is written only when no shape added a failure line during the run.
                if (Report.Trim().Length == 0)
                {
                    Report = "OK";
                }

                // Story name is the file name without extension, e.g. "Deck" for
                // "C:\\in\\Deck.ppt".
                story.Name = Path.GetFileNameWithoutExtension(_fileName);
            }
            catch
            {
                // Rethrows unchanged; the finally block still releases PowerPoint before the
                // exception propagates.
                throw;
            }
            finally
            {
                // Always runs, so PowerPoint is closed whether the conversion succeeded, was
                // canceled or threw.
                Dispose();
            }

            return story;
        }
        #endregion



        /// <summary>
        /// Converts text with different styles applied to different parts of text.
        /// </summary>
        /// <param name="shape">Powerpoint shape.</param>
        /// <returns>ArrayList containing PptText objects.</returns>
        private ArrayList GetWords(Shape shape)
        {
            // Splits a shape's text into runs at characters where the formatting differs from the
            // next character. It works on 1-based character positions, with sIndex marking the
            // start of the current run.
            ArrayList pptTextList = new ArrayList();
            PptText pptText = new PptText();
            MsoTriState underline1 = MsoTriState.msoFalse;
            MsoTriState underline2 = MsoTriState.msoFalse;
            int color1 = 0;
            int color2 = 0;
            float size1 = 0;
            float size2 = 0;
            string font1 = null;
            string font2 = null;
            MsoTriState bold1 = MsoTriState.msoFalse;
            MsoTriState bold2 = MsoTriState.msoFalse;
            MsoTriState italic1 = MsoTriState.msoFalse;
            MsoTriState italic2 = MsoTriState.msoFalse;
            int sIndex = 1;
            int x = 0;
            TextRange character1 = null;
            TextRange character2 = null;
            TextRange txtRange = null;

            // Uses the trimmed length, so trailing whitespace and paragraph marks are not walked.
            int textLength = shape.TextFrame.TextRange.Text.Trim().Length;

            for (int i = 1; i <= textLength; i++)
            {
                character1 = shape.TextFrame.TextRange.Characters(i, 1);
                // Reads the character after position i so the pair of formatting values can be
                // compared.
                character2 = shape.TextFrame.TextRange.Characters(i + 1, 1);
                font1 = character1.Font.Name;
                size1 = character1.Font.Size;
                color1 = character1.Font.Color.RGB;
                underline1 = character1.Font.Underline;
                bold1 = character1.Font.Bold;
                italic1 = character1.Font.Italic;
                font2 = character2.Font.Name;
                size2 = character2.Font.Size;
                color2 = character2.Font.Color.RGB;
                underline2 = character2.Font.Underline;
                bold2 = character2.Font.Bold;
                italic2 = character2.Font.Italic;

                // A run closes when this condition holds; i == textLength ensures the final run is
                // always emitted.
                if ((font1 != null && font2 != null)
                     || (size1 != size2
                     || color1 != color2
                     || underline1 != underline2
                     || bold1 != bold2
                     || italic1 != italic2
                     || i == textLength)
                    )
                {
                    // Takes the characters from the run start through i, e.g. sIndex 1 and i 4
                    // give Characters(1, 4).
                    txtRange = shape.TextFrame.TextRange.Characters(sIndex, i - sIndex + 1);
                    pptText.Bold = txtRange.Font.Bold == MsoTriState.msoTrue ? true : false;
                    pptText.Font = txtRange.Font.Name;
                    pptText.Underline = txtRange.Font.Underline == MsoTriState.msoTrue ? true : false;
                    pptText.Italic = txtRange.Font.Italic == MsoTriState.msoTrue ? true : false;
                    pptText.Size = (int)txtRange.Font.Size;
                    pptText.Paragraph = txtRange.Text;
                    // Size / 40 is integer division: 10 characters at size 80 give a width of 20,
                    // and sizes below 40 give 0.
                    pptText.Width = txtRange.Text.Length * (pptText.Size / 40);
                    pptText.Height = (int)shape.Height;

                    // The first run starts at the shape's left edge; later runs start at
                    // shape.Left plus the width of the previous run.
                    if (x == 0)
                    {
                        pptText.X = (int)shape.Left;
                    }
                    else
                    {
                        pptText.X = x;
                    }

                    pptText.Y = (int)shape.Top;
                    x = (int)(shape.Left + pptText.Width);

                    pptTextList.Add(pptText);
                    // The next run begins with the character after the one that closed this run.
                    sIndex = i + 1;
                }
            }

            return pptTextList;
        }


        /// <summary>
        /// Converts font information to be applied on the story.
        /// </summary>
        /// <param name="shape">Powerpoint shape.</param>
        /// <returns>PptText object containing font information.</returns>
        private PptText GetFontProperties(Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            // Reads formatting for the whole text range at once. Where a property varies inside
            // the range PowerPoint reports a mixed value, which does not equal msoTrue, so such
            // flags become false.
            PptText pptText = null;
            TextRange txtRange = shape.TextFrame.TextRange;

            try
            {
                pptText = new PptText();
                pptText.Font = txtRange.Font.Name;
                pptText.Bold = txtRange.Font.Bold == MsoTriState.msoTrue;
                pptText.Underline = txtRange.Font.Underline == MsoTriState.msoTrue;
                pptText.Italic = txtRange.Font.Italic == MsoTriState.msoTrue;
                pptText.Size = (int)txtRange.Font.Size;

                // The story has 3 alignment settings while powerpoint has more
                if ((int)txtRange.ParagraphFormat.Alignment > 3 ||
                    txtRange.ParagraphFormat.Alignment == PpParagraphAlignment.ppAlignmentMixed)
                {
                    // Set align as left if powerpoint has a different setting
                    pptText.Alignment = "0";
                }
                else
                {
                    // Set align according to powerpoint settings 0,1,2
                    pptText.Alignment = ((int)txtRange.ParagraphFormat.Alignment - 1).ToString();
                }

                // Get the bullet lists. paragraphs are made up with \r character.
                if (txtRange.ParagraphFormat.Bullet.Visible != MsoTriState.msoFalse)
                {
                    string defaultBullet = "• ";
                    // PowerPoint ends paragraphs with \r, so each element is one paragraph's text
                    // without its mark.
                    string[] parTexts = txtRange.Text.Split('\r');
                    StringBuilder bulletBuilder = new StringBuilder();
                    int startCharacter = 1;

                    foreach (string text in parTexts)
                    {
                        // In order to get paragraph's bullet lenght is + 1,
                        // we are taking \r into account because of parCount.
                        TextRange bullettedText = txtRange.Characters(startCharacter, text.Length + 1);

                        // Check if bullet is at 1st or not at all
                        for (int j = 1; j < bullettedText.IndentLevel; j++)
                        {
                            bulletBuilder.Append("\t");
                        }

                        // Empty paragraphs get no bullet, even when bullets are enabled for them.
                        if (bullettedText.ParagraphFormat.Bullet.Visible == MsoTriState.msoTrue &&
                            text.Length > 0)
                        {
                            // Check if bullet is a digit
                            if (bullettedText.ParagraphFormat.Bullet.Type == PpBulletType.ppBulletNumbered)
                            {
                                // Numbered bullets are rendered as text with this paragraph's own
                                // sequence number, e.g. style and 3 give "C) " or "3. ".
                                bulletBuilder.Append(GetBullet(bullettedText.ParagraphFormat.Bullet.Style,
                                    bullettedText.ParagraphFormat.Bullet.Number));
                            }
                            //Bullet is a symbol so find the symbol
                            else
                            {
                                // Every symbol bullet, whatever its glyph, becomes this fixed
                                // bullet and space.
                                bulletBuilder.Append(defaultBullet);
                            }
                        }

                        bulletBuilder.Append(text + "\r");
                        // Advances past the paragraph text and its \r so the next Characters call
                        // starts at the next paragraph.
                        startCharacter += text.Length + 1;
                    }

                    // Remove the last \r character
                    bulletBuilder.Remove(bulletBuilder.Length - 1, 1);
                    pptText.Paragraph = bulletBuilder.ToString();
                }
                else
                {
                    pptText.Paragraph = txtRange.Text;
                }

                // Converts PowerPoint's RGB integer to a drawing color for the story font.
                pptText.Color = UIUtils.ColorFromRGB(txtRange.Font.Color.RGB);
                pptText.Height = (int)shape.Height;
                pptText.Width = (int)shape.Width;
                pptText.X = (int)shape.Left;
                pptText.Y = (int)shape.Top;
                // The shape's z-order becomes the layer used when CreatePage adds the component.
                pptText.Z = shape.ZOrderPosition;

            }
            catch
            {
                // Any failure reading the shape records a line naming the shape and returns null,
                // so GetStory adds nothing for it.
                StringBuilder sbReport = new StringBuilder();

                if (!string.IsNullOrEmpty(Report))
                {
                    sbReport.AppendLine();
                }

                sbReport.Append(Report);
                sbReport.AppendFormat("Text {0} can't be converted.", shape.Name);
                sbReport.AppendLine();

                Report = sbReport.ToString();
                sbReport = null;
                pptText = null;
            }

            return pptText;
        }

        /// <summary>
        /// Converts the bullet styles.
        /// </summary>
        /// <param name="style">Desired bullet style.</param>
        /// <param name="number">Number of sequence for bullet numbering styles.</param>
        /// <returns></returns>
        private string GetBullet(PpNumberedBulletStyle style, int number)
        {
            // Maps PowerPoint's numbered styles to text prefixes. Letters are computed as a
            // character code offset, so 64 plus 1 gives 'A' and 96 plus 3 gives 'c'. Numbers past
            // 26 leave the letter range, e.g. 27 gives '['.
            if (style == PpNumberedBulletStyle.ppBulletAlphaUCParenRight)
            {
                //  1) A, B, C... Alphabet (capital), ) "A) " 
                return string.Format("{0}) ", Convert.ToChar(64 + number));
            }
            else if (style == PpNumberedBulletStyle.ppBulletAlphaUCPeriod)
            {
                //  2) A, B, C... Alphabet (capital), . "A. "
                return string.Format("{0}. ", Convert.ToChar(64 + number));
            }
            else if (style == PpNumberedBulletStyle.ppBulletAlphaLCParenRight)
            {
                //  3) a, b, c... Alphabet (small), ) "a)"
                return string.Format("{0}) ", Convert.ToChar(96 + number));
            }
            else if (style == PpNumberedBulletStyle.ppBulletAlphaLCPeriod)
            {
                //  4) a, b, c... Alphabet (small), . "a. "
                return string.Format("{0}. ", Convert.ToChar(96 + number));
            }
            else if (style == PpNumberedBulletStyle.ppBulletRomanUCPeriod)
            {
                //  5) I, II, III... Roman (capital), . "I. "
                return string.Format("{0}. ", StringUtils.ConvertToRoman(number));
            }
            else if (style == PpNumberedBulletStyle.ppBulletRomanLCPeriod)
            {
                //  6) i, ii, iii... Roman(small), . "i. "
                return string.Format("{0}. ", StringUtils.ConvertToRoman(number).ToLower());
            }
            else if (style == PpNumberedBulletStyle.ppBulletRomanUCParenRight)
            {
                //  7) I, II, III... Roman (capital), ) "I)"
                return string.Format("{0}) ", StringUtils.ConvertToRoman(number));
            }
            else if (style == PpNumberedBulletStyle.ppBulletRomanLCParenRight)
            {
                //  8) i, ii, iii... Roman (small), ) "i)"
                return string.Format("{0}) ", StringUtils.ConvertToRoman(number).ToLower());
            }
            else if (style == PpNumberedBulletStyle.ppBulletArabicParenRight)
            {
                // 1) 2) 3)... Numbered-Paren, ) "1)"
                return string.Format("{0}) ", number);
            }
            else
            {
                // Every style not listed above, plain Arabic with a period among them, ends up as
                // the number and a period, e.g. "3. ".
                return string.Format("{0}. ", number);
            }
        }

        /// <summary>
        /// Converts the Audio media files into the format that flash player can play.
        /// </summary>
        /// <param name="shape">Powerpoint shape.</param>
        /// <returns>Pptaudio which contains the audio data.</returns>
        private PptAudio GetAudioProperties(Shape shape)
        {
            // Media is read from its linked source path. Path first holds the source so ExportTo
            // can read it, then is replaced by the exported file in the temp folder.
            PptAudio pptAudio = new PptAudio();

            try
            {
                pptAudio.Path = shape.LinkFormat.SourceFullName;
                pptAudio.FileName = Path.GetFileNameWithoutExtension(shape.LinkFormat.SourceFullName);
                pptAudio.Path = ExportTo(pptAudio);
            }
            catch
            {
                // Any exception from reading the link, the missing source file or conversion lands
                // here; the shape gets a report line and is skipped.
                Report = Report + "Audio " +
                    pptAudio.FileName +
                    " can't be converted." +
                    System.Environment.NewLine;
                pptAudio = null;
            }

            return pptAudio;
        }

        /// <summary>
        /// Converts the Video media files into the format that flash player can play.
        /// </summary>
        /// <param name="shape">Powerpoint shape.</param>
        /// <returns>PptVideo which contains the video data</returns>
        private PptVideo GetVideoProperties(Shape shape)
        {
            // Same flow as audio, but the shape's position, size and z-order are also captured for
            // placement on the page.
            PptVideo pptVideo = null;

            try
            {
                pptVideo = new PptVideo();
                pptVideo = new PptVideo();
                pptVideo.Path = shape.LinkFormat.SourceFullName;
                pptVideo.FileName = Path.GetFileNameWithoutExtension(shape.LinkFormat.SourceFullName);
                pptVideo.X = (int)shape.Left;
                pptVideo.Y = (int)shape.Top;
                pptVideo.Z = shape.ZOrderPosition;
                pptVideo.Width = (int)shape.Width;
                pptVideo.Height = (int)shape.Height;
                // Export runs last, after the geometry has been read, and its result replaces the
                // source path.
                pptVideo.Path = ExportTo(pptVideo);

            }
            catch
            {
                // A failure records the file name read so far and returns null so GetStory skips
                // the video.
                Report = Report + "Video " +
                    pptVideo.FileName +
                    " can't be converted." +
                    System.Environment.NewLine;
                pptVideo = null;
            }

            return pptVideo;
        }


        /// <summary>
        /// Exports media files (audio,video).
        /// </summary>
        /// <param name="exportObject">Media to export.</param>
        /// <returns>Path of the exported file.</returns>
        private string ExportTo(PptMedia exportObject)
        {
            // Copies or converts a media file into the temp folder. The target extension comes
            // from ConvertTo; only "mp3" and "flv" are handled. A missing source, failed
            // conversion or other target throws, and the caller turns that into a report line.
            if (!File.Exists(exportObject.Path))
            {
                throw new Exception();
            }

            // Output is named from the base file name and target format, e.g. "clip" with "mp3"
            // becomes "clip.mp3" in m_tempDir.
            string compiledFile = Path.Combine(m_tempDir, string.Format("{0}.{1}", exportObject.FileName, exportObject.ConvertTo));

            if (exportObject.ConvertTo == "mp3")
            {
                // A source already in the target format is copied, overwriting any earlier file of
                // that name; anything else goes through AVTools.
                if (exportObject.Path.EndsWith(".mp3", StringComparison.CurrentCultureIgnoreCase))
                    File.Copy(exportObject.Path, compiledFile, true);
                else
                {
                    // m_canceled goes by reference, so the converter sees the current cancel flag;
                    // a false return is treated as failure.
                    if (!AVTools.ConvertToMP3(exportObject.Path, compiledFile, ref m_canceled))
                    {
                        throw new Exception();
                    }
                }
            }
            else if (exportObject.ConvertTo == "flv")
            {
                if (exportObject.Path.EndsWith(".flv", StringComparison.CurrentCultureIgnoreCase))
                    File.Copy(exportObject.Path, compiledFile, true);
                else
                {
                    if (!AVTools.ConvertToFLV(exportObject.Path, compiledFile, ref m_canceled))
                    {
                        throw new Exception();
                    }
                }
            }
            else
            {
                throw new Exception();
            }

            return compiledFile;
        }

        /// <summary>
        /// Creates a page for the story.
        /// </summary>
        /// <param name="Slide">Powerpoint slide to convert.</param>
        /// <param name="slideObjects">All the objects in the slide.</param>
        /// <returns>A story page.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private Page CreatePage(Slide Slide, List<IPowerPointType> slideObjects)
        {
            // Create a new page
            Page page = new Page();

            // The page takes the title placeholder's text; an error reading it is ignored and the
            // fallback name "Slide n" is used.
            if (Slide.Shapes.HasTitle == MsoTriState.msoTrue)
            {
                try
                {
                    page.Name = Slide.Shapes.Title.TextFrame.TextRange.Text;
                }
                catch
                {
                }
            }
            if (string.IsNullOrEmpty(page.Name))
            {
                page.Name = "Slide " + Slide.SlideNumber;
            }

            try
            {
                // Notes text is read from a different shape index depending on the PowerPoint
                // version, then passed through the rich text box to store RTF. Any error leaves
                // the page without notes.
                if (m_powerPointApplication.Version == "11.0")
                {
                    RText.Text = Slide.NotesPage.Shapes.Range(2).TextFrame.TextRange.Text;
                    page.Notes = RText.Rtf;
                }
                else
                {
                    RText.Text = Slide.NotesPage.Shapes.Range(3).TextFrame.TextRange.Text;
                    page.Notes = RText.Rtf;
                }
            }
            catch
            {
                // In some cases the notes page is null.
            }

            // Dispatches on the concrete type: text, audio, image, video and background; any other
            // entry adds nothing.
            foreach (IPowerPointType ppType in slideObjects)
            {
                //Create the objects of the page (Text objects, Sound objects, Image objects...)
                //Check type
                PptText pptText = ppType as PptText;
                if (null != pptText)
                {
                    PptText text = pptText;
                    Belnotro.StoryBuilder.Model.Components.Text newText = new Belnotro.StoryBuilder.Model.Components.Text();
                    newText.AutoSize = false;
                    newText.Font.Color = text.Color;
                    newText.Font.FontFamily = text.Font;
                    // A size below 1, as a mixed size may report, falls back to 25 before scaling.
                    if (text.Size < 1)
                    {
                        // Set to default text size
                        text.Size = 25;
                    }
                    // Truncating cast: size 18 at scale 1.111 gives 19.99, stored as 19.
                    newText.Font.Size = (int)(text.Size * m_scale);
                    // Enum.Parse accepts the numeric strings "0", "1" or "2" produced by
                    // GetFontProperties and maps them to the FontAlignment with that value.
                    newText.Font.Alignment =
                        (FontAlignment)Enum.Parse(
                        typeof(FontAlignment),
                        text.Alignment,
                        true);
                    newText.Font.Bold = text.Bold;
                    newText.Font.Italic = text.Italic;
                    newText.Font.Underline = text.Underline;
                    // PowerPoint marks soft line breaks with a vertical tab; these become \r in
                    // the story text.
                    newText.Content = text.Paragraph.Replace('\v', '\r');
                    newText.MaxWidth = text.Width;

                    // Hack for text not found in Belnotro fonts. Belnotro font renderer
                    // creates smaller text width that powerpoint default fonts. So we 
                    // add an eighth of the width. (MaxWidth does not affect text height, therefore safe to add here)
                    if (!MFont.Fonts.Contains(text.Font))
                    {
                        newText.MaxWidth += text.Width / 8;

                        if (newText.Font.Alignment == FontAlignment.Center)
                        {
                            text.X -= (int)(newText.MaxWidth - text.Width) / 2;
                        }
                        else if (newText.Font.Alignment == FontAlignment.Right)
                        {
                            text.X -= (int)(newText.MaxWidth - text.Width);
                        }
                    }

                    // After measuring, the component keeps at least the original shape size, so
                    // text boxes never shrink below the PowerPoint frame.
                    newText.UpdateSize();

                    newText.Width = Math.Max(newText.Width, text.Width);

                    newText.Height = Math.Max(newText.Height, text.Height);

                    //Update position
                    if (m_scale == 1)
                        newText.Location = new System.Drawing.Point(text.X, text.Y);
                    else
                    {
                        Rectangle newSize = UIUtils.ScaleAndPosition(
                                new Rectangle(text.X, text.Y, newText.Width, newText.Height), m_scale);
                        newText.Location = newSize.Location;
                        newText.Size = newSize.Size;
                    }

                    //Add the text
                    page.AddComponent(newText, text.Z);
                }

                else
                {
                    //Check type
                    PptAudio pptAudio = ppType as PptAudio;
                    if (null != pptAudio)
                    {
                        // Audio gets no position or layer; it plays from time 0 of the page.
                        Audio newAudio = new Audio();
                        newAudio.File = pptAudio.Path;
                        newAudio.TimingEnabled = true;
                        newAudio.TimeIn = 0;
                        page.AddComponent(newAudio);
                    }
                    else
                    {
                        //Check type
                        PptImage pptImage = ppType as PptImage;
                        if (null != pptImage)
                        {
                            // Create a new Graphic
                            Graphic newGraphic = new Graphic();
                            newGraphic.File = pptImage.Path;
                            // Same scale handling as text, using the shape size captured at export
                            // rather than the rasterized image size.
                            if (m_scale == 1)
                            {
                                newGraphic.Location = new System.Drawing.Point(pptImage.X, pptImage.Y);
                                newGraphic.Size = new System.Drawing.Size(pptImage.Width, pptImage.Height);
                            }
                            else
                            {
                                Rectangle newSize = UIUtils.ScaleAndPosition(
                                    new Rectangle(pptImage.X, pptImage.Y, pptImage.Width, pptImage.Height), m_scale);
                                newGraphic.Location = newSize.Location;
                                newGraphic.Size = newSize.Size;
                            }
                            //Add object to Page
                            page.AddComponent(newGraphic, pptImage.Z);
                        }
                        else
                        {
                            //ppType as PptVideo
                            PptVideo pptVideo = ppType as PptVideo;
                            if (null != pptVideo)
                            {
                                // Create a new Video
                                Video newVideo = new Video();

                                newVideo.File = pptVideo.Path;
                                // Videos follow the same rule: copied directly at scale 1,
                                // otherwise scaled together with their position.
                                if (m_scale == 1)
                                {
                                    newVideo.Location = new System.Drawing.Point(pptVideo.X, pptVideo.Y);
                                    newVideo.Size = new System.Drawing.Size(pptVideo.Width, pptVideo.Height);
                                }
                                else
                                {
                                    Rectangle newSize = UIUtils.ScaleAndPosition(
                                        new Rectangle(pptVideo.X, pptVideo.Y, pptVideo.Width, pptVideo.Height), m_scale);
                                    newVideo.Location = newSize.Location;
                                    newVideo.Size = newSize.Size;
                                }

                                //Add object to Page
                                page.AddComponent(newVideo, pptVideo.Z);
                            }
                            else
                            {
                                //ppType as PptBackGround
                                PptBackGround pptBack = ppType as PptBackGround;
                                if (null != pptBack)
                                {
                                    // Create a new Graphic
                                    Graphic newBackground = new Graphic();

                                    // Backgrounds cover the whole 800 by 600 page and are not
                                    // scaled; the 4:3 check in the constructor makes 800 wide mean
                                    // 600 high.
                                    newBackground.File = pptBack.Path;
                                    newBackground.X = 0;
                                    newBackground.Y = 0;
                                    newBackground.Width = 800;
                                    newBackground.Height = 600;
                                    //Add object to Page
                                    page.AddComponent(newBackground, pptBack.Z);
                                }
                            }
                        }
                    }
                }
            }

            return page;
        }



        /// <summary>
        /// Checks the given font name if it is a valid story font.
        /// </summary>
        /// <param name="fontName"></param>
        /// <returns>True if the font going to be used is valid, else return false.</returns>
        private bool IsValidBelnotroFont(string fontName)
        {
            // Null or blank names are invalid; otherwise the name must match an entry of
            // MFont.Fonts exactly, case included.
            if (null == fontName || fontName.Trim().Length == 0)
            {
                return false;
            }

            foreach (string item in MFont.Fonts)
            {
                if (item == fontName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Exports the PPT shape as an images and sets the info
        /// </summary>
        /// <param name="shape">Power Point shape.</param>
        /// <param name="slideNumber">Number of the slide holding the shape.</param>
        /// <returns>Object containing extracted image data.</returns>
        private PptImage GetImageProperties(Shape shape, int slideNumber)
        {
            PptImage pptImage = new PptImage();

            try
            {
                // The file name joins the slide number and shape name, e.g. "Slide3-Picture
                // 2.png". Export renders at the slide's size relative to the slide.
                string imageFileName = Path.Combine(m_tempDir, string.Format("Slide{0}-{1}.png", slideNumber, shape.Name));
                shape.Export(imageFileName,
                    PpShapeFormat.ppShapeFormatPNG,
                    (int)m_powerPointPresentation.PageSetup.SlideWidth,
                    (int)m_powerPointPresentation.PageSetup.SlideHeight,
                    PpExportMode.ppRelativeToSlide);

                pptImage.Path = imageFileName;
                // Position, layer and size come from the shape in points; CreatePage scales them.
                pptImage.X = (int)shape.Left;
                pptImage.Y = (int)shape.Top;
                pptImage.Z = (int)shape.ZOrderPosition;
                // Desired width, not rasterized width
                pptImage.Width = (int)shape.Width;
                // Desired height, not recterized height
                pptImage.Height = (int)shape.Height;
            }
            catch
            {
                // Failure records a line naming the shape and returns null so the image is
                // skipped.
                Report = Report + "Image" +
                    shape.Name.ToString() +
                    " can't be converted." +
                    System.Environment.NewLine;
                pptImage = null;
            }
            return pptImage;
        }

        /// <summary>
        /// Converts Background Image
        /// </summary>
        /// <param name="PptSlide">Power Point slide.</param>
        /// <returns>Object containing extracted image data.</returns>
        private PptBackGround GetBackGroundProperties(Slide PptSlide)
        {
            // Produces an image of the slide's background, or null when there is nothing to show:
            // a white solid fill, an invisible fill, or an image that is entirely white. Whether
            // the master's or the slide's own background is used depends on
            // FollowMasterBackground.
            PptBackGround pptBack = null;

            pptBack = new PptBackGround();


            if (PptSlide.FollowMasterBackground == MsoTriState.msoTrue)
            {
                string imageFileName = Path.Combine(m_tempDir, string.Format("Background-{0}.jpg", PptSlide.SlideNumber));

                // For version 11.0 the master background is exported directly as a JPG at slide
                // size.
                if (m_powerPointApplication.Version == "11.0")
                    m_powerPointPresentation.SlideMaster.Background[1].Export(imageFileName,
                        PpShapeFormat.ppShapeFormatJPG,
                        (int)m_powerPointPresentation.PageSetup.SlideWidth,
                        (int)m_powerPointPresentation.PageSetup.SlideHeight,
                        PpExportMode.ppRelativeToSlide);

                else //2007 version
                {
                    // Otherwise the fill is painted into a bitmap, the master's first shape is
                    // exported and drawn on top, and the combined PNG replaces the export.
                    if (m_powerPointPresentation.SlideMaster.Background.Fill.Visible == MsoTriState.msoTrue)
                    {
                        imageFileName = Path.Combine(m_tempDir, string.Format("Background-{0}.png", PptSlide.SlideNumber));
                        Rectangle bgRectangle = new Rectangle(0, 0, (int)m_powerPointPresentation.PageSetup.SlideWidth, (int)m_powerPointPresentation.PageSetup.SlideHeight);
                        Bitmap bgBitmap = new Bitmap(bgRectangle.Width, bgRectangle.Height);
                        Graphics bgGraphics = Graphics.FromImage(bgBitmap);
                        Brush bgBrush;
                        if (m_powerPointPresentation.SlideMaster.Background.Fill.Type == MsoFillType.msoFillSolid)
                        {
                            // 16777215 is 0xFFFFFF, white; a white solid fill counts as no
                            // background.
                            if (m_powerPointPresentation.SlideMaster.Background.Fill.ForeColor.RGB != 16777215)
                            {
                                bgBrush = new SolidBrush(ColorTranslator.FromWin32(m_powerPointPresentation.SlideMaster.Background.Fill.ForeColor.RGB));
                            }
                            else { return null; }//if whole background is white that means there is no background.
                        }
                        else
                        {
                            // PowerPoint's vertical gradient style maps to a horizontal
                            // LinearGradientMode; every other style is drawn vertically with the
                            // fore and back colors only.
                            LinearGradientMode gradMode = LinearGradientMode.Vertical; ;
                            if (m_powerPointPresentation.SlideMaster.Background.Fill.GradientStyle == MsoGradientStyle.msoGradientVertical)
                            {
                                gradMode = LinearGradientMode.Horizontal;
                            }
                            Color col1 = ColorTranslator.FromWin32(m_powerPointPresentation.SlideMaster.Background.Fill.ForeColor.RGB);
                            Color col2 = ColorTranslator.FromWin32(m_powerPointPresentation.SlideMaster.Background.Fill.BackColor.RGB);
                            bgBrush = new LinearGradientBrush(bgRectangle, col1, col2, gradMode);
                        }
                        bgGraphics.FillRectangle(bgBrush, bgRectangle);
                        //Export Slide Masters first background overriding other shapes
                        m_powerPointPresentation.SlideMaster.Shapes[1].Export(imageFileName, PpShapeFormat.ppShapeFormatPNG, (int)m_powerPointPresentation.PageSetup.SlideWidth,
                            (int)m_powerPointPresentation.PageSetup.SlideHeight, PpExportMode.ppRelativeToSlide);
                        // The file is read inside a using block so it is closed again before
                        // bgBitmap.Save overwrites the same path.
                        using (FileStream f3 = File.OpenRead(imageFileName))
                        {
                            bgGraphics.DrawImageUnscaled(Image.FromStream(f3), 0, 0);
                        }
                        bgBitmap.Save(imageFileName, ImageFormat.Png); //save the combined image. 
                    }
                    else { return null; }
                }
                // From here the image file exists for both version branches.
                pptBack.Path = imageFileName;

                // An exported image that is entirely white is treated as no background.
                if (UIUtils.IsSolidColorBitmap(new Bitmap(pptBack.Path), Color.White)) return null;

                // Compares file contents with backgrounds from earlier slides. On a match the
                // earlier path is reused, so pages with the same background point at one file.
                if (m_allElements != null)
                {
                    PptBackGround pptBack2 = null;
                    foreach (object item in m_allElements)
                    {
                        pptBack2 = item as PptBackGround;

                        if (null != pptBack2 &&
                            Belnotro.Utils.Files.FileUtil.FilesEqual(pptBack2.Path, pptBack.Path))
                        {
                            pptBack.Path = pptBack2.Path;
                            break;
                        }
                    }
                }
            }
            else//slide background not fallowing master
            {
                // Same steps as the master branch, but the fill comes from the slide's own
                // background.
                string imageFileName = Path.Combine(m_tempDir, string.Format("Background-{0}.jpg", PptSlide.SlideNumber));

                if (m_powerPointApplication.Version == "11.0")
                    PptSlide.Background[1].Export(imageFileName,
                        PpShapeFormat.ppShapeFormatJPG,
                        (int)m_powerPointPresentation.PageSetup.SlideWidth,
                        (int)m_powerPointPresentation.PageSetup.SlideHeight,
                        PpExportMode.ppRelativeToSlide);

                else //2007 version
                {
                    // Only a visible fill produces an image; otherwise the slide has no background
                    // entry.
                    if (PptSlide.Background.Fill.Visible == MsoTriState.msoTrue)
                    {
                        imageFileName = Path.Combine(m_tempDir, string.Format("Background-{0}.png", PptSlide.SlideNumber));
                        Rectangle bgRectangle = new Rectangle(0, 0, (int)m_powerPointPresentation.PageSetup.SlideWidth, (int)m_powerPointPresentation.PageSetup.SlideHeight);
                        Bitmap bgBitmap = new Bitmap(bgRectangle.Width, bgRectangle.Height);
                        Graphics bgGraphics = Graphics.FromImage(bgBitmap);
                        Brush bgBrush;
                        if (PptSlide.Background.Fill.Type == MsoFillType.msoFillSolid)
                        {
                            // A white solid fill, 0xFFFFFF, again means no background.
                            if (PptSlide.Background.Fill.ForeColor.RGB != 16777215)
                            {
                                bgBrush = new SolidBrush(ColorTranslator.FromWin32(PptSlide.Background.Fill.ForeColor.RGB));
                            }
                            else { return null; }//if whole background is white that means there is no background.
                        }
                        else
                        {
                            // Same gradient mapping as for the master: vertical in PowerPoint
                            // becomes horizontal here.
                            LinearGradientMode gradMode = LinearGradientMode.Vertical;
                            if (PptSlide.Background.Fill.GradientStyle == MsoGradientStyle.msoGradientVertical)
                            {
                                gradMode = LinearGradientMode.Horizontal;
                            }
                            Color col1 = ColorTranslator.FromWin32(PptSlide.Background.Fill.ForeColor.RGB);
                            Color col2 = ColorTranslator.FromWin32(PptSlide.Background.Fill.BackColor.RGB);
                            bgBrush = new LinearGradientBrush(bgRectangle, col1, col2, gradMode);
                        }
                        bgGraphics.FillRectangle(bgBrush, bgRectangle);

                        // The overlay drawn on top of the fill still comes from the slide master's
                        // first shape, exported at the bitmap's size.
                        m_powerPointPresentation.SlideMaster.Shapes[1].Export(imageFileName, PpShapeFormat.ppShapeFormatPNG, bgRectangle.Width,
                                bgRectangle.Height, PpExportMode.ppRelativeToSlide);
                        // Closed before the save below writes the combined PNG to the same path.
                        using (FileStream f3 = File.OpenRead(imageFileName))
                        {
                            bgGraphics.DrawImageUnscaled(Image.FromStream(f3), 0, 0);
                        }
                        bgBitmap.Save(imageFileName, ImageFormat.Png); //save the combined image. 
                    }
                    else { return null; }
                }
                pptBack.Path = imageFileName;

                // All-white results are dropped, and then earlier identical backgrounds are reused
                // as in the master branch.
                if (UIUtils.IsSolidColorBitmap(new Bitmap(pptBack.Path), Color.White)) return null;
                if (m_allElements != null)
                {
                    PptBackGround pptBack2 = null;
                    foreach (object item in m_allElements)
                    {
                        pptBack2 = item as PptBackGround;

                        if (null != pptBack2 &&
                            Belnotro.Utils.Files.FileUtil.FilesEqual(pptBack2.Path, pptBack.Path))
                        {
                            pptBack.Path = pptBack2.Path;
                            break;
                        }
                    }
                }
            }

            // Only reached with pptBack.Path set to an existing image file.
            return pptBack;
        }

        #region IDisposable members

        /// <summary>
        /// Marks the instance disposed before releasing anything, so GetStory refuses further use
        /// even if the COM cleanup throws.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;

            // COM errors while closing or quitting are swallowed so cleanup always reaches the
            // code below.
            try
            {
                if (null != m_powerPointPresentation)
                {
                    m_powerPointPresentation.Close();
                }

                // PowerPoint is quit only when it is not visible, so an instance shown on screen
                // is left running.
                if (null != m_powerPointApplication &&
                    MsoTriState.msoFalse == m_powerPointApplication.Visible)
                {
                    m_powerPointApplication.Quit();
                }
            }
            catch
            {
            }

            // References are cleared even when Close or Quit failed, so a repeated call does not
            // touch the COM objects again.
            m_powerPointPresentation = null;
            m_powerPointApplication = null;

            // Releases the hidden rich text box used for notes conversion.
            if (null != RText)
            {
                RText.Dispose();
            }

        }

        #endregion
    }
    #endregion
}
