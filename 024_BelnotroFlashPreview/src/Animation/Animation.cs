using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Belnotro.FlashPreview.Animation
{
    public abstract class Animation
    {
        private event EventHandler m_NextFrame;
        private Bitmap _frame;
        private Graphics _frameGraphics;
        protected Bitmap Original;
        private Bitmap _background;

        private Timer _timer;
        private int _totalFrames = 0;
        private int _tickCount;
        private Stopwatch stopwatch;

        public int XOffset;
        public int YOffset;

        protected abstract bool DrawFrame(Graphics g, int frame, int totalFrames);

        /// <summary>
        /// Raised after every frame for which DrawFrame returned true
        /// </summary>
        public event EventHandler NextFrame
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_NextFrame += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_NextFrame -= value;
            }
        }

        private event EventHandler m_AnimationFinished;

        /// <summary>
        /// The function that is called after all frames have been generated
        /// </summary>
        public event EventHandler AnimationFinished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_AnimationFinished += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_AnimationFinished -= value;
            }
        }

        public Bitmap Frame
        {
            get
            {
                return _frame;
            }
        }

        public Bitmap Background
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        /// <summary>
        /// FadeIn stores its opacity here when there is no background.
        /// </summary>
        public byte Alpha = 255;

        /// <summary>
        /// Creates a base Animation. Should be called from a child Animation class
        /// </summary>
        /// <param name="bitmap">The original image</param>
        /// <param name="xBuffer">This animation will expand the frame beyond the size of the original by this percentage on each side of thr x dimension.</param>
        /// <param name="yBuffer">This animation will expand the frame beyond the size of the original by this percentage on each side of thr y dimension.</param>
        public Animation(Bitmap bitmap, double xBuffer, double yBuffer)
        {
            Original = bitmap;
            // pre-allocate the frame required for this animation
            _frame = new Bitmap(bitmap.Width + (int)(bitmap.Width * xBuffer), bitmap.Height + (int)(bitmap.Height * yBuffer), System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            // Half the extra space goes on each side, so the original is centred: 200 * 0.1 / 2 =
            // 10 px.
            XOffset = (int)((bitmap.Width * xBuffer) / 2);
            YOffset = (int)((bitmap.Height * yBuffer) / 2);

            // allocate the graphics being used to draw the frame
            _frameGraphics = Graphics.FromImage(_frame);
            _frameGraphics.TranslateTransform(XOffset, YOffset);

            // create the timer (does not start it)
            _timer = new Timer();
            _timer.Tick += new EventHandler(_timer_Tick);

            stopwatch = new Stopwatch();
        }

        public Animation(Bitmap bitmap)
            : this(bitmap, 0, 0)
        {
        }

        /// <summary>
        /// This gets run every frame
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // The stopwatch time in milliseconds is used as the frame number, capped at the total
            // so the last frame drawn is always the complete one.
            _tickCount = (int)Math.Min(stopwatch.ElapsedMilliseconds, _totalFrames);
            _frameGraphics.Clear(Color.Transparent);
            // Reset before translating again, otherwise each tick would add another offset on top
            // of the previous one.
            _frameGraphics.ResetTransform();
            _frameGraphics.TranslateTransform(XOffset, YOffset);

            _frameGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            _frameGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            if (_background != null)
            {
                _frameGraphics.DrawImageUnscaled(_background, 0, 0);
            }

            if (DrawFrame(_frameGraphics, _tickCount, _totalFrames))
            {
                if (m_NextFrame != null)
                    m_NextFrame(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This starts the animation
        /// </summary>
        public void Start(int length)
        {
            _tickCount = 0;
            _totalFrames = length;

            stopwatch.Reset();
            stopwatch.Start();

            // Frame 0 is drawn straight onto the graphics without clearing or drawing the
            // background, and NextFrame is not raised for it.
            DrawFrame(_frameGraphics, 0, length);
            int i = 0;

            // Frames are rendered back to back on the calling thread until the requested length in
            // milliseconds has passed, so Start blocks until the animation is over and the timer
            // is never needed to drive it.
            while (stopwatch.ElapsedMilliseconds <= length)
            {
                _timer_Tick(null, null);
                i++;
            }

            // Draw last frame
            _timer_Tick(null, null);
            i++;
            
            // Debug thing
            Console.WriteLine("Average Render time=" +( stopwatch.ElapsedMilliseconds / i ));

            // Raised before the stopwatch stops, on the thread that called Start.
            if (m_AnimationFinished != null)
                m_AnimationFinished(this, EventArgs.Empty);

            stopwatch.Stop();
        }

        /// <summary>
        /// This must be called when you're done using the animation so that the animation can clean up any resources
        /// </summary>
        public void Dispose()
        {
            // The frame bitmap returned by Frame and GetFrame becomes unusable after this.
            _frame.Dispose();
            _frameGraphics.Dispose();
            _timer.Dispose();
        }

        /// <summary>
        /// Renders one frame on demand with the same setup as a tick, but does not raise NextFrame.
        /// The same bitmap is returned every time and is overwritten by the next render.
        /// </summary>
        public Bitmap GetFrame(int frame, int totalFrames)
        {
            _frameGraphics.Clear(Color.Transparent);
            _frameGraphics.ResetTransform();
            _frameGraphics.TranslateTransform(XOffset, YOffset);

            _frameGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            _frameGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            if (_background != null)
            {
                _frameGraphics.DrawImageUnscaled(_background, 0, 0);
            }

            DrawFrame(_frameGraphics, frame, totalFrames);

            return this.Frame;
        }
    }
}
