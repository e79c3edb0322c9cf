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
    // Further reasons the main window's views give; they repaint without laying out again.
    Dragged,
    GraphChange,
    GraphNodeChanged,
    BackgroundChange,
    FindReplace,
    FullCheck,
    LifeState,
    // The views' names for members above: a changed node collection (Other) and a changed story
    // need a new layout. They come last, so the reasons above keep values of their own.
    Layout = UpdateLayout,
    Other = UpdateLayout,
    ProjectChanged = UpdateLayout,
    Selected = ObjectsSelected,
    SelectionChange = ObjectsSelected
  }
}
