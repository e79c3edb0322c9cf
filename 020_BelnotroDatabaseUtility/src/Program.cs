/*
 * Runs the utility from the console: it parses the arguments into an Arguments object, answers
 * usage, help or version requests, and otherwise carries out the chosen parameter set. For the
 * "Load" set it installs a new ApplicationManager as the shared current manager and asks the
 * component and model managers to check their default content. Normal output goes through the
 * WriteLine helpers, which drop text when the quiet flag is set. Any exception's message is
 * written straight to the console, and the process exits with code 1.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Text;

using Belnotro.Domain.Interfaces;
using Belnotro.CmdParser;



namespace Belnotro.Database.Utility
{
    class Program
    {
        /// <summary>
        /// Shared by every WriteLine helper. It stays false until Main copies the Quiet option, so
        /// usage and version output printed before that point is never suppressed.
        /// </summary>
        static bool quietMode = false;

        [STAThread]
        static void Main(string[] args)
        {
            Arguments a = new Arguments();

            try
            {
                // With no arguments, the parser is built from the defaults alone, only to print
                // usage.
                if (args.Length == 0)
                {
                    Parameters p = Parameters.CreateParameters(a);
                    ShowUsage(p);
                    return;
                }

                Parameters parms = Parameters.CreateParameters(a, args);

                if (parms.IsHelpNeeded)
                {
                    ShowHelp(parms);
                    return;
                }

                if (parms.IsVersionNeeded)
                {
                    WriteLine(Header);
                    return;
                }

                quietMode = a.Quiet;
                WriteLine(Header);

                string setName = parms.ActiveSet.SetName;
                // This must precede the switch, since the Load case reaches both of its managers
                // through ApplicationManagerBase.Current.
                ApplicationManagerBase.Current = new ApplicationManager();

                switch (setName)
                {
                    case "Load":

                        // Components are checked before models; with both options at their default
                        // of true, a Load run does both.
                        if (a.Components)
                        {
                            WriteLine("Loading Components");
                            IComponentManager cManager = ApplicationManagerBase.Current.ComponentManager;
                            cManager.DefaultComponentsCheck();
                        }

                        if (a.Models)
                        {
                            WriteLine("Loading Templates");
                            IModelManager mManager = ApplicationManagerBase.Current.ModelManager;
                            mManager.DefaultModelsCheck();
                        }
                        break;
                    case "RepairModelDB":
                        throw new NotImplementedException();
                    case "CompactModelDB":
                        throw new NotImplementedException();
                    case "RepairStory":
                        throw new NotImplementedException();
                    case "CompactStory":
                        throw new NotImplementedException();
                    // A set name not matched above ends here and, through the catch below, exits
                    // with code 1.
                    default:
                        throw new Exception("Invalid SetName");
                }
             }
            catch (Exception ex)
            {
                // Uses Console directly rather than WriteLine, so error text appears even in quiet
                // mode.
                Console.WriteLine(ex.Message);
                Environment.Exit(1);
            }
        }

        static string Header
        {
            get
            {
                StringBuilder b = new StringBuilder();
                b.Append("Belnotro Database Utility");
                b.AppendLine();
                b.AppendFormat("Configuration: {0}", ApplicationInformation.Configuration);
                b.AppendLine();
                b.AppendFormat("Version: {0}", ApplicationInformation.Version);
                b.AppendLine();
                b.Append(ApplicationInformation.Copyright);
                b.AppendLine();
                return b.ToString();
            }
        }

        /// <summary>
        /// Chooses by the help characters the parser captured: "?" shows the short usage, "h",
        /// "help" and "??" print the detailed help, and any other value prints nothing.
        /// </summary>
        static void ShowHelp(Parameters parms)
        {
            string hChars = parms.HelpChars;

            switch (hChars)
            {
                case "?":
                    ShowUsage(parms);
                    break;
                case "h":
                case "help":
                case "??":

                    string helpMessage = parms.GetDetailedHelp(Assembly.GetExecutingAssembly());
                    Console.WriteLine();
                    Console.WriteLine(helpMessage);
                    break;
            }
            return;
        }

        static void ShowUsage(Parameters parms)
        {
            string usage = parms.GetUsageString(Assembly.GetExecutingAssembly(), 12);
            WriteLine("\nUsage:");
            WriteLine(usage);
            WriteLine("Note: For detailed help, use -??, -h, or -help.");
        }

        static void ShowParms(ParameterSet pSet)
        {
            Console.WriteLine("\n\nParameter Values");
            Console.WriteLine("--------------------");

            foreach (Parameter p in pSet.Parameters)
            {
                if (p.Type.IsArray)
                {
                    Console.Write(p.Name + ": ");
                    if (p.Value == null)
                    {
                        Console.Write("Null");
                    }
                    else
                    {
                        Array arr = (Array)p.Value;
                        foreach (object o in arr)
                        {
                            Console.Write(o.ToString() + ", ");
                        }
                    }
                    Console.WriteLine();
                }
                else
                {
                    string value = (p.Value == null) ? "Null" : p.Value.ToString();
                    Console.WriteLine("{0}: {1}", p.Name, value);
                }
            }
        }
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        // Output Management Methods
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        #region Output Management Methods

        static void WriteLine()
        {
            // Passes a null string, which Console.WriteLine writes as an empty line; this is still
            // subject to quiet mode.
            WriteLine(null);
        }

        /// <summary>
        /// Each overload returns early in quiet mode; the format overloads pass their arguments on
        /// to Console.WriteLine unchanged.
        /// </summary>
        static void WriteLine(string value)
        {
            if (quietMode)  return;
            Console.WriteLine(value);
        }

        static void WriteLine(string value, object arg0)
        {
            if (quietMode)  return;
            Console.WriteLine(value, arg0);
        }

        static void WriteLine(string value, object arg0, object arg1)
        {
            if (quietMode)  return;
            Console.WriteLine(value, arg0, arg1);
        }

        static void WriteLine(string value, object arg0, object arg1, object arg2)
        {
            if (quietMode) return;
            Console.WriteLine(value, arg0, arg1, arg2);
        }

        #endregion
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    }
}
