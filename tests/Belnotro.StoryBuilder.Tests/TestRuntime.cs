using System;
using System.IO;
using Belnotro.Domain.Management;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.StoryBuilder.Tests
{
    /// <summary>
    /// Lays out what the installed program has beside its assemblies and the story builder reads:
    /// the Runtime folder (modules, Main.exe, the Folio Medium flash font) and the default text
    /// component in DefaultComponents. Must run before the first component or font is used.
    /// </summary>
    internal static class TestRuntime
    {
        public static void Install()
        {
            string root = FileManager.Current.ExecutionDirectory;
            string runtime = Path.Combine(root, "Runtime");
            Directory.CreateDirectory(Path.Combine(runtime, "modules"));
            Directory.CreateDirectory(Path.Combine(runtime, "fonts"));
            File.WriteAllBytes(Path.Combine(runtime, "modules", "Navigation.swf"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(runtime, "fonts", "Folio Medium.swf"), new byte[] { 2 });
            File.WriteAllBytes(Path.Combine(runtime, "Main.exe"), new byte[] { 3 });

            Component text = new Component(DomainConstants.DefaultTextComponentId, DateTime.Now);
            text.Name = "Text";
            text.ClassPath = "belnotro.components.Text";
            text.ComponentSWF = new ComponentResource { FullyQualifiedPath = "Text.swf", Resource = new byte[] { 4 } };
            text.ControlXML =
                "<Controls Appearance=\"true\" Timing=\"true\" Effects=\"true\">" +
                "<TextBox Property=\"FBText\" Value=\"\"/>" +
                "<Label Font=\"true\" FBFontFamily=\"Folio Medium\" FBFontSize=\"32\" FBFontColor=\"#000000\" FBFontBold=\"false\"" +
                " FBFontItalic=\"false\" FBFontUnderline=\"false\" FBTextAlign=\"left\"/>" +
                "</Controls>";
            string components = Directory.CreateDirectory(Path.Combine(root, "DefaultComponents")).FullName;
            ComponentSerialization.Serialize(text, Path.Combine(components, "text.fpc"));
        }
    }
}
