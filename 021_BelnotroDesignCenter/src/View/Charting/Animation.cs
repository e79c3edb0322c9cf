/*
 * Represents an animation as a name and a source string with a Guid identity. Equality and hashing
 * use only that identity, which is generated on first read when none was supplied.
 */
using System;

namespace Belnotro.DesignCenter.View.Charting
{
    public class Animation
    {
        #region Private Class Data
        private Guid _ID = Guid.Empty;
        private string _Name = string.Empty;
        private string _Source = string.Empty;
        #endregion

        #region Public Properties

        public Guid ID
        {
            // An empty ID is replaced by a new Guid on first read and kept, so later Equals and
            // GetHashCode calls agree. Assigning Guid.Empty makes the next read draw a fresh one.
            get { if (_ID == Guid.Empty) _ID = Guid.NewGuid(); return _ID; }
            set { _ID = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        #endregion

        #region Public Methods

        public Animation()
        {
        }

        public Animation(string name, string source)
        {
            _Name = name;
            _Source = source;
        }

        public Animation(Guid id, string name, string source)
            : this(name, source)
        {
            _ID = id;
        }

        #endregion

        #region Override Methods

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            // Types must match exactly, so a derived instance never equals a base Animation, even
            // with the same ID.
            if (obj == null || GetType() != obj.GetType())
                return false;

            return ID == ((Animation)obj).ID;
        }
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion
    }
}
