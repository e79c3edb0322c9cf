// Stand-in for the enumerations of the Office PowerPoint interop (Microsoft.Office.Core and
// Microsoft.Office.Interop.PowerPoint), with the values of the Office object model, limited to the
// members the project and this stand-in use.
namespace Microsoft.Office.Core
{
	public enum MsoTriState
	{
		msoTrue = -1,
		msoFalse = 0,
		msoTriStateMixed = -2
	}

	public enum MsoShapeType
	{
		msoAutoShape = 1,
		msoChart = 3,
		msoGroup = 6,
		msoEmbeddedOLEObject = 7,
		msoLine = 9,
		msoPicture = 13,
		msoPlaceholder = 14,
		msoMedia = 16,
		msoTextBox = 17,
		msoTable = 19
	}

	public enum MsoAutoShapeType
	{
		msoShapeMixed = -2,
		msoShapeRectangle = 1
	}

	public enum MsoFillType
	{
		msoFillSolid = 1,
		msoFillPatterned = 2,
		msoFillGradient = 3,
		msoFillPicture = 6
	}

	public enum MsoGradientStyle
	{
		msoGradientHorizontal = 1,
		msoGradientVertical = 2,
		msoGradientFromCenter = 7
	}
}

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpMediaType
	{
		ppMediaTypeOther = 1,
		ppMediaTypeSound = 2,
		ppMediaTypeMovie = 3
	}

	public enum PpParagraphAlignment
	{
		ppAlignmentMixed = -2,
		ppAlignLeft = 1,
		ppAlignCenter = 2,
		ppAlignRight = 3,
		ppAlignJustify = 4,
		ppAlignDistribute = 5
	}

	public enum PpBulletType
	{
		ppBulletMixed = -2,
		ppBulletNone = 0,
		ppBulletUnnumbered = 1,
		ppBulletNumbered = 2
	}

	/// <summary>The values follow the order of the OOXML autonumber schemes (alphaLcPeriod ...).</summary>
	public enum PpNumberedBulletStyle
	{
		ppBulletStyleMixed = -2,
		ppBulletAlphaLCPeriod = 0,
		ppBulletAlphaUCPeriod = 1,
		ppBulletArabicParenRight = 2,
		ppBulletArabicPeriod = 3,
		ppBulletRomanLCParenBoth = 4,
		ppBulletRomanLCParenRight = 5,
		ppBulletRomanLCPeriod = 6,
		ppBulletRomanUCPeriod = 7,
		ppBulletAlphaLCParenBoth = 8,
		ppBulletAlphaLCParenRight = 9,
		ppBulletAlphaUCParenBoth = 10,
		ppBulletAlphaUCParenRight = 11,
		ppBulletArabicParenBoth = 12,
		ppBulletArabicPlain = 13,
		ppBulletRomanUCParenBoth = 14,
		ppBulletRomanUCParenRight = 15
	}

	public enum PpShapeFormat
	{
		ppShapeFormatGIF = 0,
		ppShapeFormatJPG = 1,
		ppShapeFormatPNG = 2,
		ppShapeFormatBMP = 3
	}

	public enum PpExportMode
	{
		ppRelativeToSlide = 1,
		ppClipRelativeToSlide = 2,
		ppScaleToFit = 3,
		ppScaleXY = 4
	}
}
