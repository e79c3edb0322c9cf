// Stand-in for AxShockwaveFlashObjects.AxShockwaveFlash, the Windows Forms wrapper of the
// Shockwave Flash ActiveX control. No Flash player exists on these machines: this control reads
// the movie's stage size and background colour from the SWF file it is given (a local path or
// file URL; nothing is fetched from a network) and paints a blank stage in that colour.
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using StandIns;

namespace AxShockwaveFlashObjects
{
	public class AxShockwaveFlash : Control, ISupportInitialize
	{
		private SwfMovie _movie;

		public bool Menu { get; set; } = true;
		public bool EmbedMovie { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public virtual void LoadMovie(int layer, string url)
		{
			string file = MediaProbe.LocalPath(url);
			_movie = file != null && File.Exists(file) ? SwfMovie.Read(File.ReadAllBytes(file)) : null;
			Invalidate();
		}

		/// <summary>8 and 9 are the movie's width and height; 0 with no movie.</summary>
		public double TGetPropertyAsNumber(string target, int property)
		{
			if (_movie == null)
				return 0;
			switch (property)
			{
				case 8:
					return _movie.Width;
				case 9:
					return _movie.Height;
			}
			return 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(_movie != null && _movie.Background.HasValue ? _movie.Background.Value : Color.White);
			base.OnPaint(e);
		}
	}
}
