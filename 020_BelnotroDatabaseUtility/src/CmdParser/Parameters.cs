using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Belnotro.CmdParser
{
    /// <summary>
    /// Parses a command line into the public fields of an arguments object, whose attributes
    /// declare the parameter sets (Parameter), switches (Switch) and help texts (Help, CmdHelp).
    /// Every switch and parameter name starts with '-' ("-Load"); a parameter that is not a switch
    /// takes the next argument as its value ("-Models false"). Names are matched in any case.
    /// "-?", "-??", "-h" and "-help" ask for help, "-v" and "-version" for the version.
    /// </summary>
    public sealed class Parameters
    {
        private const string Prefix = "-";
        private static readonly string[] sm_helpChars = { "?", "??", "h", "help" };
        private static readonly string[] sm_versionChars = { "v", "version" };

        private readonly object m_target;
        private readonly List<ParameterSet> m_sets = new List<ParameterSet>();
        private string m_helpChars;
        private bool m_versionNeeded;
        private ParameterSet m_activeSet;

        private Parameters(object target)
        {
            m_target = target;

            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (ParameterAttribute attribute in field.GetCustomAttributes(typeof(ParameterAttribute), false))
                {
                    ParameterSet set = m_sets.Find(s => s.SetName == attribute.SetName);
                    if (set == null)
                    {
                        set = new ParameterSet(attribute.SetName);
                        m_sets.Add(set);
                    }
                    set.Add(new Parameter(field, target, attribute.Mandatory));
                }
            }
        }

        /// <summary>
        /// Reads the parameter sets of the arguments object without parsing anything, e.g. to
        /// show the usage.
        /// </summary>
        public static Parameters CreateParameters(object target)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            return new Parameters(target);
        }

        /// <summary>
        /// Parses args into the fields of the arguments object. Unless help or the version is
        /// asked for, the set whose mandatory parameters are all given becomes the active set.
        /// </summary>
        /// <exception cref="ArgumentException">An argument is unknown, lacks its value or has a
        /// value of the wrong type, or no one parameter set fits the arguments.</exception>
        public static Parameters CreateParameters(object target, string[] args)
        {
            Parameters parameters = CreateParameters(target);
            parameters.Parse(args ?? new string[0]);
            return parameters;
        }

        public bool IsHelpNeeded
        {
            get { return m_helpChars != null; }
        }

        /// <summary>What followed the '-' of the help request, in lower case: "?", "??", "h" or "help".</summary>
        public string HelpChars
        {
            get { return m_helpChars; }
        }

        public bool IsVersionNeeded
        {
            get { return m_versionNeeded; }
        }

        /// <summary>The parameter set the arguments chose; null when nothing was parsed.</summary>
        public ParameterSet ActiveSet
        {
            get { return m_activeSet; }
        }

        private void Parse(string[] args)
        {
            // A help or version request wins over everything else on the line.
            foreach (string arg in args)
            {
                string name = GetName(arg);
                if (name != null && sm_helpChars.Contains(name.ToLowerInvariant()))
                {
                    m_helpChars = name.ToLowerInvariant();
                    return;
                }
            }
            foreach (string arg in args)
            {
                string name = GetName(arg);
                if (name != null && sm_versionChars.Contains(name.ToLowerInvariant()))
                {
                    m_versionNeeded = true;
                    return;
                }
            }

            // Name of each given field, with the value it gets.
            var given = new Dictionary<FieldInfo, object>();
            for (int i = 0; i < args.Length; i++)
            {
                string name = GetName(args[i]);
                if (name == null)
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Unexpected argument '{0}'.", args[i]));

                Parameter parameter = FindParameter(name);
                if (parameter == null)
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Unknown parameter '{0}'.", args[i]));

                object value;
                if (parameter.IsSwitch)
                {
                    value = true;
                }
                else
                {
                    if (i + 1 >= args.Length)
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The parameter {0}{1} needs a value.", Prefix, parameter.Name));
                    value = ConvertValue(parameter, args[++i]);
                }
                given[parameter.Field] = value;
            }

            m_activeSet = ChooseSet(given.Keys);
            foreach (KeyValuePair<FieldInfo, object> pair in given)
            {
                pair.Key.SetValue(m_target, pair.Value);
            }
        }

        /// <summary>
        /// The set that holds every given parameter and whose mandatory parameters are all given;
        /// where several fit, the one with the most mandatory parameters.
        /// </summary>
        private ParameterSet ChooseSet(ICollection<FieldInfo> given)
        {
            List<ParameterSet> holding = m_sets.FindAll(s => given.All(f => s.Parameters.Any(p => p.Field == f)));
            List<ParameterSet> fitting = holding.FindAll(s => s.Parameters.Where(p => p.Mandatory).All(p => given.Contains(p.Field)));

            if (fitting.Count == 0)
            {
                if (holding.Count == 1)
                {
                    string missing = string.Join(", ", holding[0].Parameters.Where(p => p.Mandatory && !given.Contains(p.Field)).Select(p => Prefix + p.Name).ToArray());
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Missing mandatory parameter: {0}.", missing));
                }
                throw new ArgumentException("The parameters given fit no parameter set.");
            }

            int most = fitting.Max(s => s.Parameters.Count(p => p.Mandatory));
            List<ParameterSet> best = fitting.FindAll(s => s.Parameters.Count(p => p.Mandatory) == most);
            if (best.Count > 1)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The parameters given fit more than one parameter set: {0}.", string.Join(", ", best.Select(s => s.SetName).ToArray())));

            return best[0];
        }

        private Parameter FindParameter(string name)
        {
            foreach (ParameterSet set in m_sets)
            {
                Parameter parameter = set.Find(name);
                if (parameter != null)
                    return parameter;
            }
            return null;
        }

        private static string GetName(string arg)
        {
            if (arg == null || arg.Length <= Prefix.Length || !arg.StartsWith(Prefix, StringComparison.Ordinal))
                return null;
            return arg.Substring(Prefix.Length);
        }

        private static object ConvertValue(Parameter parameter, string text)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(parameter.Type);
            try
            {
                return converter.ConvertFromInvariantString(text);
            }
            catch (Exception ex)
            {
                if (ex is ArgumentException || ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException)
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "'{0}' is not a valid {1} value for {2}{3}.", text, parameter.Type.Name, Prefix, parameter.Name), ex);
                throw;
            }
        }

        //=============================================================
        // Help
        //=============================================================

        /// <summary>
        /// The syntax of each parameter set, one line each, then the short help of every
        /// parameter that has one, its name padded to nameWidth characters.
        /// </summary>
        public string GetUsageString(Assembly assembly, int nameWidth)
        {
            StringBuilder b = new StringBuilder();
            AppendSyntax(b, assembly);

            bool first = true;
            foreach (Parameter parameter in DistinctParameters())
            {
                HelpAttribute help = parameter.Help;
                if (help == null)
                    continue;
                if (first)
                {
                    b.AppendLine();
                    first = false;
                }
                b.AppendFormat("  {0} {1}", (Prefix + parameter.Name).PadRight(nameWidth), help.ShortHelp);
                b.AppendLine();
            }
            return b.ToString();
        }

        /// <summary>
        /// The program's title and description, its syntax, each parameter set with the type,
        /// default and long help of its parameters, the help and version requests, and the web
        /// site, from the CmdHelp and Help attributes of the arguments object.
        /// </summary>
        public string GetDetailedHelp(Assembly assembly)
        {
            StringBuilder b = new StringBuilder();
            CmdHelpAttribute cmdHelp = (CmdHelpAttribute)Attribute.GetCustomAttribute(m_target.GetType(), typeof(CmdHelpAttribute));
            if (cmdHelp != null)
            {
                b.AppendLine(cmdHelp.Title);
                b.AppendLine(cmdHelp.Description);
                b.AppendLine();
            }

            b.AppendLine("Usage:");
            AppendSyntax(b, assembly);

            int width = 2 + Math.Max(
                m_sets.SelectMany(s => s.Parameters).Select(p => p.Name.Length + Prefix.Length).DefaultIfEmpty(0).Max(),
                HelpLine("??", "h", "help").Length);
            string indent = new string(' ', width + 2);

            foreach (ParameterSet set in m_sets)
            {
                b.AppendLine();
                b.AppendFormat("Parameter set {0}:", set.SetName);
                b.AppendLine();
                foreach (Parameter parameter in set.Parameters)
                {
                    string kind = parameter.IsSwitch ? "Switch" : parameter.Type.Name;
                    if (parameter.Mandatory)
                        kind += ", mandatory";
                    else
                        kind += string.Format(CultureInfo.InvariantCulture, ", default {0}", parameter.DefaultValue ?? "none");
                    b.AppendFormat("  {0}{1}.", (Prefix + parameter.Name).PadRight(width), kind);
                    b.AppendLine();

                    HelpAttribute help = parameter.Help;
                    if (help != null)
                    {
                        b.Append(indent);
                        b.AppendLine(help.LongHelp);
                    }
                }
            }

            b.AppendLine();
            b.AppendFormat("  {0}Show the usage.", HelpLine("?").PadRight(width));
            b.AppendLine();
            b.AppendFormat("  {0}Show this help.", HelpLine("??", "h", "help").PadRight(width));
            b.AppendLine();
            b.AppendFormat("  {0}Show the version.", HelpLine(sm_versionChars).PadRight(width));
            b.AppendLine();

            if (cmdHelp != null && !string.IsNullOrEmpty(cmdHelp.WebSite))
            {
                b.AppendLine();
                b.AppendLine(cmdHelp.WebSite);
            }
            return b.ToString();
        }

        private static string HelpLine(params string[] names)
        {
            return string.Join(", ", names.Select(n => Prefix + n).ToArray());
        }

        /// <summary>One line per set: the program, then each parameter, optional ones in brackets.</summary>
        private void AppendSyntax(StringBuilder b, Assembly assembly)
        {
            string program = string.IsNullOrEmpty(assembly.Location)
                ? assembly.GetName().Name + ".exe"
                : Path.GetFileName(assembly.Location);

            foreach (ParameterSet set in m_sets)
            {
                b.Append("  ");
                b.Append(program);
                foreach (Parameter parameter in set.Parameters)
                {
                    string text = Prefix + parameter.Name;
                    if (!parameter.IsSwitch)
                        text += " <" + parameter.Type.Name + ">";
                    b.Append(' ');
                    b.Append(parameter.Mandatory ? text : "[" + text + "]");
                }
                b.AppendLine();
            }
        }

        /// <summary>Each field once, in the order of the sets.</summary>
        private IEnumerable<Parameter> DistinctParameters()
        {
            var seen = new HashSet<FieldInfo>();
            foreach (ParameterSet set in m_sets)
            {
                foreach (Parameter parameter in set.Parameters)
                {
                    if (seen.Add(parameter.Field))
                        yield return parameter;
                }
            }
        }
    }
}
