/*
 * Converts a PowerPoint file into Belnotro pages through a modal dialog. The constructor checks
 * the file, prepares a temporary folder, opens the converter and reads the slide count, turning
 * any failure into a user-facing message. The Convert button starts a BackgroundWorker that runs
 * StartConvert off the UI thread. StartConvert parses the slide selection, asks the converter for
 * a story, builds one MeasureFacade per page and hands the list to CreatePages, which runs on the
 * UI thread. The _canceled flag is shared between UI handlers and the worker, and Start reports
 * the outcome only after the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Application;
using Belnotro.PowerPointConverter;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Main.View.ProjectView
{
    public partial class PPTConverterForm : global::Belnotro.UIComponents.View.CustomControls.FBForm
    {
        /// <summary>
        /// Throws ArgumentNullException or FileNotFoundException before any controls exist. The
        /// converter is opened before InitializeComponent, so an unreadable file fails without
        /// building the form.
        /// </summary>
        public PPTConverterForm(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("PowerPoint File Not found.", filename);
            }

            _fileName = filename;
            // The folder sits under the application's temporary directory and is deleted
            // recursively at the end of StartConvert.
            _tempDir = Path.Combine(FileManager.Current.TemporaryDirectory, "PPTConvertFiles");
            if (!Directory.Exists(_tempDir))
            {
                Directory.CreateDirectory(_tempDir);
            }

            try
            {
                _pptConverter = new PowerPointConverter.Converter(_fileName, _tempDir);
                // Both counts start at the full slide count. StartConvert later replaces
                // _selectedSlides with the number of slides actually chosen, which becomes the
                // divisor for page progress.
                _selectedSlides = _slideCount = _pptConverter.SlideCount;
                _pptConverter.ProgressChanged += _pptConverter_ProgressChanged;
            }
            catch (Exception exp)
            {
                string message = null;

                // An IOException maps to a corrupt-file message. A NotSupportedException maps by
                // its exact message text, compared case-insensitively: "Version" means an
                // unsupported format and "AspectRatio" means the slides are not 4x3.
                if (exp is IOException)
                {
                    message = "We’re sorry, but Belnotro cannot read your Microsoft PowerPoint file.\r\n" +
                        "The file may be corrupt.";
                }
                else if (exp is NotSupportedException)
                {
                    if (exp.Message.Equals("Version", StringComparison.CurrentCultureIgnoreCase))
                    {
                        message = "Belnotro imports the 2003 and 2007 versions of Microsoft PowerPoint.\r\n" +
                            "It appears that your PowerPoint was not built in one of these.\r\n" +
                            "Please try again with a supported version of PowerPoint.";
                    }
                    else if (exp.Message.Equals("AspectRatio", StringComparison.CurrentCultureIgnoreCase))
                    {
                        message = "Belnotro imports Microsoft PowerPoint presentations built with a 4x3 aspect ratio.\r\n" +
                            "It appears that your PowerPoint was built with a different aspect ratio.\r\n" +
                            "Please adjust your presentation’s aspect ratio to 4x3, and then try again.";
                    }
                }
                else
                {
                    // Any other exception whose message mentions ActiveX gets a hint to install
                    // PowerPoint. These are also written to the console.
                    if (exp.Message.Contains("ActiveX"))
                    {
                        message = "Sorry, but we’ve encountered a problem while converting your PowerPoint.\r\n" +
                            "Please ensure that you have Microsoft PowerPoint 2003 or 2007 installed, and then try again.";
                    }
                    else
                    {
                        message = "Sorry, but we’ve encountered a problem while converting your PowerPoint.\r\n" +
                            "Please try again.";
                    }
                    Console.WriteLine(exp.Message + "\r\n" + exp.StackTrace);
                }

                // The original exception is kept as the inner exception, so the caller gets the
                // friendly text without losing the cause.
                throw new Exception(message, exp);
            }

            // Cached delegates let CreatePages, UpdateProgress and EnableControl re-invoke
            // themselves on the UI thread when called from the worker.
            _cpd = new CreatePagesDelegate(CreatePages);
            _upd = new UpdateProgressDelegate(UpdateProgress);
            _ecd = new EnableControlDelegate(EnableControl);
            InitializeComponent();
            // Set after InitializeComponent because the label does not exist before it.
            slideCountLabel.Text = "Count: " + _slideCount;
        }

        /// <summary>
        /// Runs on the worker thread. StartConvert catches its own exceptions into _exp, so the
        /// worker always completes normally and RunWorkerCompleted closes the form.
        /// </summary>
        void _bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            StartConvert();
        }

        delegate void CreatePagesDelegate(List<MeasureFacade> pages);
        /// <summary>
        /// Control.Invoke is synchronous, so the worker waits here until the measures are added
        /// through StoryEditService and the page editor has focus.
        /// </summary>
        void CreatePages(List<MeasureFacade> pages)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(_cpd, new object[] { pages });
                return;
            }

            StoryEditService.CreateNewMeasures(pages);
            DesignCenter.View.DesignControl.Manager.PageEditor.Focus();
        }

        delegate void UpdateProgressDelegate(int value);
        /// <summary>
        /// Checks the progress bar's own handle thread before setting Value, so the call works from
        /// the worker or the converter's event.
        /// </summary>
        void UpdateProgress(int value)
        {
            if (_porgressBar.InvokeRequired)
            {
                this.Invoke(_upd, new object[] { value });
                return;
            }

            _porgressBar.Value = value;
        }

        delegate void EnableControlDelegate(Control control, bool value);
        /// <summary>
        /// A null control is ignored.
        /// </summary>
        void EnableControl(Control control, bool value)
        {
            if (control != null)
            {
                if (control.InvokeRequired)
                {
                    this.Invoke(_ecd, new object[] { control, value });
                    return;
                }

                control.Enabled = value;
            }
        }

        /// <summary>
        /// ShowDialog blocks until the form closes. After that, a stored error takes priority over
        /// everything else. If the user canceled, no message is shown. A Report other than "OK"
        /// means some elements were not converted. An empty slide selection also reaches the
        /// completion message, since StartConvert returns without setting _exp.
        /// </summary>
        internal void Start(IWin32Window owner)
        {
            this.ShowDialog(owner);

            if (_exp != null)
            {
                string message = "Sorry, but we’ve encountered a problem while converting your PowerPoint. Please try again.";
                Console.WriteLine(_exp.Message + "\r\n" + _exp.StackTrace);
                MessageBox.Show(owner, message, "Convert Microsoft PowerPoint to Belnotro",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!_canceled && _pptConverter != null)
            {
                string message = "Conversion complete.";
                if (!"OK".Equals(_pptConverter.Report, StringComparison.CurrentCultureIgnoreCase))
                {
                    message += "\r\n\r\nWe’re sorry, but some Microsoft PowerPoint elements could not be converted.\r\nPlease use Belnotro to reproduce them.";
                }

                MessageBox.Show(owner, message, "Convert Microsoft PowerPoint to Belnotro",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Maps converter progress onto the first 80% of the bar, for example 50 becomes 40 and 100
        /// becomes 80. Values above 100 are ignored.
        /// </summary>
        void _pptConverter_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_pptConverter.Progress <= 100)
            {
                UpdateProgress(Convert.ToInt32(_pptConverter.Progress * 0.8));
            }
        }

        /// <summary>
        /// Disabling the button stops a second click from starting the worker while it is busy.
        /// </summary>
        private void convertButton_Click(object sender, EventArgs e)
        {
            convertButton.Enabled = false;
            _bgWorker.RunWorkerAsync();
        }

        private string _tempDir;
        private string _fileName;
        PowerPointConverter.Converter _pptConverter;
        int _slideCount;
        /// <summary>
        /// Written by the UI thread (Cancel button or form closing) and polled by the worker before
        /// and between pages.
        /// </summary>
        bool _canceled;
        int _selectedSlides;
        /// <summary>
        /// Counts pages built so far in this run and feeds the page-phase progress formula.
        /// </summary>
        int _pageCounter;
        Exception _exp;
        /// <summary>
        /// Set only by RunWorkerCompleted, so FormClosing can let that close through without
        /// treating it as a user cancel.
        /// </summary>
        bool _isSelfClosing;
        CreatePagesDelegate _cpd;
        UpdateProgressDelegate _upd;
        EnableControlDelegate _ecd;

        void StartConvert()
        {
            try
            {
                // Shows immediate movement before the converter reports any progress.
                UpdateProgress(1);

                List<int> slides = new List<int>();

                if (allSlidesRadioButton.Checked)
                {
                    for (int i = 1; i <= _slideCount; i++)
                    {
                        slides.Add(i);
                    }
                }
                else
                {
                    // The text is split on commas and each piece is read as a single number or a
                    // range. For example, "1, 3, 5-12" yields slides 1, 3 and 5 through 12.
                    // Numbers outside 1.._slideCount and repeats are dropped.
                    string[] ranges = SelectedSlidesTextBox.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ranges.Length == 0)
                    {
                        ranges = SelectedSlidesTextBox.Text.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (ranges.Length > 1)
                        {
                            int startPage = 0;
                            int.TryParse(ranges[0].Trim(), out startPage);
                            int endPage = 0;
                            int.TryParse(ranges[1].Trim(), out endPage);

                            if (endPage >= startPage)
                            {
                                for (int p = startPage; p <= endPage; p++)
                                {
                                    if (p > 0 && p <= _slideCount && !slides.Contains(p))
                                    {
                                        slides.Add(p);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (string range in ranges)
                        {
                            // A reversed range such as "12-5" adds nothing. A piece that does not
                            // parse, such as "5-" or "x", becomes 0 through TryParse and is
                            // filtered out by the p > 0 check.
                            string[] slideRange = range.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                            if (slideRange.Length > 1)
                            {
                                int startPage = 0;
                                int.TryParse(slideRange[0].Trim(), out startPage);
                                int endPage = 0;
                                int.TryParse(slideRange[1].Trim(), out endPage);

                                if (endPage >= startPage)
                                {
                                    for (int p = startPage; p <= endPage; p++)
                                    {
                                        if (p > 0 && p <= _slideCount && !slides.Contains(p))
                                        {
                                            slides.Add(p);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                int p = 0;
                                int.TryParse(range.Trim(), out p);
                                if (p > 0 && p <= _slideCount && !slides.Contains(p))
                                {
                                    slides.Add(p);
                                }
                            }
                        }
                    }
                }

                // Nothing valid was selected, so no conversion happens and the worker simply
                // completes.
                if (slides.Count == 0)
                {
                    return;
                }

                // This count becomes the divisor used in the page-phase progress below.
                _selectedSlides = slides.Count;

                // The component manager is assigned before the converter builds the story.
                StoryBuilder.Service.ComponentManager.Instance = ApplicationManagerBase.Current.ComponentManager;
                var presentation = _pptConverter.GetStory(slides);
                var pages = new List<MeasureFacade>();
                // Cancellation is checked before building pages and again before each page. A
                // cancel at any of these points discards the pages built so far.
                if (!_canceled && presentation != null)
                {
                    foreach (var page in presentation.Pages)
                    {
                        if (_canceled)
                        {
                            break;
                        }

                        var p = new MeasureFacade(-1);
                        p.ModelId = DomainConstants.BlankModelId;
                        p.Name = page.Name;
                        p.PageXml = page.Xml;
                        p.ProductionNotes = page.Notes;
                        p.Image = page.Image;

                        // Name clashes are resolved by trying "-2", "-3" and so on before the
                        // extension. For example, if "logo.png" exists, "logo-2.png" is tried
                        // next. The page XML is rewritten with plain text replacement of the old
                        // name.
                        foreach (FBResource resource in page.Resources)
                        {
                            // Check for other resources with the same name and adjust if needed
                            string res = resource.Name;
                            int counter = 2;
                            while (ApplicationManagerBase.Current.ResourceManager.HasResource(res))
                            {
                                res = Path.GetFileNameWithoutExtension(resource.Name) + "-" + counter++ + Path.GetExtension(resource.Name);
                            }

                            if (resource.Name != res)
                            {
                                p.PageXml = p.PageXml.Replace(resource.Name, res);
                                resource.FullyQualifiedPath = res;
                            }

                            p.AddResource(new BinaryFacade(resource.Name, new global::Belnotro.BinaryReference(resource.Resource)));
                        }

                        pages.Add(p);

                        _pageCounter++;
                        // Adds 20 * pages built / slides selected, using integer division, to the
                        // bar's current value. For example, with the bar at 80 and 4 slides, page
                        // 1 gives 85 and page 2 gives 95. Page 3 would give 110, so it is skipped,
                        // and the bar waits for the final 100.
                        var temp = _porgressBar.Value + (20 * _pageCounter / _selectedSlides);
                        if (temp <= 100)
                        {
                            UpdateProgress(temp);
                        }
                    }
                }

                if (!_canceled)
                {
                    // Disabling Cancel first means FormClosing refuses a user close while pages
                    // are being created, so conversion cannot be abandoned past this point.
                    EnableControl(cancelButton, false);
                    CreatePages(pages);
                    UpdateProgress(100);
                }
            }
            catch (Exception ex)
            {
                _exp = ex;
            }

            // Cleanup errors are swallowed so a locked temporary file cannot turn a finished
            // conversion into a reported failure.
            try
            {
                Directory.Delete(_tempDir, true);
            }
            catch
            { }
            Belnotro.StoryBuilder.Service.UtilService.Dispose();
        }

        /// <summary>
        /// A close is allowed when the worker triggers it, while Cancel is still enabled (which
        /// also marks the run canceled), or after a cancel. It is refused only between disabling
        /// Cancel and the worker finishing.
        /// </summary>
        private void PPTConverterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isSelfClosing || cancelButton.Enabled || _canceled)
            {
                if (!_isSelfClosing)
                {
                    _canceled = true;
                    if (_pptConverter != null)
                    {
                        _pptConverter.Canceled = true;
                    }
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Typing a selection switches the range mode to "Slides:", so the text is actually used.
        /// </summary>
        private void SelectedSlidesTextBox_TextChanged(object sender, EventArgs e)
        {
            selectedSlidesRadioButton.Checked = true;
        }

        /// <summary>
        /// The button's DialogResult also closes the dialog. The worker keeps running until it
        /// checks these flags.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            _canceled = true;
            _pptConverter.Canceled = true;
        }

        /// <summary>
        /// Raised on the UI thread. Marking the close as self-initiated lets it pass FormClosing
        /// without being recorded as a cancel.
        /// </summary>
        private void _bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _isSelfClosing = true;
            Close();
        }
    }
}
