/*
 * Shows a web page in a single browser window whose title is set by the caller. Instance builds
 * the window when needed and closes the other two preview windows, and OnClosed clears it so the
 * next call builds a new one. Play loads the URL, sizes the window, then shows, restores and
 * focuses it. Key and page-load handlers direct keyboard input to the loaded page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.FlashPreview
{
    public partial class WebPreviewForm : FBForm
    {
        #region Private section
        private static WebPreviewForm _instance;

        public WebPreviewForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Public section
        public static WebPreviewForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    StoryPreviewForm.CloseForm();
                    PreviewModelForm.CloseForm();
                    _instance = new WebPreviewForm();
                }
                return _instance;
            }
        }

        public void Play(string url, string title)
        {
            Play(url, title, false);
        }

        public void Play(string url, string title, bool showShareMenu)
        {
            Text = title;
            _preview.Navigate(url);
            if (showShareMenu)
            {
                // The extra 34 pixels of height are used only when the share menu is requested;
                // otherwise the client area matches the 800x600 browser.
                ClientSize = new System.Drawing.Size(800, 634);
            }
            else
            {
                ClientSize = new System.Drawing.Size(800, 600);
            }
            // A hidden form is shown, a minimized one is restored and an unfocused one is brought
            // forward, so repeated calls reuse the open window.
            if (!Visible)
            {
                Show();
            }
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            if (!Focused)
            {
                ShowMe ();
            }
        }

        public static void CloseForm()
        {
            if (_instance != null)
            {
                _instance.Close();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            _instance = null;
        }

        #endregion

        /// <summary>
        /// Marking a key as an input key sends it to the browser control instead of the form's own
        /// dialog-key handling; Escape is left out of this.
        /// </summary>
        private void _preview_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            //Basically, you can't send the escape key to as3 without this hack.
            e.IsInputKey = (e.KeyCode != System.Windows.Forms.Keys.Escape);
        }

        private void _preview_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            //The flash control gets top focus, so we can do proper KeyPress handling.
            if (_preview.Document != null)
            {
                // Focuses the element with id "Main" when the page has one; if there is no
                // document or no such element, no element is focused.
                HtmlElement el = _preview.Document.GetElementById("Main");
                if (el != null)
                {
                    el.Focus();
                }
            }
        }
    }
}
