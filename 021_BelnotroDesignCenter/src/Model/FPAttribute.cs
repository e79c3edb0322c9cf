using System;
using Belnotro.Domain.Generic;

namespace Belnotro.DesignCenter.Model
{
    /// <summary>
    /// One XML attribute of a component, effect or page transition (x, y, z, label, groupID, ...).
    /// Setting a different value raises ValueChanged with the old and new value.
    /// </summary>
    public class FPAttribute
    {
        private readonly FPComponent _component;
        private readonly string _name;
        private string _value;

        public FPAttribute(string name, string value)
            : this(null, name, value)
        { }

        public FPAttribute(FPComponent component, string name, string value)
        {
            _component = component;
            _name = name;
            _value = value ?? string.Empty;
        }

        /// <summary>
        /// The component the attribute belongs to; null for effect and transition attributes.
        /// </summary>
        public FPComponent Component { get { return _component; } }

        public string Name { get { return _name; } }

        /// <summary>
        /// A null value is stored as an empty string; an unchanged value raises nothing.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                if (value == null) value = string.Empty;
                if (_value != value)
                {
                    string oldValue = _value;
                    _value = value;
                    OnValueChanged(this, new GenericItem<string, string>(oldValue, value));
                }
            }
        }

        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }

        public override string ToString()
        {
            return _name + " = " + _value;
        }
    }
}
