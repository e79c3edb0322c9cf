/*
 * Selects the packaging format for Packager.Package, which handles only SCORM_12.
 */
namespace Belnotro.ELC
{
    public enum Driver
    {
        SCORM_12 = 0,
        SCORM_2004,
        AICC
    }
}
