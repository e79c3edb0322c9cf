/*
 * Entry point that starts the theme editor by running a ThemeDesigner form.
 */
using System;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Controls;
namespace Belnotro.ThemeEditor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);            
            Application.Run(new ThemeDesigner());
        }
    }
}
