using System;

namespace Belnotro.CmdParser
{
    /// <summary>
    /// Describes the program on the class that declares its command line: the title and
    /// description head the detailed help, the web site ends it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class CmdHelpAttribute : Attribute
    {
        private readonly string m_title;
        private readonly string m_description;
        private readonly string m_webSite;

        public CmdHelpAttribute(string title, string description, string webSite)
        {
            m_title = title;
            m_description = description;
            m_webSite = webSite;
        }

        public string Title
        {
            get { return m_title; }
        }

        public string Description
        {
            get { return m_description; }
        }

        public string WebSite
        {
            get { return m_webSite; }
        }
    }

    /// <summary>
    /// The help of a parameter: the short text goes into the usage, the long one into the
    /// detailed help. With one text, both are that text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class HelpAttribute : Attribute
    {
        private readonly string m_shortHelp;
        private readonly string m_longHelp;

        public HelpAttribute(string help)
            : this(help, help)
        {
        }

        public HelpAttribute(string shortHelp, string longHelp)
        {
            m_shortHelp = shortHelp;
            m_longHelp = longHelp;
        }

        public string ShortHelp
        {
            get { return m_shortHelp; }
        }

        public string LongHelp
        {
            get { return m_longHelp; }
        }
    }

    /// <summary>
    /// Marks a bool parameter given by its name alone ("-Quiet"); giving it sets it to true.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class SwitchAttribute : Attribute
    {
    }

    /// <summary>
    /// Puts a field into a parameter set; a field may belong to several sets. The set whose
    /// mandatory parameters are all given is the one chosen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class ParameterAttribute : Attribute
    {
        private readonly string m_setName;

        public ParameterAttribute(string setName)
        {
            m_setName = setName;
        }

        public string SetName
        {
            get { return m_setName; }
        }

        public bool Mandatory { get; set; }
    }
}
