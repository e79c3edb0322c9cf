/*
 * Holds the page editor's undoable actions. Each command stores what is needed to reverse one
 * edit, and its Restore applies that state and returns the opposite command so the undo machinery
 * can redo it. Insert and delete are paired, as are group and ungroup, and each Restore hands back
 * its partner with the same component XML. The change commands instead return a copy of themselves
 * with the original and new values swapped. Every reversal except the effect-property one goes
 * through the static DesignControl.Manager, and the node id passes unchanged into each returned
 * command.
 */
using System;
using Belnotro.UndoRedo;
using Belnotro.DesignCenter.View;
using System.Xml;
using Belnotro.Utils;
using Belnotro.DesignCenter.Model;

namespace Belnotro.DesignCenter.Management
{
    #region Abstracts

    /// <summary>
    /// Base for every command below: it keeps the node id an edit belongs to and passes the action
    /// text to UndoCommand, which the subclasses read back as Text when building their inverse.
    /// </summary>
    [Serializable]
    public abstract class PageEditorUndoCommand : UndoCommand
    {
        /// <summary>
        /// Set once in the constructor and never changed, so an inverse built from NodeId refers to
        /// the same node as the command that made it.
        /// </summary>
        private int _nodeId;

        public PageEditorUndoCommand(string actionText, int nodeId)
            : base(actionText)
        {
            // Zero is accepted. A value such as -1 throws ArgumentOutOfRangeException before the
            // field is set, so no command is created with a negative id.
            if (nodeId < 0)
            {
                throw new ArgumentOutOfRangeException("nodeId", "Node Id must be greater than or equal to zero");
            }
            _nodeId = nodeId;
        }

        public int NodeId
        {
            get
            {
                return _nodeId;
            }
        }
    }

    #endregion

    #region insert and delete

    internal sealed class InsertComponentCommand : PageEditorUndoCommand
    {
        private string[] _componentXmls;//using string in case client is some other types of Xml.

        public InsertComponentCommand(string actionText, int nodeId, string[] componentXmls)
            : base(actionText, nodeId)
        {
            // The array is stored by reference, not copied, and is later handed to the paired
            // DeleteComponentCommand. Both commands then share it, and a change to its elements
            // shows in both.
            _componentXmls = componentXmls;
        }

        /// <summary>
        /// Single-component form: it wraps the one XML string in a one-element array so Restore
        /// handles both forms the same way.
        /// </summary>
        public InsertComponentCommand(string actionText, int nodeId, string componentXml)
            : this(actionText, nodeId, new string[] { componentXml })
        {
        }

        /// <summary>
        /// Undoes an insert by deleting the same components. The returned delete command inserts
        /// them again when restored, which gives the redo step.
        /// </summary>
        public override IUndo Restore()
        {
            // The inverse is built only from stored fields, so creating it before the manager call
            // does not depend on anything the delete changes.
            IUndo redoCommand = new DeleteComponentCommand(Text, NodeId, _componentXmls);
            DesignControl.Manager.DeleteComponent(_componentXmls);
            return redoCommand;
        }
    }

    internal sealed class DeleteComponentCommand : PageEditorUndoCommand
    {
        private string[] _componentXmls;//using string in case client is some other types of Xml.

        public DeleteComponentCommand(string actionText, int nodeId, string[] componentXmls)
            : base(actionText, nodeId)
        {
            _componentXmls = componentXmls;
        }

        /// <summary>
        /// Undoes a delete by inserting the saved XML back. The returned insert command deletes it
        /// again on redo.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new InsertComponentCommand(Text, NodeId,_componentXmls);
            DesignControl.Manager.InsertComponent(_componentXmls);
            return redoCommand;
        }
    }

    #endregion

    #region group and ungroup

    internal sealed class GroupCommand : PageEditorUndoCommand
    {
        private string[] _componentXmls;//must be ungroupable.

        public GroupCommand(string actionText, int nodeId, string[] componentXmls)
            : base(actionText, nodeId)
        {
            _componentXmls = componentXmls;
        }

        /// <summary>
        /// Reverses a grouping by ungrouping the same XML, and returns an UngroupCommand that
        /// regroups it on redo.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new UngroupCommand(Text, NodeId, _componentXmls);
            DesignControl.Manager.Ungroup(_componentXmls);
            return redoCommand;
        }
    }

    internal sealed class UngroupCommand : PageEditorUndoCommand
    {
        private string[] _componentXmls;//must be ungroupable.

        public UngroupCommand(string actionText, int nodeId, string[] componentXmls)
            : base(actionText, nodeId)
        {
            _componentXmls = componentXmls;
        }

        /// <summary>
        /// Reverses an ungroup by regrouping. GroupCommand and UngroupCommand pass the same array
        /// back and forth on each undo and redo.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new GroupCommand(Text, NodeId,_componentXmls);
            DesignControl.Manager.Group(_componentXmls);
            return redoCommand;
        }
    }

    #endregion

    #region changeProperty

    /// <summary>
    /// Reverses a value change on one named property inside a property group of a component. The
    /// values travel to the manager as whole string arrays.
    /// </summary>
    internal sealed class ChangePropertyCommand : PageEditorUndoCommand
    {

        private Guid _componentId;
        private Guid _groupId;
        private string _name;
        private string[] _originalValues;
        private string[] _newValues;

        public ChangePropertyCommand(string actionText, int nodeId, Guid componentId, Guid groupId, string name, string[] originalValues, string[] newValues)
            : base(actionText, nodeId)
        {
            _componentId = componentId;
            _groupId = groupId;
            _name = name;
            _originalValues = originalValues;
            _newValues = newValues;
        }

        /// <summary>
        /// With original ["a"] and new ["b"], Restore writes ["a"] and returns a command whose
        /// original is ["b"] and whose new is ["a"]. Restoring that one writes ["b"] back, so undo
        /// and redo alternate without capturing fresh state.
        /// </summary>
        public override IUndo Restore()
        {
            // Swapping the last two arguments is what turns this command into its own redo.
            // Leaving them unswapped would make redo write the old values again.
            IUndo redoCommand = new ChangePropertyCommand(Text, NodeId, _componentId, _groupId, _name, _newValues, _originalValues);
            DesignControl.Manager.UpdateComponentProperty(_componentId, _groupId, _name, _originalValues);
            return redoCommand;
        }

    }

    #endregion

    #region changeAttribute

    internal sealed class ChangeAttributeCommand : PageEditorUndoCommand
    {
        private Guid _componentId;
        private string _name;
        private string _originalValue;
        private string _newValue;

        public ChangeAttributeCommand(string actionText, int nodeId, Guid componentId, string name, string originalValue, string newValue)
            : base(actionText, nodeId)
        {
            _componentId = componentId;
            _name = name;
            _originalValue = originalValue;
            _newValue = newValue;
        }

        /// <summary>
        /// Same swap pattern as the property change, but for a single string attribute identified
        /// by name. The stored original value is passed to the manager exactly as it was captured.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new ChangeAttributeCommand(Text, NodeId,_componentId,_name, _newValue, _originalValue);
            DesignControl.Manager.UpdateComponentAttribute(_componentId, _name, _originalValue);
            return redoCommand;
        }

    }

    #endregion

    #region changeAppearance

    internal sealed class ChangeAppearanceCommand : PageEditorUndoCommand
    {
        private Guid _componentId;
        private string[] _originalValues;
        private string[] _newValues;

        public ChangeAppearanceCommand(string actionText, int nodeId, Guid componentId, string[] originalValues, string[] newValues)
            : base(actionText, nodeId)
        {
            _componentId = componentId;
            _originalValues = originalValues;
            _newValues = newValues;
        }

        /// <summary>
        /// Restores the component's appearance as one value array and returns the swapped command
        /// for redo.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new ChangeAppearanceCommand(Text, NodeId, _componentId, _newValues, _originalValues);
            DesignControl.Manager.UpdateComponentAppearance(_componentId, _originalValues);
            return redoCommand;
        }

    }

    #endregion

    #region ChangeDepth

    internal sealed class ChangeDepthCommand : PageEditorUndoCommand
    {
        /// <summary>
        /// Ids are kept as strings and passed with the value arrays in a single manager call, so
        /// one undo step can cover the depth of several components.
        /// </summary>
        private string[] _componentIds;
        private string[] _originalValues;
        private string[] _newValues;

        public ChangeDepthCommand(string actionText, int nodeId, string[] componentIds, string[] originalValues, string[] newValues)
            : base(actionText, nodeId)
        {
            _componentIds = componentIds;
            _originalValues = originalValues;
            _newValues = newValues;
        }

        public override IUndo Restore()
        {
            IUndo redoCommand = new ChangeDepthCommand(Text, NodeId, _componentIds, _newValues, _originalValues);
            DesignControl.Manager.UpdateComponentDepth(_componentIds, _originalValues);
            return redoCommand;
        }

    }

    #endregion

    #region ChangePropertyGroup

    internal sealed class ChangePropertyGroupCommand : PageEditorUndoCommand
    {
        private Guid _componentId;
        private Guid _groupId;
        private PropertyGroup _childGroup;
        private bool _add;//true if add, false if delete
        private int _index;

        public ChangePropertyGroupCommand(string actionText, int nodeId, Guid componentId, Guid groupId, PropertyGroup childGroup, bool add, int index)
            : base(actionText, nodeId)
        {
            _componentId = componentId;
            _groupId = groupId;
            _childGroup = childGroup;
            _add = add;
            _index = index;
        }

        /// <summary>
        /// If _add is true because the group was added, undo passes false so the manager removes
        /// the child group at _index. The redo command is built with add set to false, so its
        /// Restore passes true and adds the group back at the same index.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new ChangePropertyGroupCommand(Text, NodeId, _componentId, _groupId, _childGroup, !_add, _index);
            DesignControl.Manager.UpdateComponentPropertyGroup(_componentId, _groupId, _childGroup, !_add, _index);
            return redoCommand;
        }

    }

    #endregion

    #region ChangeEffect

    internal sealed class ChangeEffectCommand : PageEditorUndoCommand
    {
        private Guid _componentId;
        private string _timing;
        private FPEffect _originalEffect;
        private FPEffect _newEffect;

        public ChangeEffectCommand(string actionText, int nodeId, Guid componentId, string timing, FPEffect originalEffect, FPEffect newEffect)
            : base(actionText, nodeId)
        {
            _componentId = componentId;
            _timing = timing;
            _originalEffect = originalEffect;
            _newEffect = newEffect;
        }

        /// <summary>
        /// Restores the effect stored for this timing. The FPEffect objects are held by reference,
        /// so any later change to them also changes what undo writes back.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new ChangeEffectCommand(Text, NodeId, _componentId, _timing, _newEffect, _originalEffect);
            DesignControl.Manager.UpdateComponentEffect(_componentId, _timing, _originalEffect);
            return redoCommand;
        }

    }

    #endregion

    #region ChangeEffectProperty

    internal sealed class ChangeEffectPropertyCommand : PageEditorUndoCommand
    {
        private FPEffect _effect;
        private string _name;
        private string _originalValue;
        private string _newValue;

        public ChangeEffectPropertyCommand(string actionText, int nodeId, FPEffect effect, string name, string originalValue, string newValue)
            : base(actionText, nodeId)
        {
            _effect = effect;
            _name = name;
            _originalValue = originalValue;
            _newValue = newValue;
        }

        /// <summary>
        /// Unlike the other commands, this one writes straight to the held effect object's named
        /// property instead of calling DesignControl.Manager.
        /// </summary>
        public override IUndo Restore()
        {
            IUndo redoCommand = new ChangeEffectPropertyCommand(Text, NodeId, _effect, _name, _newValue, _originalValue);
            // The property is looked up by name on every restore, so the name must still resolve
            // on that effect when undo or redo runs.
            _effect.GetProperty(_name).Value = _originalValue;
            return redoCommand;
        }

    }

    #endregion

}
