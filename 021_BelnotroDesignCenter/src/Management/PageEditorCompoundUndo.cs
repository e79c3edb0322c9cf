/*
 * An undo entry for the page editor that requires non-blank action text and a non-negative node
 * id, and on restore hands the base class a fresh instance carrying the same text and node id.
 */
using System;
using Belnotro.UndoRedo;

namespace Belnotro.DesignCenter.Management
{
	#region IpageEditorCompoundUndo Implementation
	[Serializable]
	public sealed class PageEditorCompoundUndo : CompoundUndo
	{
		private int _nodeId;

		public PageEditorCompoundUndo(string actionText, int nodeId) : base(actionText)
		{
			// Blank means null or only whitespace, because the text is trimmed before its length
			// is checked.
			if ((actionText == null) || (actionText.Trim().Length == 0)) {
				throw new ArgumentException("Undo Action Text cannot be null or an empty string", "actionText");
			}
			if (nodeId < 0) {
				throw new ArgumentOutOfRangeException("nodeId", "Node Id must be greater than or equal to zero");
			}

			this._nodeId = nodeId;
		}

		public int NodeId
		{
			get { return _nodeId; }
		}

		public override CompoundUndo Restore()
		{
			CompoundUndo res = null;

			res = base.Restore(new PageEditorCompoundUndo(this.Text, this._nodeId));

			return res;
		}
	}
	#endregion
}
