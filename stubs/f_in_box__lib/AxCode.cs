// Stand-in for F-IN-BOX's f_in_box__lib.AxCode (the player's loader and sound settings): every
// URL the stand-in player loads is first offered to OnLoadExternalResourceByFullPath, as the real
// player does, so the host can supply it from its own storage.
using System.IO;

namespace f_in_box__lib
{
	public class AxCode
	{
		public const int MaxSoundVolume = 0xFFFF;

		public delegate void OnLoadExternalResourceByFullPathEventHandler(object sender, string URL, Stream Stream, ref bool Handled);

		public event OnLoadExternalResourceByFullPathEventHandler OnLoadExternalResourceByFullPath;

		private ushort _soundVolume = MaxSoundVolume;

		/// <summary>Kept for the movie; the stand-in plays no sound.</summary>
		public ushort SoundVolume
		{
			get { return _soundVolume; }
			set { _soundVolume = value; }
		}

		/// <summary>
		/// Asks the host for the resource at url; true with the data written to stream when a
		/// handler supplied it.
		/// </summary>
		internal bool LoadExternalResource(object sender, string url, Stream stream)
		{
			bool handled = false;
			OnLoadExternalResourceByFullPathEventHandler handler = OnLoadExternalResourceByFullPath;
			if (handler != null)
				handler(sender, url, stream, ref handled);
			return handled;
		}
	}
}
