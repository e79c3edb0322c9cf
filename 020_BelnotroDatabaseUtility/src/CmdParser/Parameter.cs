using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Belnotro.CmdParser
{
    /// <summary>
    /// One field of the arguments object as a parameter of one set.
    /// </summary>
    public sealed class Parameter
    {
        private readonly FieldInfo m_field;
        private readonly object m_target;
        private readonly bool m_mandatory;
        private readonly object m_defaultValue;

        internal Parameter(FieldInfo field, object target, bool mandatory)
        {
            m_field = field;
            m_target = target;
            m_mandatory = mandatory;
            // Read before any argument is applied, so this is the value the declaration gives.
            m_defaultValue = field.GetValue(target);
        }

        public string Name
        {
            get { return m_field.Name; }
        }

        public Type Type
        {
            get { return m_field.FieldType; }
        }

        /// <summary>The field's current value: the argument given, or its default.</summary>
        public object Value
        {
            get { return m_field.GetValue(m_target); }
        }

        internal FieldInfo Field
        {
            get { return m_field; }
        }

        internal bool Mandatory
        {
            get { return m_mandatory; }
        }

        internal bool IsSwitch
        {
            get { return Attribute.IsDefined(m_field, typeof(SwitchAttribute)); }
        }

        internal HelpAttribute Help
        {
            get { return (HelpAttribute)Attribute.GetCustomAttribute(m_field, typeof(HelpAttribute)); }
        }

        internal object DefaultValue
        {
            get { return m_defaultValue; }
        }
    }

    /// <summary>
    /// A named set of parameters, in the order the fields are declared.
    /// </summary>
    public sealed class ParameterSet
    {
        private readonly string m_setName;
        private readonly List<Parameter> m_parameters = new List<Parameter>();

        internal ParameterSet(string setName)
        {
            m_setName = setName;
        }

        public string SetName
        {
            get { return m_setName; }
        }

        public ReadOnlyCollection<Parameter> Parameters
        {
            get { return m_parameters.AsReadOnly(); }
        }

        internal void Add(Parameter parameter)
        {
            m_parameters.Add(parameter);
        }

        internal Parameter Find(string name)
        {
            return m_parameters.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
