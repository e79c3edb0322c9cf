// Stand-in for F-IN-BOX's f_in_box__lib property types (the Flash player control's enumerations).
// Only the members the project names are here; the numbers are the Flash player's own.
namespace f_in_box__lib
{
	public enum FlashProperty_AlignMode
	{
		fipaCenter = 0
	}

	public enum FlashProperty_ScaleMode
	{
		fipsmShowAll = 0
	}

	/// <summary>
	/// A value type rather than an enum: designer code assigns the member (fipqHigh) in one part
	/// and the number (1) in another, and only a type with a conversion from int accepts both.
	/// </summary>
	public struct FlashProperty_Quality
	{
		public static readonly FlashProperty_Quality fipqHigh = 1;

		private readonly int _value;

		private FlashProperty_Quality(int value)
		{
			_value = value;
		}

		public static implicit operator FlashProperty_Quality(int value)
		{
			return new FlashProperty_Quality(value);
		}

		public static implicit operator int(FlashProperty_Quality quality)
		{
			return quality._value;
		}
	}
}
