/*
 * Defines the internal result codes of packaging and the delegate signature shared by Packager's
 * per-file zip actions.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using ICSharpCode.SharpZipLib.Zip;

namespace Belnotro.ELC
{
    internal enum Result
    {
        Ok = 0,
        DirectoryNotFound = 1,
        RequiredField = 2,
        UnregisteredField = 3
    }

    public delegate void ZipAction(IXPathNavigable xml, string oldFileName, string zipFileName, ZipOutputStream zipOS);
}
