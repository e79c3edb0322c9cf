using System.Windows.Forms;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// A config editor that reads and writes an AudioWriterConfig.
    /// </summary>
    public interface IEditAudioWriterConfig : IConfigControl
    {
		AudioWriterConfig Config { get; set; }
	}
}
