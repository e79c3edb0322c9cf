/*
 * Plays SWF animations in one shared preview window that is sized to each movie. Instance creates
 * the form on demand and OnClosed clears it, so a closed window is replaced by a new one on the
 * next access. Play loads the file before UpdateSize reads the movie's dimensions back from the
 * embedded control.
 */
using System;
using System.IO;

using System.Windows.Forms;

using Belnotro.UIComponents.View.CustomControls;
using System.Drawing;

namespace Belnotro.UIComponents.Dialogs
{
    public class FlashPlayer : FBForm
    {
        /// <summary>
        /// The shared form handed out by Instance; it is null until the first access and becomes
        /// null again after the window closes.
        /// </summary>
        private static FlashPlayer _instance = null;

        public FlashPlayer()
        {
            InitializeComponent();
        } // ctor()

        public static FlashPlayer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FlashPlayer();
                }
                return _instance;
            }
        } // Instance

        /// <summary>
        /// Starts playing the specified flash (SWF) file...
        /// </summary>
        /// <param name="file"></param>
        public void Play(string file)
        {
            try
            {
                // A null or empty path only resets the title; nothing is loaded and the window is
                // not shown.
                if (!string.IsNullOrEmpty(file))
                {
                    this.Text = Path.GetFileName(file);
                    _flashControl.FlashMethod_LoadMovie(0, file);
                    // This must follow LoadMovie, because the size is read from the movie just
                    // loaded.
                    UpdateSize();

                    if (!this.Visible)
                    {
                        base.Show();
                    }

                    if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                    {
                        this.WindowState = FormWindowState.Normal;
                    }

                    if (!this.Focused)
                    {
                        ShowMe();
                    }
                }
                else
                {
                    this.Text = "Animation Preview";
                }
            }
            catch
            {
                // Any exception from loading, resizing or showing ends up here and is reported to
                // the user instead of propagating.
                Announcer.AnnounceExclamation("Sorry, we encountered an error playing the animation.", "Animation Preview");
            }
        }

        private void UpdateSize()
        {
            this.SuspendLayout();
            // The two property values become the width and the height; if either is zero or less,
            // the control and the form keep their current sizes.
            Size flashSize = new Size(
                (int)_flashControl.FlashMethod_TGetPropertyAsNumber("/", 8),
                (int)_flashControl.FlashMethod_TGetPropertyAsNumber("/", 9)
            );
            if (flashSize.Width > 0 && flashSize.Height > 0)
            {
                _flashControl.Size = flashSize;
                Size formSize = Size.Empty;
                // For example, a 640 by 480 movie sets the client area to 640 by 480 with the
                // control at 0,0. A 200 by 150 movie gets a 320 by 240 client area with the
                // control at 160 - 100 = 60 and 120 - 75 = 45, which centres it.
                if (flashSize.Width >= 320)
                {
                    formSize.Width = flashSize.Width;
                    _flashControl.Left = 0;
                }
                else
                {
                    formSize.Width = 320;
                    _flashControl.Left = 160 - (flashSize.Width / 2);
                }

                if (flashSize.Height >= 240)
                {
                    formSize.Height = flashSize.Height;
                    _flashControl.Top = 0;
                }
                else
                {
                    formSize.Height = 240;
                    _flashControl.Top = 120 - (flashSize.Height / 2);
                }

                this.ClientSize = formSize;
            }
            this.ResumeLayout(true);
        }

        protected override void OnClosed(EventArgs e)
        {
            _instance = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlashPlayer));
            this._flashControl = new f_in_box__lib.f_in_box__control();
            this.SuspendLayout();
            // 
            // _flashControl
            // 
            this._flashControl.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";
            this._flashControl.FlashProperty_AlignMode = 0;
            this._flashControl.FlashProperty_AllowScriptAccess = "";
            this._flashControl.FlashProperty_BackgroundColor = -1;
            this._flashControl.FlashProperty_Base = "";
            this._flashControl.FlashProperty_BGColor = "";
            this._flashControl.FlashProperty_DeviceFont = false;
            this._flashControl.FlashProperty_EmbedMovie = false;
            this._flashControl.FlashProperty_FlashVars = "";
            this._flashControl.FlashProperty_FrameNum = -1;
            this._flashControl.FlashProperty_Loop = true;
            this._flashControl.FlashProperty_Menu = true;
            this._flashControl.FlashProperty_Movie = "";
            this._flashControl.FlashProperty_MovieData = "";
            this._flashControl.FlashProperty_Playing = true;
            this._flashControl.FlashProperty_Quality = 1;
            this._flashControl.FlashProperty_Quality2 = "High";
            this._flashControl.FlashProperty_SAlign = "";
            this._flashControl.FlashProperty_Scale = "ShowAll";
            this._flashControl.FlashProperty_ScaleMode = 0;
            this._flashControl.FlashProperty_Stacking = "";
            this._flashControl.FlashProperty_SWRemote = "";
            this._flashControl.FlashProperty_WMode = "Window";
            this._flashControl.HandleKeys = true;
            this._flashControl.Location = new System.Drawing.Point(0, 0);
            this._flashControl.Name = "_flashControl";
            this._flashControl.Size = new System.Drawing.Size(320, 240);
            this._flashControl.StandardMenu = false;
            this._flashControl.TabIndex = 0;
            this._flashControl.Text = "_flashControl";
            this._flashControl.TransparentMode = false;
            // 
            // FlashPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 240);
            this.Controls.Add(this._flashControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = true;
            this.Name = "FlashPlayer";
            this.ShowInTaskbar = true;
            this.Text = "Flash Player";
            this.ResumeLayout(false);
        }
        #endregion

        private f_in_box__lib.f_in_box__control _flashControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
    }
}
