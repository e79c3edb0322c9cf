using Belnotro.UndoRedo;

namespace Belnotro.DesignCenter.View
{
	/// <summary>
	/// Identifies <see cref="CompoundUndo"/>s created by a <see cref="DataGridControl"/>
	/// </summary>
	internal sealed class DataGridCompoundUndo : CompoundUndo
	{
		/// <summary>
		/// Creates a new <see cref="DataGridCompoundUndo"/> instance
		/// </summary>
		public DataGridCompoundUndo() : base("U") { }

		/// <summary>
		/// Overriden to deserialize <see cref="CompoundUndo"/> to <see cref="DataGridCompoundUndo"/>
		/// </summary>
		/// <returns>Returns <see cref="DataGridCompoundUndo"/></returns>
		public override CompoundUndo Restore()
		{
			// Passes a fresh instance so the restored undo keeps this type, which marks it as
			// coming from a data grid.
			return base.Restore(new DataGridCompoundUndo());
		}
	}
}
