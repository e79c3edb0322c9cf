using System;

namespace Belnotro.Utils.Audio
{
	/// <summary>
	/// Called with a native pointer and byte count when a buffer completes.
	/// </summary>
	public delegate void BufferDoneEventHandler(IntPtr data, int size);

}
