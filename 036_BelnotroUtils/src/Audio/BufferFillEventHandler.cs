using System;

namespace Belnotro.Utils.Audio
{
	/// <summary>
	/// Called with a native pointer and byte count of a buffer to fill.
	/// </summary>
	public delegate void BufferFillEventHandler(IntPtr data, int size);

}
