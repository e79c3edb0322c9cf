namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
  /// <summary>
  /// Why the graph is being redrawn, letting handlers skip work that the change does not need.
  /// </summary>
  public enum DrawReason
  {
    UpdateLayout, //The layout changed; used when adding, updating and deleting nodes.
    ViewChanged, //The view rect changed.
    ObjectsSelected, //The selection changed.
    ObjectsUpdated, //The properties of one or more objects changed.
    ObjectsCutToClipboard, //One or more objects were cut to the clipboard.
    ObjectsCopiedToClipboard, //One or more objects were copied to the clipboard.
    /// <summary>
    /// A mouse button was pressed over the graph.
    /// </summary>
    MouseDown,
    // The names the main window's views use: the first three are the members above under other
    // names, the rest further reasons that repaint without laying out again.
    Layout = UpdateLayout,
    Selected = ObjectsSelected,
    SelectionChange = ObjectsSelected,
    Other,
    Dragged,
    ProjectChanged,
    GraphChange,
    GraphNodeChanged,
    BackgroundChange,
    FindReplace,
    FullCheck,
    LifeState
  }
}
