/*
 * Holds one binding between a named control's property and a message as a mutable object, whose
 * equality rests on the message name and control alone.
 */
using System;

namespace Belnotro.DesignCenter.Model
{
    /// <summary>
    /// Binds a control Property (e.g. Text, Width, Height) to a message (e.g. Message.SetTextForControl)
    /// This is an argument to the Model/Control binding
    /// </summary>
    public class PropertyBinding
    {
        private string _name;
        private string _control;
        private string _property;

        /// <summary>
        /// Both flags start true, so a binding made with the parameterless constructor keeps them
        /// on unless a setter turns them off.
        /// </summary>
        private bool _initialBinding = true;
        private bool _broadcast = true;

        public PropertyBinding() { }

        public PropertyBinding(string name, string control, string property, bool initialBinding, bool broadcast)
        {
            _name = name;
            _control = control;
            _property = property;
            _initialBinding = initialBinding;
            _broadcast = broadcast;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; } 
        }

        public string Control
        {
            get { return _control; }
            set { _control = value; } 
        }

        public string Property
        {
            get { return _property; }
            set { _property = value; }
        }

        public bool InitialBinding
        {
            get { return _initialBinding; }
            set { _initialBinding = value; }
        }

        public bool Broadcast
        {
            get { return _broadcast; }
            set { _broadcast = value; }
        }
        
        /// <summary>
        /// Property, InitialBinding and Broadcast are ignored, so bindings of "Text" and "Width"
        /// with the same name and control are equal; a null control or name on this instance gives
        /// false, even against itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertyBinding other = obj as PropertyBinding;

            return (other != null && _control != null && _name != null && _control.Equals(other._control) && _name.Equals(other._name));
        }
    }
}
