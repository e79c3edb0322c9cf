#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;

#endregion //Using Directives

namespace Belnotro.UndoRedo
{
    /// <summary>
    /// Provides the ability to generis UndoCommand management for the Belnotro Undo system.
    /// </summary>
    [Serializable]
    public abstract class UndoCommand : IUndo, IDisposable
    {
        #region Data Members

        readonly string m_actionText;

        #endregion //Data Members

        #region Constructors

        /// <summary>
        /// Initializes the command with the specified Action Text.
        /// </summary>
        /// <param name="actionText">The text describing the action that can be undone.</param>
        protected UndoCommand(string actionText)
        {
            // Null or empty text is accepted here; Text substitutes a fallback when it is read.
            m_actionText = actionText;
        }

        #endregion //Constructors

        #region Public Interface

        /// <summary>
        /// Returns the string assigned to the Action Text during intialization of this object.
        /// </summary>
        public string Text
        {
            get
            {
                // Only null and empty fall back to "Unknown Action"; whitespace-only text is
                // returned as it is.
                if (string.IsNullOrEmpty(m_actionText))
                    return "Unknown Action";

                return m_actionText;
            }
        }

        string IUndo.Text
        {
            get
            {
                // The disposal check is made only on the IUndo path. The public Text and Restore
                // members return without checking.
                CheckDisposed();
                return this.Text;
            }
        }

        /// <summary>
        /// Perform any operations required to revert the contained IUndo memento to its prior state. 
        /// </summary>
        public abstract IUndo Restore();

        IUndo IUndo.Restore()
        {
            // After Dispose, undo through the interface throws ObjectDisposedException before the
            // derived Restore runs.
            CheckDisposed();
            return this.Restore();
        }
        #endregion //Public Interface

        #region IDisposable Members

        #region Dispose Control

        private bool m_isDisposed = false;

        /// <summary>
        /// Occurs when an attempt is made to perform an operation on a disposed object.
        /// </summary>
        protected void CheckDisposed()
        {
            // Disposed locks m_disposeLock again, which is allowed because Monitor locks are
            // re-entrant on the same thread.
            lock (m_disposeLock)
            {
                if (Disposed)
                    throw new ObjectDisposedException("UndoCommand", "Object is already disposed");
            }
        }

        /// <summary>
        /// This is called by the Dispose() and Finalize() methods.  Protected overrides should clean up resources first and then call the base.
        /// </summary>
        /// <param name="disposing">
        /// True if is called from Dispose()
        /// False if it is called from Finalize()
        /// </param>
        ~UndoCommand()
        {
            // Passing false skips ReleaseManagedResources, so overrides of it are not called
            // during finalization.
            Dispose(false);
        }

        /// <summary>
        /// Check to see if the object has been disposed.
        /// </summary>
        protected bool Disposed
        {
            get
            {
                lock (m_disposeLock)
                    return m_isDisposed;
            }
        }

        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                // Repeat calls are no-ops. The flag is set last, so an exception from a release
                // override leaves the object undisposed.
                if (!m_isDisposed)
                {
                    // Cleanup unmanaged resources
                    ReleaseUnmanagedResources();

                    // Release managed resources.
                    if (disposing)
                        ReleaseManagedResources();

                    m_isDisposed = true;
                }
            }
        }

        #endregion //Dispose Control

        #region Dispose Pattern

        //This code added to correctly implement the disposable pattern.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Suppression comes after cleanup, so a throw inside Dispose(true) still leaves the
            // finalizer scheduled.
            Dispose(true);
            //Tell the GC to ignore the disposal since Dispose has already completed it.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Provided to clean up Unmanaged resources. 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        protected virtual void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Provided to clean up Managed resources. 
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        protected virtual void ReleaseManagedResources()
        {
        }

        #endregion //Dispose Pattern

        /// <summary>
        /// For internal use only.
        /// </summary>
        private object m_disposeLock = new object();

        #endregion //IDisposable Members
    }
}
