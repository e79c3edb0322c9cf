using System.Windows.Forms;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// A config editor that reads and writes a WaveFormat.
    /// </summary>
    public interface IEditFormat : IConfigControl
    {
		WaveFormat Format { get; set; }
	}
}
