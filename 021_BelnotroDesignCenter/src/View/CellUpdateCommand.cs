/*
 * Holds one cell edit as an undo step: Restore writes the original text back through the stored
 * delegate and returns a mirror command with the values swapped, so undoing yields a redo.
 */
using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.UndoRedo;

namespace Belnotro.DesignCenter.View
{
    sealed class CellUpdateCommand : UndoCommand
    {
        private int _colIndex;
        private int _rowIndex;
        private string _originalValue;
        private string _newValue;
        private Delegate _d;

        public CellUpdateCommand(int colIndex, int rowIndex, string originalValue, string newValue, Delegate d) : base("U")
        {
            _colIndex = colIndex;
            _rowIndex = rowIndex;
            _originalValue = originalValue;
            _newValue = newValue;
            _d = d;
        }

        public override IUndo Restore()
        {
            IUndo undoCommand = new CellUpdateCommand(_colIndex, _rowIndex, _newValue, _originalValue, _d); 
            // The delegate is invoked by reflection with column, row and value, so its method must
            // take exactly those three arguments.
            _d.Method.Invoke(this._d.Target, new object[] { this._colIndex, this._rowIndex, this._originalValue });
            return undoCommand;
        }
    }
}
