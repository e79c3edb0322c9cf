namespace Belnotro.Utils.Audio
{
	/// <summary>Enumeration of MPEG encoding modes.</summary>
	public enum MpegMode : uint
	{
		/// <summary>
		/// Values are sequential from 0; MAX_INDICATOR marks the count and is not a mode.
		/// </summary>
		STEREO = 0,
		JOINT_STEREO,
		DUAL_CHANNEL,
		MONO,
		NOT_SET,
		MAX_INDICATOR
	}
}
