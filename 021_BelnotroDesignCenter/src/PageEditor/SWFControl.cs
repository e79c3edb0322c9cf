/*
 * Hosts a Flash player control, loads a movie either by URL or from a stream, and remembers which
 * source was used last so that ReloadMovie can play it again. While a MemoryStorage and a
 * non-empty Base are set, the player's requests for external resources under Base are answered
 * from that storage instead of being fetched. Script calls pass both ways: CallFunction sends a
 * request into the movie, and calls coming out of the movie are raised through FlashCall. The
 * player's background colour follows BackColor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using f_in_box__lib;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Management;
using System.IO;
using Belnotro.Utils;

namespace Belnotro.DesignCenter.PageEditor {
	[CLSCompliant(false)]
	public partial class SWFControl : UserControl {
		public SWFControl() {
			InitializeComponent();
			// Every external resource the player loads by full path goes through this handler
			// first, so it can be served from _storage.
			f_in_box__control1.AxCode.OnLoadExternalResourceByFullPath += new AxCode.OnLoadExternalResourceByFullPathEventHandler(AxCode_OnLoadExternalResourceByFullPath);
		}

		MemoryStorage _storage;

		public MemoryStorage Storage {
			set { _storage = value; }
		}

		void AxCode_OnLoadExternalResourceByFullPath(object sender, string url, System.IO.Stream stream, ref bool handled) {
			if (_storage != null && Base != null && Base != string.Empty) {
				if (url.StartsWith(Base)) {
					string fileId = url.Substring(Base.Length).Replace("/", "\\");
					while (fileId.StartsWith("\\"))
						fileId = fileId.Substring(1);
					BinaryReference res = _storage[fileId];
					// When the key is missing, handled stays unchanged and the stream is left open
					// and untouched.
					if (res != null) {
						Stream out_ = stream;
						using (System.IO.Stream in_ = res.OpenReadOnlyStream()) {
							Extensions.CopyTo(in_, out_);
							in_.Close();
						}
						out_.Flush();
						// The stream handed in by the player is closed here once the resource has
						// been written to it.
						out_.Close();
						handled = true;
					}
				}
			}
		}


		public string Base {
			get { return f_in_box__control1.FlashProperty_Base; }
			set { f_in_box__control1.FlashProperty_Base = value; }
		}

		private int _layer;
		private string _swfURL;

		public void LoadMovie(string url) {
			LoadMovie(0, url);
		}

		public void LoadMovie(int layer, string url) {
			_layer = layer;
			_swfURL = url;
			_swfStream = null;
			f_in_box__control1.FlashMethod_LoadMovie(_layer, _swfURL);
		}

		private System.IO.Stream _swfStream;

		/// <summary>
		/// Passing null clears the stored stream and loads nothing, so ReloadMovie then falls back
		/// to the URL kept from the last LoadMovie(layer, url).
		/// </summary>
		public void LoadMovie(System.IO.Stream swf) {
			_swfStream = swf;
			if (_swfStream != null)
				f_in_box__control1.PutMovieFromStream(_swfStream);
		}

		public void ReloadMovie() {
			// A stored stream takes precedence over the URL; loading by URL clears the stored
			// stream.
			if (_swfStream != null) {
				// The previous PutMovieFromStream call read the stream to its end, so it is
				// rewound first; this needs a seekable stream.
				_swfStream.Position = 0;
				f_in_box__control1.PutMovieFromStream(_swfStream);
			} else if (!string.IsNullOrEmpty(_swfURL)) {
				f_in_box__control1.FlashMethod_LoadMovie(_layer, _swfURL);
			}
		}

		public string CallFunction(string request) {
			string result = string.Empty;

			// Runs the call on the control's thread; Invoke blocks until it finishes, so result is
			// set before returning. A control without its window (not made yet, or gone on exit)
			// is called directly, as .NET's InvokeRequired, false without a window, has it.
			if (this.f_in_box__control1.InvokeRequired && this.f_in_box__control1.IsHandleCreated) {
				this.f_in_box__control1.Invoke((EventHandler)delegate(object o, EventArgs e) {
					result = this.f_in_box__control1.FlashMethod_CallFunction(request);
				});
			} else result = this.f_in_box__control1.FlashMethod_CallFunction(request);
			return result;
		}

		/// <summary>
		/// Subscribers are kept in _flashCall and called from the control's OnFlashCall handler.
		/// </summary>
		public event f_in_box__control.OnFlashCallEventHandler FlashCall {
			add {
				_flashCall = (f_in_box__control.OnFlashCallEventHandler)Delegate.Combine(_flashCall, value);
			}
			remove {
				_flashCall = (f_in_box__control.OnFlashCallEventHandler)Delegate.Remove(_flashCall, value);
			}
		}

		private f_in_box__control.OnFlashCallEventHandler _flashCall;

		private void f_in_box__control1_OnFlashCall(object sender, String request) {
			// A call from the movie is dropped when FlashCall has no subscribers.
			if (this._flashCall != null)
				this._flashCall(sender, request);
		}

		public int GetSWFWidth() {
			if (f_in_box__control1.FlashProperty_Movie != null)
				return (int)f_in_box__control1.FlashMethod_TGetPropertyAsNumber("/", 8);
			else return 0; 
		}

		public int GetSWFHeight() {
			if (f_in_box__control1.FlashProperty_Movie != null)
				return (int)f_in_box__control1.FlashMethod_TGetPropertyAsNumber("/", 9);
			else return 0;
		}

		public Size GetSWFSize() {
			if (f_in_box__control1.FlashProperty_Movie != null)
				return new Size(
					(int)f_in_box__control1.FlashMethod_TGetPropertyAsNumber("/", 8),
					(int)f_in_box__control1.FlashMethod_TGetPropertyAsNumber("/", 9)
				);
			else
				return Size.Empty;
		}

		private void f_in_box__control1_MouseDown(object sender, MouseEventArgs e) {
			// A click on the player moves focus to this UserControl.
			this.Focus();
		}

		protected override void OnBackColorChanged(EventArgs e) {
			base.OnBackColorChanged(e);
			this.f_in_box__control1.FlashProperty_BGColor = Belnotro.UIComponents.View.CustomControls.FBColorPicker.ColorToHex(this.BackColor);
		}

		protected override void OnSystemColorsChanged(EventArgs e) {
			base.OnSystemColorsChanged(e);
			// Changes to the system colours re-apply the current BackColor to the player, in the
			// same way as OnBackColorChanged.
			this.f_in_box__control1.FlashProperty_BGColor = Belnotro.UIComponents.View.CustomControls.FBColorPicker.ColorToHex(this.BackColor);
		}
	}
}
