#region Using Directives

using System;
using System.Collections.Generic;

#endregion //Using Directives

namespace Belnotro.UndoRedo
{
    /// <summary>
    /// Keeps the undo and redo history of the Belnotro Undo system. Each step is an <see cref="IUndo"/>
    /// whose Restore reverts it and returns the step that reverts it again.
    /// </summary>
    public class UndoController
    {
        #region Data Members

        readonly Stack<IUndo> m_undoStack = new Stack<IUndo>();
        readonly Stack<IUndo> m_redoStack = new Stack<IUndo>();

        // Open compound steps, innermost last; each holds the steps done since it began.
        readonly List<CompoundFrame> m_compoundFrames = new List<CompoundFrame>();

        bool m_inUndoRedo;
        bool m_paused;

        #endregion //Data Members

        #region Public Interface

        /// <summary>
        /// Records a step that has been done. Inside a compound step it becomes part of that step;
        /// otherwise it goes on top of the undo history and the redo history is emptied.
        /// </summary>
        public void Do(IUndo undo)
        {
            if (InCompoundDo)
            {
                m_compoundFrames[m_compoundFrames.Count - 1].Mementos.Add(undo);
                return;
            }

            m_undoStack.Push(undo);
            m_redoStack.Clear();
        }

        /// <summary>
        /// Opens a compound step: the steps done until the matching <see cref="EndCompoundDo"/> are
        /// undone and redone as one. Compound steps may be nested.
        /// </summary>
        public void BeginCompoundDo(CompoundUndo compoundUndo)
        {
            m_compoundFrames.Add(new CompoundFrame(compoundUndo));
        }

        /// <summary>
        /// Closes the innermost compound step and records it as done.
        /// </summary>
        /// <returns>True when the compound step held any steps and was recorded; false when it was
        /// empty, or when no compound step was open.</returns>
        public bool EndCompoundDo()
        {
            if (!InCompoundDo)
            {
                return false;
            }

            CompoundFrame frame = m_compoundFrames[m_compoundFrames.Count - 1];
            m_compoundFrames.RemoveAt(m_compoundFrames.Count - 1);

            if (frame.Mementos.Count == 0)
            {
                return false;
            }

            foreach (IUndo memento in frame.Mementos)
            {
                frame.Compound.Add(memento);
            }

            Do(frame.Compound);
            return true;
        }

        /// <summary>
        /// True while a compound step is open.
        /// </summary>
        public bool InCompoundDo
        {
            get { return m_compoundFrames.Count > 0; }
        }

        /// <summary>
        /// True while an undo, redo or rollback is restoring a step.
        /// </summary>
        public bool InUndoRedo
        {
            get { return m_inUndoRedo; }
        }

        /// <summary>
        /// Marks recording as paused; callers record no steps while <see cref="Paused"/> is true.
        /// </summary>
        public void Pause()
        {
            m_paused = true;
        }

        /// <summary>
        /// Ends a pause begun by <see cref="Pause"/>.
        /// </summary>
        public void Resume()
        {
            m_paused = false;
        }

        /// <summary>
        /// True between <see cref="Pause"/> and <see cref="Resume"/>.
        /// </summary>
        public bool Paused
        {
            get { return m_paused; }
        }

        /// <summary>
        /// Reverts the last recorded step and drops it, leaving nothing to redo: inside a compound
        /// step the last step done in it, otherwise the top of the undo history.
        /// </summary>
        public void RollbackUndo()
        {
            IUndo undo = null;

            if (InCompoundDo)
            {
                List<IUndo> mementos = m_compoundFrames[m_compoundFrames.Count - 1].Mementos;
                if (mementos.Count > 0)
                {
                    undo = mementos[mementos.Count - 1];
                    mementos.RemoveAt(mementos.Count - 1);
                }
            }
            else if (m_undoStack.Count > 0)
            {
                undo = m_undoStack.Pop();
            }

            if (undo != null)
            {
                Restore(undo);
            }
        }

        /// <summary>
        /// Empties the undo and redo histories and drops any open compound step.
        /// </summary>
        public void Clear()
        {
            m_undoStack.Clear();
            m_redoStack.Clear();
            m_compoundFrames.Clear();
        }

        /// <summary>
        /// Reverts the top step of the undo history and puts its inverse on the redo history.
        /// </summary>
        public void Undo()
        {
            if (m_undoStack.Count == 0)
            {
                return;
            }

            m_redoStack.Push(Restore(m_undoStack.Pop()));
        }

        /// <summary>
        /// Reverts the top step of the redo history and puts its inverse back on the undo history.
        /// </summary>
        public void Redo()
        {
            if (m_redoStack.Count == 0)
            {
                return;
            }

            m_undoStack.Push(Restore(m_redoStack.Pop()));
        }

        /// <summary>
        /// Returns the step the next <see cref="Undo"/> reverts, or null.
        /// </summary>
        public IUndo PeekUndo()
        {
            return m_undoStack.Count > 0 ? m_undoStack.Peek() : null;
        }

        /// <summary>
        /// Returns the step the next <see cref="Redo"/> reverts, or null.
        /// </summary>
        public IUndo PeekRedo()
        {
            return m_redoStack.Count > 0 ? m_redoStack.Peek() : null;
        }

        public bool CanUndo
        {
            get { return m_undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return m_redoStack.Count > 0; }
        }

        /// <summary>
        /// The text of the step the next <see cref="Undo"/> reverts, or an empty string.
        /// </summary>
        public string UndoText
        {
            get { return m_undoStack.Count > 0 ? m_undoStack.Peek().Text : string.Empty; }
        }

        /// <summary>
        /// The text of the step the next <see cref="Redo"/> reverts, or an empty string.
        /// </summary>
        public string RedoText
        {
            get { return m_redoStack.Count > 0 ? m_redoStack.Peek().Text : string.Empty; }
        }

        #endregion //Public Interface

        #region Private Members

        private IUndo Restore(IUndo undo)
        {
            m_inUndoRedo = true;
            try
            {
                return undo.Restore();
            }
            finally
            {
                m_inUndoRedo = false;
            }
        }

        private sealed class CompoundFrame
        {
            internal readonly CompoundUndo Compound;
            internal readonly List<IUndo> Mementos = new List<IUndo>();

            internal CompoundFrame(CompoundUndo compound)
            {
                Compound = compound;
            }
        }

        #endregion //Private Members
    }
}
