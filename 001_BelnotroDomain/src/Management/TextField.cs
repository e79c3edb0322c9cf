using System;
using System.Windows.Forms;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// TextField in StoryDesigner
    /// </summary>
    public sealed class TextField
    {
        #region Members

        /// <summary>
        /// Two fields hold the same component id: ComponentId and GroupId both return it.
        /// </summary>
        private Guid _componentId;
        private Guid _controlId;
        
        /// <summary>
        /// Captured at construction and never null there; NewValue stays null until it is first
        /// assigned.
        /// </summary>
        private String _originalValue;
        private String _newValue;

        /// <summary>
        /// StartIndex and Length are not checked against either value or the text box, so callers
        /// must keep them in range.
        /// </summary>
        private Int32 _startIndex;
        private Int32 _length;

        private Boolean _locked;
        private Int32 _nodeId;

        #endregion

        #region Members
        private TextBoxBase _textBox;
        #endregion

        #region Constructors
    
        /// <summary>
        /// Initializes a new instance of the <see cref="TextField"/> class.
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <param name="componentId">The component id.</param>
        /// <param name="controlId">The control id.</param>
        /// <param name="value">The value.</param>
        /// <param name="locked">if set to <c>true</c> [locked].</param>
        /// <param name="textBox">The text box.</param>
        public TextField(Int32 nodeId, Guid componentId, Guid controlId, String value, Boolean locked, TextBoxBase textBox)
        {
            //If ComponentId is Empty
            if (componentId == Guid.Empty)
            {
                throw new ArgumentException("Cannot be an Empty Guid", "componentId");
            }
            //If ControlId is Empty
            if (controlId == Guid.Empty)
            {
                throw new ArgumentException("Cannot be an Empty Guid", "controlId");
            }
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _componentId = componentId;
            _controlId = controlId;
            _originalValue = value;
            _locked = locked;
            _nodeId = nodeId;
            _textBox = textBox;
        }
        #endregion

        #region Properties

        public Int32 NodeId
        {
            get { return _nodeId; }
        }

        public Guid ComponentId
        {
            get { return _componentId; }
        }

        /// <summary>
        /// Gets the control id.
        /// </summary>
        /// <value>The control id.</value>
        public Guid ControlId
        {
            get { return _controlId; }
        }

        /// <summary>
        /// Gets the group id.
        /// </summary>
        /// <value>The group id.</value>
        public Guid GroupId
        {
            // Returns the component id, so GroupId always equals ComponentId.
            get { return _componentId; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public String OriginalValue
        {
            get { return _originalValue; }
            // Unlike the constructor and NewValue, this setter accepts null.
            set { _originalValue = value; }
        }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public String NewValue
        {
            get { return _newValue; }
            // Rejects null, but a NewValue that was never set still reads as null.
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _newValue = value; 
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        public Boolean IsLocked
        {
            get { return _locked; }
        }

        /// <summary>
        /// Gets or sets the start index.
        /// </summary>
        /// <value>The start index.</value>
        public Int32 StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        public Int32 Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// Gets the text box.
        /// </summary>
        /// <value>The text box.</value>
        public TextBoxBase TextBox
        {
            get { return _textBox; }
        }
        #endregion
    }
}
