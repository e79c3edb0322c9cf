using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Management;
using Belnotro.Media;
using Belnotro.UIComponents.View.CustomControls;
using f_in_box__lib;

namespace Belnotro.DesignCenter.Utils
{
    public class VideoEditor : FBForm
    {
        /// <summary>
        /// On entry, the MemoryStorage key of the video; after a successful edit, the path of the
        /// new file in the temporary directory.
        /// </summary>
        string _videoFile;
        /// <summary>
        /// Starts true, so closing the form any way other than a successful edit makes EditVideo
        /// return null.
        /// </summary>
        bool _canceled = true;
        bool _loadComplete;

        private IContainer components;
        private f_in_box__control _flashControl;
        private BackgroundWorker m_bgw;

        public VideoEditor(string videoFile)
        {
            _videoFile = videoFile;
            InitializeComponent();
            // InitializeComponent has already run, so this base replaces the empty one it set, and
            // requests under it reach the resource handler.
            _flashControl.AxCode.OnLoadExternalResourceByFullPath += AxCode_OnLoadExternalResourceByFullPath;
            _flashControl.FlashProperty_Base = "http://FLV";
        }

        /// <summary>
        /// Returns only after the form closes; the result depends on the _canceled and _videoFile
        /// values left by the Flash callbacks.
        /// </summary>
        internal string EditVideo()
        {
            ShowDialog();

            if (_canceled)
            {
                return null;
            }

            return _videoFile;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The URL lies under the base, so the resource handler supplies the movie rather than
            // any network fetch.
            _flashControl.FlashMethod_LoadMovie(0, "http://FLV/VideoEditor.swf");
        }

        void AxCode_OnLoadExternalResourceByFullPath(object sender, string URL, Stream Stream, ref bool Handled)
        {
            // The movie itself is written from embedded resource bytes and not from storage.
            if (URL.Equals("http://FLV/VideoEditor.swf"))
            {
                byte[] array = Properties.Resources.VideoEditor;
                Stream.Write(array, 0, array.Length);
                Stream.Flush();
                Stream.Close();
                Handled = true;
                return;
            }

            if (URL.StartsWith(_flashControl.FlashProperty_Base))
            {
                string fileName = URL.Substring(_flashControl.FlashProperty_Base.Length).Replace("/", "\\");

                int index = Math.Max(fileName.IndexOf("%"), fileName.IndexOf("?"));
                if (index != -1) fileName = fileName.Substring(0, index);

                while (fileName.StartsWith("\\")) fileName = fileName.Substring(1);

                // A key not in storage gives null; the stream is then closed empty but the request
                // is still marked handled.
                BinaryReference reference = MemoryStorage.Current[fileName];
                if (reference != null)
                {
                    using (Stream source = reference.OpenReadOnlyStream()) 
                    {
                        source.CopyTo(Stream);
                        source.Close();
                    }
                }

                Stream.Close();
                Handled = true;
            }
        }

        void _flashControl_OnFlashCall(object sender, string request)
        {
            ASFunction function = new ASFunction(request);

            switch (function.Function)
            {
                case ASFunction.ASFunctionName.CS_loadComplete:
                    // The movie signals it is ready before receiving the file key, so AS_init is
                    // only sent in reply to CS_loadComplete.
                    ASFunction init = new ASFunction(ASFunction.ASFunctionName.AS_init, new object[] { _videoFile });
                    _flashControl.FlashMethod_CallFunction(init.Invoke);
                    break;
                case ASFunction.ASFunctionName.CS_editVideo:
                    // A null first argument is treated as cancel: the file is cleared and the form
                    // closes, so EditVideo returns null.
                    if (function.Args[0] == null)
                    {
                        _videoFile = null;
                        _canceled = true;
                        Close();
                        return;
                    }
                    m_bgw.RunWorkerAsync(function);
                    break;
            }
        }

        /// <summary>
        /// Although raised on a worker thread, the handler re-invokes itself through Invoke, so
        /// parsing, conversion and Close all run on the UI thread while the worker waits.
        /// </summary>
        private void m_bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoWorkEventHandler(m_bgw_DoWork), sender, e);
                return;
            }

            ASFunction function = e.Argument as ASFunction;
            if (function != null)
            {
                bool success;
                // Argument order: [0] keep video versus audio-only, [1] check audio, [2] start
                // time, [3] end time.
                bool editAsVideo = "true".Equals(function.Args[0].ToString(), StringComparison.CurrentCultureIgnoreCase);
                bool checkAudio = "true".Equals(function.Args[1].ToString(), StringComparison.CurrentCultureIgnoreCase);
                string startTimeString = function.Args[2].ToString();
                int periodIndex = startTimeString.IndexOf(".");
                // Keeps at most three decimals: "12.34567" has its period at 2 and length 8, 8 - 2
                // = 6 > 4, so it becomes "12.345". Strings without a period pass unchanged.
                if (periodIndex > -1 && startTimeString.Length - periodIndex > 4)
                {
                    startTimeString = startTimeString.Substring(0, periodIndex + 4);
                }
                decimal startTime = decimal.Parse(startTimeString, DesignControl.DecimalFormatInfo);
                string endTimeString = function.Args[3].ToString();
                periodIndex = endTimeString.IndexOf(".");
                if (periodIndex > -1 && endTimeString.Length - periodIndex > 4)
                {
                    endTimeString = endTimeString.Substring(0, periodIndex + 4);
                }
                decimal endTime = decimal.Parse(endTimeString, DesignControl.DecimalFormatInfo);

                BinaryReference videoReference = MemoryStorage.Current[_videoFile];
                // LockFile gives AVTools a file path; the finally releases it even if the
                // conversion throws.
                string sourcePath = videoReference.LockFile();
                string destinationPath = Path.Combine(FileManager.Current.TemporaryDirectory, editAsVideo ? "videoeditortemp.flv" : "videoeditortemp.mp3");
                bool hasAudio;
                try
                {
                    success = AVTools.EditVideo(sourcePath, destinationPath, editAsVideo, checkAudio, startTime, endTime, out hasAudio);
                }
                finally
                {
                    videoReference.UnlockFile();
                }

                if (success)
                {
                    // Video output keeps the original file name; audio output uses the base name
                    // with ".mp3", e.g. "clip.flv" becomes "clip.mp3". An existing file is deleted
                    // first because File.Move fails when the destination exists.
                    string newVideoFile = Path.Combine(FileManager.Current.TemporaryDirectory, (editAsVideo ? Path.GetFileName(_videoFile) : Path.GetFileNameWithoutExtension(_videoFile) + ".mp3"));
                    if (File.Exists(newVideoFile))
                    {
                        File.Delete(newVideoFile);
                    }

                    File.Move(destinationPath, newVideoFile);

                    _videoFile = newVideoFile;
                    _canceled = false;
                    Close();
                }
                else if (!hasAudio)
                {
                    // Only a failure reported with no audio shows a message; other failures leave
                    // the dialog open silently.
                    Announcer.AnnounceExclamation("Unable to convert \"" + Path.GetFileName(_videoFile) + "\".", "Video Converter");
                }
            }
        }

        private void _flashControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Every key except Escape is claimed as input by the Flash control.
            e.IsInputKey = (e.KeyCode != System.Windows.Forms.Keys.Escape);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._flashControl = new f_in_box__control();
            this.m_bgw = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // _flashControl
            // 
            this._flashControl.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";
            this._flashControl.Dock = DockStyle.Fill;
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
            this._flashControl.Location = new Point(0, 0);
            this._flashControl.Name = "_flashControl";
            this._flashControl.Size = new Size(340, 440);
            this._flashControl.StandardMenu = false;
            this._flashControl.TabIndex = 5;
            this._flashControl.Text = "Video Editor";
            this._flashControl.TransparentMode = false;
            this._flashControl.OnFlashCall += new f_in_box__control.OnFlashCallEventHandler(this._flashControl_OnFlashCall);
            this._flashControl.PreviewKeyDown += new PreviewKeyDownEventHandler(this._flashControl_PreviewKeyDown);
            // 
            // m_bgw
            // 
            this.m_bgw.DoWork += new DoWorkEventHandler(this.m_bgw_DoWork);
            // 
            // VideoEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 440);
            this.Controls.Add(this._flashControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "VideoEditor";
            this.Text = "Video Editor";
            this.ResumeLayout(false);
        }
    }
}
