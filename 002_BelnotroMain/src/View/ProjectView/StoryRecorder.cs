/*
 * Records a story to a single video file, one page at a time, inside a modal dialog. Record shows
 * the dialog, OnShown starts the work on a short timer, and Start finds the first measure page.
 * After that, record() and the preview's WriteComplete handler take turns: each finished page can
 * add a transition clip and then triggers the next page, until no page is left and record() joins
 * the clips, mixes the audio and moves the result to OutputFile. The page counter, the last
 * captured frame and the shared WAV writer carry state between these calls, and OnClosed releases
 * the writer and deletes the temporary directory.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using Belnotro.FlashRecord;
using Belnotro.Domain.Interfaces;
using Belnotro.DesignCenter.View;
using Belnotro.UIComponents.View.CustomControls;
namespace Belnotro.Main.View.ProjectView
{
    public partial class StoryRecorder : FBForm
    {
        /// <summary>
        /// Random picks one of the three concrete effects when a page finishes; None turns off both
        /// transition clips and the silence padding between pages.
        /// </summary>
        public enum Transitions { None, Random, Fade, FadeScale, PageTurn }
        /// <summary>
        /// Random is replaced by one of the four real directions, which are then shifted down by
        /// one before they reach PageTurn.
        /// </summary>
        public enum TransitionDirection { Random, Left, Right, Up, Down }
        private string m_tempPath;
        /// <summary>
        /// Enumerates the story's nodes in layout order; m_root is the next page to record, or null
        /// once the pages are used up.
        /// </summary>
        private IEnumerator<INode> m_pages;
        private INode m_root;
        /// <summary>
        /// Receives the audio of every page from the preview control, plus silence for each
        /// transition, in the same order as the video clips.
        /// </summary>
        private Belnotro.Utils.Audio.WaveWriter m_waveWriter = null;
        private Stream m_audioStream = null;
        private string m_audioFile;
        /// <summary>
        /// Zero-filled buffer, written once per started unit of TransitionDuration between pages so
        /// the audio stays aligned with the transition clips.
        /// </summary>
        private byte[] m_silenceAudio;
        private IStory m_story;
        /// <summary>
        /// Number used to name the next clip file in the temporary directory. Pages and transitions
        /// share this numbering, so the clips join in file-name order.
        /// </summary>
        private int m_pageNumber;
        /// <summary>
        /// Seconds added to each page's media time to set the preview's minimum recording length.
        /// </summary>
        private decimal m_extraTime = 0;
        private double _duration = 1;
        private Transitions _transitions = Transitions.None;
        private TransitionDirection _direction = TransitionDirection.Random;
        private string _output = null;
        /// <summary>
        /// Last frame of the page recorded before the current one. It is null until the first page
        /// finishes, so no transition is placed before page one.
        /// </summary>
        private System.Drawing.Bitmap m_endFrame;
        /// <summary>
        /// Holds the joined video path, and after the final encode the muxed file that is moved to
        /// OutputFile.
        /// </summary>
        private string m_tempOutput;
        /// <summary>
        /// Only stores the story; the temporary package is written later by init when Start runs.
        /// </summary>
        public StoryRecorder(IStory story)
        {
            if (story == null)
                throw new ArgumentNullException("story");
            m_story = story;
            InitializeComponent();
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        }
        /// <summary>
        /// Passed straight to the preview control, which records at this rate; the same value is
        /// used for transition clips and for joining.
        /// </summary>
        public int FPS
        {
            get { return m_preview.FramesPerSecond; }
            set { m_preview.FramesPerSecond = value; }
        }
        /// <summary>
        /// Chooses the clip format. Its ToString is used as the file extension of every temporary
        /// clip and picks the audio codec in the final encode.
        /// </summary>
        public RecordUtils.Outputs OutputType
        {
            get { return m_preview.Type; }
            set { m_preview.Type = value; }
        }
        public Transitions Transition
        {
            get { return _transitions; }
            set { _transitions = value; }
        }

        public TransitionDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public double TransitionDuration
        {
            get { return _duration; }
            set { _duration = value; }
        }
        /// <summary>
        /// Also widens the status label so it spans the preview.
        /// </summary>
        public System.Drawing.Size Resolution
        {
            get { return m_preview.Size; }
            set
            {
                lblStatus.Width = value.Width;
                m_preview.Size = value;
            }
        }
        public string OutputFile
        {
            get { return _output; }
            set { _output = value; }
        }
        /// <summary>
        /// Raised by the preview after capture, while the page is being converted to the output
        /// format.
        /// </summary>
        private void preview_Converting(object sender, EventArgs e)
        {
            this.Status = "Converting to " + OutputType.ToString().ToUpper() + " Format";
        }
        private void preview_Canceled(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Runs after each page clip is written. A missing or empty clip aborts the run. Otherwise,
        /// from the second page on, a transition clip is built from the previous page's last frame
        /// and this page's first frame. That clip is written to the file number left free for it by
        /// record(): after page two the counter is 4, so the transition becomes 2.ext, between
        /// 1.ext and 3.ext.
        /// </summary>
        private void preview_Complete(object sender, EventArgs e)
        {
            if (!File.Exists(m_preview.OutputFile) || new System.IO.FileInfo(m_preview.OutputFile).Length == 0)
            {
                this.DialogResult = DialogResult.Abort;
                this.Close();
                return;
            }

            if (m_endFrame != null && this.Transition != Transitions.None)
            {
                Belnotro.FlashPreview.Animation.Animation animation = null;

                Transitions transition = this.Transition;
                // Next(3) gives 0 to 2, so adding 2 gives Fade, FadeScale or PageTurn, never None
                // or Random.
                if (transition == Transitions.Random)
                    transition = (Transitions)(new Random().Next(3) + 2);

                TransitionDirection direction = this.Direction;
                if (direction == TransitionDirection.Random)
                    direction = (TransitionDirection)(new Random().Next(4) + 1);

                // Left..Down become 0..3 here, so PageTurn receives a zero-based direction.
                direction = (TransitionDirection)(direction - 1);
                switch (transition)
                {
                    case Transitions.PageTurn:
                        animation = new Belnotro.FlashPreview.Animation.PageTurn(m_preview.FirstFrame, m_endFrame, direction);
                        break;
                    case Transitions.Fade:
                        animation = new Belnotro.FlashPreview.Animation.FadeIn(m_preview.FirstFrame, 1);
                        animation.Background = m_endFrame;
                        break;
                    case Transitions.FadeScale:
                        animation = new Belnotro.FlashPreview.Animation.FadeIn(m_preview.FirstFrame, .1);
                        animation.Background = m_endFrame;
                        break;
                }

                if (animation != null)
                    RecordUtils.CreateTransition(Path.Combine(m_tempPath, (m_pageNumber - 2) + "." + OutputType), OutputType, m_preview.FramesPerSecond, this.TransitionDuration, animation);
            }
            // Kept so the next page's transition can start from this image. record() then either
            // records the next page or, if none is left, combines everything.
            m_endFrame = m_preview.LastFrame;

            record();
        }
        /// <summary>
        /// Called once from OnShown's timer. It writes the temporary package, moves m_pages to the
        /// first measure node and records it. A story with no measure closes the dialog without
        /// setting a result.
        /// </summary>
        public void Start()
        {
            this.Status = "Preparing the Story";
            if (!init())
                return;

            m_pages = m_story.Nodes.InLayoutOrder().GetEnumerator();
            do
            {
                m_pages.MoveNext();
                m_root = m_pages.Current;
            }
            while (m_root != null && !(m_root is IMeasure));
            if (m_root == null)
            {
                this.Close();
                return;
            }

            // With transitions the counter starts at 0 because record() increments it before
            // naming each page. Pages then get odd numbers 1, 3, 5 and the transitions get the
            // even numbers between them. Without transitions pages are numbered 1, 2, 3.
            if (Transition != Transitions.None)
                m_pageNumber = 0;
            else
                m_pageNumber = 1;

            record();
        }
        public decimal ExtraTime
        {
            get { return m_extraTime; }
            set { m_extraTime = value; }
        }
        /// <summary>
        /// Repaints the label at once, because the recording work runs on the UI thread and would
        /// otherwise delay the paint.
        /// </summary>
        public string Status
        {
            set
            {
                lblStatus.Text = value;
                lblStatus.Refresh();
            }
        }
        /// <summary>
        /// Has two modes, chosen by m_root. With a page left, it writes course.xml for that page,
        /// sets the minimum time, advances m_root and starts the preview, which calls back into
        /// preview_Complete. With no page left, it closes the audio, joins the clips, adds
        /// background audio, muxes and moves the file. Any exception aborts the dialog.
        /// </summary>
        private void record()
        {
            try
            {
                if (m_root != null)
                {
                    // If the preview reports a page id to continue with, the enumerator is
                    // rescanned from the start to that node. It then moves on to the first measure
                    // at or after it, replacing the page chosen by the previous step.
                    if (m_preview.NextPageId != -1)
                    {
                        m_pages.Reset();
                        do
                        {
                            m_pages.MoveNext();
                            m_root = m_pages.Current;
                            if (m_root == null)
                                break;
                        }
                        while (m_root.NodeId != m_preview.NextPageId);
                        while (m_root != null && !(m_root is IMeasure))
                        {
                            m_pages.MoveNext();
                            m_root = m_pages.Current;
                        }
                    }
                    // course.xml holds only the current page, so Main.swf plays just this one
                    // page.
                    List<INode> nodes = new List<INode>(1); nodes.Add(m_root);
                    Belnotro.Main.Model.Domain.CourseXml courseXml = new Belnotro.Main.Model.Domain.CourseXml(m_story);
                    using (FileStream fs = new FileStream(Path.Combine(m_tempPath, "course.xml"), FileMode.Create))
                        courseXml.Write(fs, nodes, m_root, false);

                    // Media time of the page in seconds, plus ExtraTime, becomes the minimum
                    // recording time in milliseconds; for example 12.5 s plus 2 gives 14500.
                    double totalTime = DesignControl.GetTotalMediaTime((m_root as IMeasure).PageXML, Path.Combine(m_tempPath, "resources"));
                    totalTime += (double)this.ExtraTime;

                    m_preview.MinimumTime = (int)(totalTime * 1000);

                    // Advances to the following measure now, so the next call knows whether
                    // another page remains.
                    do
                    {
                        m_pages.MoveNext();
                        m_root = m_pages.Current;
                    }
                    while (m_root != null && !(m_root is IMeasure));

                    this.Status = "Recording Page";

                    if (this.Transition != Transitions.None)
                    {
                        // Before every page after the first, silence is written for the transition
                        // clip that will precede it. With TransitionDuration 1.5 the loop runs for
                        // i = 0 and 1, so the buffer is written twice.
                        if (m_pageNumber > 1)
                        {
                            for (int i = 0; i < this.TransitionDuration; i++)
                                m_waveWriter.Write(m_silenceAudio);
                        }
                        m_pageNumber++;
                    }

                    // Post-increment: the page is written as the current number, and the counter
                    // is left one past it for preview_Complete to use.
                    m_preview.OutputFile = Path.Combine(m_tempPath, (m_pageNumber++) + "." + OutputType);
                    m_preview.Play(Path.Combine(m_tempPath, "Main.swf"));
                }
                else
                {
                    // Detaches and closes the WAV writer first, so m_audioFile is complete before
                    // it is mixed or muxed.
                    m_preview.AudioWriter = null;
                    m_waveWriter.Close();
                    m_waveWriter = null;
                    m_audioStream.Close();
                    m_audioStream = null;

                    this.Status = "Combining Pages";

                    double duration = 0;
                    // Clips are numbered 1 to m_pageNumber - 1. A missing or empty one aborts the
                    // run, because joining needs every part.
                    string[] pages = new string[m_pageNumber - 1];
                    for (int i = 1; i < m_pageNumber; i++)
                    {
                        string tempPage = Path.Combine(m_tempPath, i + "." + OutputType);
                        if (!File.Exists(tempPage) || new FileInfo(tempPage).Length == 0)
                        {
                            this.DialogResult = DialogResult.Abort;
                            this.Close();
                            return;
                        }

                        pages[i - 1] = tempPage;
                    }

                    // With a single clip nothing is joined, and that clip itself becomes the
                    // video.
                    if (pages.Length > 1)
                    {
                        m_tempOutput = Path.Combine(m_tempPath, "Video_" + Path.GetFileName(this.OutputFile));
                        if (!RecordUtils.JoinMovies(m_tempOutput, pages, this.FPS, OutputType))
                        {
                            this.DialogResult = DialogResult.Abort;
                            this.Close();
                            return;
                        }
                    }
                    else
                        m_tempOutput = pages[0];

                    // Only the first audio track is used as background. It is decoded to 16-bit
                    // PCM WAV with video dropped, and its file is unlocked on both the failure and
                    // success paths.
                    if (m_story.AudioTracks.Count > 0)
                    {
                        string backgroundAudio = m_story.AudioTracks[0].Data.LockFile();
                        string backgroundFile = Path.Combine(m_tempPath, "background.wav");

                        Belnotro.Media.EncoderParams ep = new Belnotro.Media.EncoderParams();
                        ep.InputFile = backgroundAudio;
                        ep.OutputFile = backgroundFile;
                        ep.AudioCodec = "pcm_s16le";
                        ep.VideoCodec = "copy";
                        ep.VideoParams = "-vn";
                        ep.ShowProgress = ep.ShowErrorDialog = false;
                        if (!Belnotro.Media.AVTools.Convert(ep))
                        {
                            m_story.AudioTracks[0].Data.UnlockFile();
                            this.DialogResult = DialogResult.Abort;
                            this.Close();
                            return;
                        }
                        m_story.AudioTracks[0].Data.UnlockFile();

                        // Volume is parsed with US number formatting, so a system setting such as
                        // 0.5 reads the same in every locale.
                        double backgroundVolume = double.Parse(Belnotro.Domain.Management.AttributeObjectLinkManager.GetAttributeObjectLink((int)Belnotro.Domain.Management.AttributeObjectLinkManager.SupportedObjects.System, "BackgroundAudioVolume").Value, Belnotro.Utils.StringUtils.USNumberFormatInfo);
                        int backgroundLoop = 0;
                        Belnotro.Media.MediaInfo mediaInfo = Belnotro.Media.AVTools.GetMediaInfo(m_tempOutput);
                        {
                            // The final encode is cut to the joined video's length plus 0.1 s.
                            // This value stays 0 when the story has no background track.
                            duration = mediaInfo.Duration + .1;

                            if ("True".Equals(Belnotro.Domain.Management.AttributeObjectLinkManager.GetAttributeObjectLink((int)Belnotro.Domain.Management.AttributeObjectLinkManager.SupportedObjects.System, "BackgroundAudioLoop").Value, StringComparison.InvariantCultureIgnoreCase))
                            {
                                Belnotro.Media.MediaInfo backgroundInfo = Belnotro.Media.AVTools.GetMediaInfo(backgroundFile);
                                // Loop count is the whole number of times the background fits into
                                // the video: a 95 s video with a 30 s background gives 3. It stays
                                // 0 when the background is at least as long as the video.
                                if (mediaInfo.Duration > backgroundInfo.Duration)
                                    backgroundLoop = Convert.ToInt32(Math.Floor(mediaInfo.Duration / backgroundInfo.Duration));
                            }
                        }
                        // The background is edited only when it must loop or be made quieter, and
                        // the edited file replaces the converted one.
                        if (backgroundLoop > 0 || backgroundVolume < 1)
                        {
                            string tempBackgroundfile = Path.Combine(m_tempPath, "tempbackground.wav");
                            if (!RecordUtils.EditAudio(backgroundFile, tempBackgroundfile, backgroundLoop, backgroundVolume))
                            {
                                this.DialogResult = DialogResult.Abort;
                                this.Close();
                                return;
                            }

                            File.Delete(backgroundFile);
                            backgroundFile = tempBackgroundfile;
                        }

                        string mixedAudio = Path.Combine(m_tempPath, "mixed.wav");
                        // Page audio and background are mixed into one file, which replaces
                        // m_audioFile for the final encode.
                        if (!RecordUtils.MixAudio(m_audioFile, backgroundFile, mixedAudio))
                        {
                            this.DialogResult = DialogResult.Abort;
                            this.Close();
                            return;
                        }

                        File.Delete(m_audioFile);
                        m_audioFile = mixedAudio;
                    }

                    string outputFile = Path.Combine(m_tempPath, Path.GetFileName(this.OutputFile));

                    // Video is copied without re-encoding and the recorded WAV is added. MPEG-2
                    // output gets MP2 audio and MP4 gets AAC; other types keep the encoder's
                    // default.
                    Belnotro.Media.EncoderParams p = new Belnotro.Media.EncoderParams();
                    p.InputFile = m_tempOutput;
                    p.OutputFile = outputFile;
                    p.VideoCodec = "copy";
                    p.AudioFile = m_audioFile;
                    p.ShowProgress = p.ShowErrorDialog = false;
                    if (OutputType == RecordUtils.Outputs.M2V)
                        p.AudioCodec = "mp2";
                    else if (OutputType == RecordUtils.Outputs.MP4)
                        p.AudioCodec = "aac";

                    p.Duration = duration; // best way to fix the out-of-sync issue.
                    p.ShowProgress = p.ShowErrorDialog = false;
                    if (!Belnotro.Media.AVTools.Convert(p))
                    {
                        this.DialogResult = DialogResult.Abort;
                        this.Close();
                        return;
                    }

                    File.Delete(m_tempOutput);
                    m_tempOutput = outputFile;

                    // The existing target is deleted in a loop. While it is locked, the user can
                    // retry after closing it, or cancel.
                    if (File.Exists(m_tempOutput) && new System.IO.FileInfo(m_tempOutput).Length > 0)
                    {
                        while (File.Exists(OutputFile))
                        {
                            try
                            {
                                File.Delete(OutputFile);
                            }
                            catch
                            {
                                if (MessageBox.Show(Path.GetFileName(OutputFile) + " is currently in use.\r\nPlease close the video, then press Retry.", "Can not overwrite open file", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                                {
                                    this.DialogResult = DialogResult.Cancel;
                                    this.Close();
                                    return;
                                }
                            }
                        }

                        try
                        {
                            // The result is OK only if the move succeeds; after a failed move the
                            // dialog closes without setting a result.
                            File.Move(m_tempOutput, OutputFile);
                            this.DialogResult = DialogResult.OK;
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("Could not write to \"" + OutputFile + "\".\r\n" + e.Message, "Can not write file");
                        }

                        this.Close();
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Abort;
                        this.Close();
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                this.DialogResult = DialogResult.Abort;
                this.Close();
            }
        }
        /// <summary>
        /// Returns true only when the whole pipeline reached the final move; cancel, abort and
        /// plain close all return false.
        /// </summary>
        public bool Record()
        {
            if (ShowDialog() == DialogResult.OK)
                return true;

            return false;
        }
        /// <summary>
        /// The result is reset before showing. The 25 ms one-shot timer lets the dialog appear
        /// before Start blocks the UI thread. The timer is stopped before Start so it fires only
        /// once.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.DialogResult = DialogResult.None;

            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 25;
            timer.Tick += (object sender, EventArgs arg) =>
            {
                timer.Stop();
                this.Start();
            };

            timer.Start();
        }
        /// <summary>
        /// Stops any recording still running unless the run finished successfully.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
                m_preview.Stop();

            base.OnClosing(e);
        }
        /// <summary>
        /// Runs after every close path. It releases the WAV writer and stream if record() did not,
        /// and deletes the temporary directory, ignoring failures such as locked files.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (m_waveWriter != null)
            {
                m_waveWriter.Close();
                m_waveWriter = null;
            }
            if (m_audioStream != null)
            {
                m_audioStream.Close();
                m_audioStream = null;
            }
            if (!string.IsNullOrEmpty(m_tempPath) && Directory.Exists(m_tempPath))
            {
                try
                {
                    Directory.Delete(m_tempPath, true);
                }
                catch { }
            }
        }
        /// <summary>
        /// Builds a fresh temporary directory name from the user data subdirectory name and a
        /// random stem, then writes the story package there; Main.swf and resources are read from
        /// it later. It opens the WAV file named after OutputFile, which therefore must be set
        /// first, and hands the writer to the preview. It always returns true.
        /// </summary>
        private bool init()
        {
            m_tempPath = FileManager.Current.RootTemporaryDirectory;
            string tempDir = string.Format("{1}_StoryRecord_{0}", System.IO.Path.GetFileNameWithoutExtension(Path.GetRandomFileName()), FileManager.Current.UserDataSubDirectoryName);
            m_tempPath = Path.Combine(m_tempPath, tempDir);
            Cursor.Current = Cursors.WaitCursor;

            Belnotro.Main.Management.StoryVideoPackage storyManager = new Belnotro.Main.Management.StoryVideoPackage(m_story);
            storyManager.Write(new Uri(m_tempPath));

            if (m_waveWriter != null)
                m_waveWriter.Close();
            if (m_audioStream != null)
                m_audioStream.Close();

            m_audioFile = Path.Combine(m_tempPath, Path.GetFileNameWithoutExtension(this.OutputFile) + ".wav");
            m_audioStream = new FileStream(m_audioFile, FileMode.Create);
            m_waveWriter = new Belnotro.Utils.Audio.WaveWriter(m_audioStream,
                    new Belnotro.Utils.Audio.WaveFormat(44100, 16, 2));
            m_silenceAudio = new byte[0x2B400];
            m_preview.AudioWriter = m_waveWriter;

            // A background.mp3 next to the executable, if present, is copied into the package
            // directory, overwriting any existing copy.
            string backgroundFile = Path.Combine(FileManager.Current.ExecutionDirectory, "background.mp3");
            if (File.Exists(backgroundFile))
                File.Copy(backgroundFile, Path.Combine(m_tempPath, "background.mp3"), true);

            Cursor.Current = Cursors.Default;

            return true;
        }
    }
}
