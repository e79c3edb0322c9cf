// Stand-in for the RichChart library, which renders charts to SWF movies. The editor creates a
// RichChart only to warm the library up and uses its enumerations to describe chart styles; no
// chart movie is produced here.
namespace RichChart
{
	public class RichChart
	{
	}

	public enum SubTypeEnum
	{
		rcClustered,
		rcStacked,
		rcPercentStacked,
		rcPie,
		rcSubTypePlain,
		rcSubTypeStacked,
		rcSubTypePercent,
		rcSubTypePie,
		Top,
		Left,
		Center,
		Right
	}

	public enum OrientationEnum
	{
		rcOrientationNormal,
		rcOrientationVTrans,
		Vertical,
		Horizontal
	}

	public enum PaletteEnum
	{
		rcPaletteLightHearted,
		rcPaletteSystemDark
	}

	/// <summary>Named by the editor's axes display items; no member is used.</summary>
	public enum AxesDisplayEnum
	{
	}

	/// <summary>Named by the editor's legend position items; no member is used.</summary>
	public enum LegendPositionEnum
	{
	}
}
