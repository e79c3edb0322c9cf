#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

#endregion //Using Directives

namespace Belnotro.UndoRedo
{
    /// <summary>
    /// Provides the ability to generis CompoundUndo management for the Belnotro Undo system.
    /// </summary>
    [Serializable]
    public abstract class CompoundUndo : IUndo, IDisposable
    {
        #region Data Members

        string m_text; //Text
        readonly List<IUndo> m_mementos;

        #endregion //Data Members

        #region Constructors

        /// <summary>
        /// Private so every derived type must pass through the text-checking constructor; this one
        /// only creates the empty memento list.
        /// </summary>
        private CompoundUndo()
        {
            m_mementos = new List<IUndo>();
        }

        /// <summary>
        /// Initializes the class with the specified Action Text.
        /// </summary>
        protected CompoundUndo(string actionText)
            : this()
        {
            // Rejects null, empty and whitespace-only text, so "   " throws, while " Cut " is
            // accepted and stored with its spaces.
            if (actionText == null || actionText.Trim().Length == 0)
                throw new ArgumentException("Undo Action Text cannot be null or an empty string", "actionText");

            m_text = actionText;
        }

        #endregion //Constructors

        #region Public Interface

        /// <summary>
        /// Add the specified IUndo to the Compound List of Undos.
        /// </summary>
        /// <param name="memento">The undo to be added to the list.</param>
        public void Add(IUndo memento)
        {
            // There is no null or duplicate check. A null entry is accepted here and only fails
            // when Restore reaches it, and a memento added twice is restored twice.
            m_mementos.Add(memento);
        }

        /// <summary>
        /// Returns the number of Mementos in this CompoundUndo.
        /// </summary>
        public int Count
        {
            get { return m_mementos.Count; }
        }

        /// <summary>
        /// Returns the string assigned to the Action Text during intialization of this object.
        /// </summary>
        public string Text
        {
            get { return m_text; }
        }

        /// <summary>
        /// Perform any operations required to revert all contained IUndo mementos to their prior state.  
        /// </summary>
        public abstract CompoundUndo Restore();

        /// <summary>
        /// Performs the processing that create a compound undo object for the custom CompoundUndo type that inherits from this type
        /// Uses the internal members from the custom type and integrates those with this type, to create the returning undo type.
        /// </summary>
        /// <param name="inverse">the custom that inherits from the <see cref="CompoundUndo"/> class</param>
        /// <returns>the returning undo</returns>
        protected CompoundUndo Restore(CompoundUndo inverse)
        {
            //Undo all mementos in reverse order.  ie Last in First out.
            if (inverse == null)
            {
                throw new ArgumentNullException("inverse");
            }
            // Walks newest to oldest. Given mementos A, B, C, inverse receives C', B', A' in that
            // order, so restoring inverse later runs A', B', C', which replays the original order.
            for (int index = m_mementos.Count - 1; index >= 0; index--)
                inverse.Add(m_mementos[index].Restore());
            // With no mementos the inverse is returned exactly as it was passed in.
            return inverse;
        }

        /// <summary>
        /// Callers holding only an IUndo reach the derived type's Restore through this forwarder.
        /// </summary>
        IUndo IUndo.Restore()
        {
            return Restore();
        }
        #endregion Public Interface

        #region IDisposable Members

        #region Dispose Control

        private bool m_isDisposed = false;

        /// <summary>
        /// Occurs when an attempt is made to perform an operation on a disposed object.
        /// </summary>
        protected void CheckDisposed()
        {
            // Disposed takes the same lock again; Monitor locks are re-entrant on one thread, so
            // this nesting does not deadlock.
            lock (m_disposeLock)
            {
                if (Disposed)
                    throw new ObjectDisposedException("CompoundUndo", "Object is already disposed");
            }
        }

        /// <summary>
        /// This is called by the Dispose() and Finalize() methods.  Protected overrides should clean up resources here and then call the base.
        /// </summary>
        /// <param name="disposing">
        /// True if is called from Dispose()
        /// False if it is called from Finalize()
        /// </param>
        ~CompoundUndo()
        {
            // This also runs for an instance whose constructor threw on blank text. m_disposeLock
            // is set by its field initializer before any constructor body runs, so the lock is
            // still usable here.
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
                // The flag is set only after both release steps return. Repeat calls do nothing,
                // but a release step that throws leaves the object undisposed.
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
            // Finalization is suppressed only after Dispose(true) returns. If a release step
            // throws, the finalizer still runs later with disposing false.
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
        protected void ReleaseManagedResources()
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
