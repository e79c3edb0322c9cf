/*
 * Declares the base type for the object that runs story editing, reached app-wide through the
 * static Current property. Current keeps one stored instance and asks it for GetCurrent on every
 * read, so the value returned is whatever that instance reports. Subclasses raise
 * EditingItemChanging and EditingItemChanged through the two protected On methods. These methods
 * copy the handler list under a per-event lock and then call the handlers outside that lock.
 */
using System;
using System.ComponentModel;

using Belnotro.Domain.Interfaces;

namespace Belnotro.Main
{
    public abstract class EditManagerBase : IDisposable
    {
        /// <summary>
        /// Set only through the Current setter. The getter does not return it directly but calls
        /// GetCurrent on it.
        /// </summary>
        private static EditManagerBase sm_context;
        private readonly object m_editItemChangingLock = new object();
        private readonly object m_editItemChangedLock = new object();

        protected internal abstract void Initialize();
        protected internal abstract EditManagerBase GetCurrent();

        public event CancelEventHandler EditingItemChanging
        {
            add { m_editItemChanging += value; }
            remove { m_editItemChanging -= value; }
        }

        public event EventHandler EditingItemChanged
        {
            add { m_editItemChanged += value; }
            remove { m_editItemChanged -= value; }
        }

        /// <summary>
        /// Backing delegates for the two public events. They are read under their own locks only in
        /// the On methods.
        /// </summary>
        private event CancelEventHandler m_editItemChanging;

        private event EventHandler m_editItemChanged;

        public abstract int EditingNodeId { get; }

        public static EditManagerBase Current
        {
            // Global property used across app that returns an instance of the EditManager sub-concrete class
            get 
			{ 
				// With nothing assigned, Current gives null instead of throwing, so callers must
				// check for null.
				if (sm_context == null)
				{
					return null;
				}
				return sm_context.GetCurrent(); 
			}
            set { sm_context = value; }
        }

        /// <summary>
        /// Raises the <c>EditingItemChanging</c> event.
        /// </summary>
        /// <param name="e"></param>
        protected void OnEditingItemChanging(System.ComponentModel.CancelEventArgs e)
        {
            CancelEventHandler handler;
            // The snapshot is taken inside the lock and invoked outside it. Handlers therefore run
            // without the lock held, and a handler removed after the copy still receives this
            // call.
            lock (m_editItemChangingLock)
            {
                handler = m_editItemChanging;
            }
            if (handler != null)
            {
                // A null argument becomes a new CancelEventArgs whose Cancel starts false. A
                // caller that passes its own instance can read Cancel after the handlers have run.
                if (e == null)
                    e = new CancelEventArgs();

                handler(this, e);
            }
        }

        /// <summary>
        /// Raises the <c>EditingItemChanged</c> event.
        /// </summary>
        /// <param name="e"></param>
        protected void OnEditingItemChanged(System.EventArgs e)
        {
            EventHandler handler;
            lock (m_editItemChangedLock)
            {
                handler = m_editItemChanged;
            }
            if (handler != null)
            {
                // A null argument is replaced by EventArgs.Empty, so handlers never receive null.
                if (e == null)
                    e = EventArgs.Empty;

                handler(this, e);
            }
        }

        public abstract void init();

        public abstract INode EditingNode { get; }

        public abstract void SetEditingNodeId(int nodeId);

        public abstract void EditStory();

        public abstract void DisableEditing();

        public abstract void ActivateCurrentPageModel();

        public abstract bool IsEditingMeasure { get; }

        public abstract void Save();

        public abstract object EditingControl { get; }

        public abstract void ReloadEditingObject();

        public abstract void SelectFormatTab();

        public abstract void SelectContentTab();

        public abstract void UpdateControlPanelControls();

        public abstract int CurrentEditingMeasureNodeId { get; }



        #region IDisposable Members

        /// <summary>
        /// Dispose resource allocated on member variables.
        /// </summary>
        public virtual void Dispose()
        {
            // do nothing
        }
        #endregion
    }
}
