/*
 * Loads a page into the design surface and tears it down again, coordinating the UI thread,
 * thread-pool workers and completion callbacks from the page editor. Reset cancels any load in
 * progress, clears state, waits for the background workers to let go, and then calls LoadModel.
 * LoadModel(string) parses the page XML into pending FPComponents and builds their ContentControls
 * on a worker. StartLoadingComponents preloads images and fonts; once every font has reported
 * back, the page editor is asked to create components in small batches, and each
 * CS_CreateComponentComplete callback registers a component and asks for the next batch. When
 * every page node has reported, initializeComponents pushes attributes to the editor and
 * finishComplete shows the controls on the UI thread; the static LoadCanceled flag is polled
 * throughout to abandon the work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View.CustomControls;
using FenriVel.Domain.Framework.Model.Domain.Model;
using RichChart;
using Component = FenriVel.Domain.Framework.Model.Domain.Model.Component;

namespace Belnotro.DesignCenter.View
{
    public partial class DesignControl : UserControl
    {

        private const string FPComponents = "FPComponents";
        /// <summary>
        /// Static, so one flag is shared by every instance and every worker thread. Reset sets it
        /// while tearing down and clears it once the workers have drained, and each background step
        /// returns early while it is set.
        /// </summary>
        internal static bool LoadCanceled;
        private List<string> fonts;
        /// <summary>
        /// Set by loadmodelComponents only after it holds _createComponentLock. Reset waits on it
        /// and then takes that lock, so it cannot continue while the control-building worker is
        /// still running.
        /// </summary>
        private AutoResetEvent contentLoaderSignal;
        /// <summary>
        /// Feeds loadMoreComponents one pending component at a time. It walks either a copy of
        /// _tempComponents or the live list.
        /// </summary>
        private IEnumerator<FPComponent> _componentEnumerator;
        /// <summary>
        /// Create requests still outstanding in the current batch. loadMoreComponents counts it
        /// down once per finished create and starts the next batch only when it drops to zero or
        /// below.
        /// </summary>
        private int componentsToLoad;
        private bool preloading;
        /// <summary>
        /// True from the moment initializeComponents queues finishComplete until finishComplete
        /// runs. If Reset runs inside that window it sets cancelAfterFinish, and finishComplete
        /// then disposes the loaded components instead of showing them.
        /// </summary>
        private bool invokeFinish;
        private bool cancelAfterFinish;
        /// <summary>
        /// Set by initializeComponents once it holds initializeComponentsLock, so that Reset can
        /// wait for that worker to start.
        /// </summary>
        private AutoResetEvent initializeComponentsSignal;
        private IContainer components;
        private ContextMenuStrip _pasteContextMenuStrip;
        private ToolStripMenuItem _pasteToolStripMenuItem;
        private Panel dummyPanel;
        private TextBox dummyTextBox;
        private Panel _topPanel;
        private CheckBox _lockCheckBox;
        private CheckBox _visibleCheckBox;
        private Label _labelControl;
        private CheckBox _collapseAllCheckBox;
        private Label label1;
        private FBComboBox _sortComboBox;
        private ContextMenuStrip _contextMenu;
        private ToolStripMenuItem _cutMenuItem;
        private ToolStripMenuItem _copyMenuItem;
        private ToolStripMenuItem _pasteMenuItem;
        private ToolStripMenuItem _deleteMenuItem;
        private ToolStripMenuItem _centerMenuItem;
        private ToolStripMenuItem _alignMenuItem;
        private ToolStripMenuItem _leftAlignMenuItem;
        private ToolStripMenuItem _centerAlignMenuItem;
        private ToolStripMenuItem _rightAlignMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem _topAlignMenuItem;
        private ToolStripMenuItem _middleAlignMenuItem;
        private ToolStripMenuItem _bottomAlignMenuItem;
        private ToolStripSeparator _toolStripSeparator1;
        private ToolStripMenuItem _depthToolStripMenuItem;
        private ToolStripMenuItem _bringToFrontMenuItem;
        private ToolStripMenuItem _bringForwardMenuItem;
        private ToolStripSeparator _toolStripSeparator3;
        private ToolStripMenuItem _renameMenuItem;
        private ToolStripSeparator _saveAsSeparator;
        private ToolStripMenuItem _savePageAsModelMenuItem;
        private ToolStripMenuItem _distributeMenuItem;
        private ToolStripMenuItem _distributeHorizontallyMenuItem;
        private ToolStripMenuItem _distributeVerticallyMenuItem;
        private BufferedContentPanel _contentPanel;
        private Panel _scrollablePanel;
        private ToolStripMenuItem _previewMenuItem;
        private ToolStripSeparator _previewSeparator;
        private ContextMenuStrip _bringToFrontContextMenuStrip;
        private ContextMenuStrip _sendToBackContextMenuStrip;
        private ContextMenuStrip _alignContextMenuStrip;
        private ContextMenuStrip _distributeContextMenuStrip;
        private ToolStripMenuItem _sendToBackMenuItem;
        private ToolStripMenuItem _sendBackwardMenuItem;
        private ToolStripSeparator _toolStripSeparator2;
        private ToolStripMenuItem _groupingMenuItem;
        private ContextMenuStrip _groupingContextMenuStrip;
        private ToolStripMenuItem _groupMenuItem;
        private ToolStripMenuItem _ungroupMenuItem;
        private ToolStripMenuItem _convertToGraphicMenuItem;
        internal string CurrentGraphicDir;
        internal string CurrentAudioDir;
        internal string CurrentVideoDir;
        internal string CurrentFlashDir;
        private FormatControl _formatControl;
        private Panel _formatContainer;
        /// <summary>
        /// Number of page nodes whose base component was found. Each create callback counts it
        /// down, whether the create succeeded or failed, and initialization starts when it reaches
        /// zero.
        /// </summary>
        private int _loadModelCounter;
        /// <summary>
        /// While a multi-component add is in progress, counts the callbacks still to come. When it
        /// is already zero on a callback, that callback finishes the whole batch.
        /// </summary>
        private int _selectionCounter;
        private int _reorderCounter;
        /// <summary>
        /// Fonts still waiting for a load callback from the page editor.
        /// </summary>
        private int _fontLoadCounter;
        private bool _multiSelection;
        private bool m_loadingModel;
        private bool _isSelfUpdating;
        private bool _proVersionMessage;
        private bool _undoDepth;
        private string _tempPageXml;
        private Comparison<FPComponent> _componentComparison;
        private Comparison<ContentControl> _compareByDepth;
        private Comparison<ContentControl> _compareByName;
        private Comparison<ContentControl> _compareByComponent;
        private Comparison<ContentControl> _compareByTimeIn;
        private static NumberFormatInfo _decimalFormatInfo;
        private string m_resourceCache;
        private BackgroundWorker _chartLoader;
        private RichChart.RichChart _tempChart;
        private static DesignControl _manager;
        private PageEditorControl _pageEditor;
        private PageEditorLayoutControl _pageEditorLayout;
        private bool _isFlashCall;
        private bool _isDeleting;
        private bool m_busy;
        private int _nodeId;
        private ComponentModel _model;
        private bool _editMode;
        private bool m_previewMode;
        private Comparison<ContentControl> _comparison;
        private Sort _currentSort;
        private bool _isReordering;
        private Control _deactivatedControl;
        /// <summary>
        /// A paste that arrived during a load. It is replayed once the page has finished loading.
        /// </summary>
        private IDataObject _pendingPasteRequest;
        private Point _pendingPasteLocation;
        private bool _isDeactivating;
        private bool _allCollapsed;
        private bool _allInvisible;
        private bool _allTrulyLocked;
        private bool _allLocked;

        public event EventHandler ContentChanged;
        public event EventHandler SelectionChanged;
        public event FontLoadEventHandler FontLoad;

        private void Reset()
        {
            // Raised first so that running workers and late callbacks stop as soon as they next
            // check the flag.
            LoadCanceled = true;

            _pageEditor.Stop();
            RapidSpellCheckManager.Instance.Suspend();

            _proVersionMessage = false;

            _selectedComponents.Clear();
            _tempSelectedComponents.Clear();
            _formatControl.SuspendLayout();
            _formatControl.SendToBack();
            _formatControl.Reset();

            _contentPanel.SuspendLayout();
            _contentPanel.Clear();
            _pendingPasteRequest = null;
            _contentPanel.ResumeLayout();

            _formatControl.ResumeLayout();

            // Each PreviewKeyDown handler is detached before CleanUp so the discarded controls
            // stop routing keys to this control.
            foreach (var component in _components)
            {
                if (component.ContentControl != null)
                {
                    component.ContentControl.PreviewKeyDown -= Control_PreviewKeyDown;
                }

                component.CleanUp();
            }
            foreach (var fbComponent in _tempComponents)
            {
                if (fbComponent.ContentControl != null)
                {
                    fbComponent.ContentControl.PreviewKeyDown -= Control_PreviewKeyDown;
                }

                fbComponent.CleanUp();
            }

            _components.Clear();
            _tempComponents.Clear();
            // -1 because CS_CreateComponentComplete increments before use, so the first component
            // with a z attribute gets 0.
            _zIndex = -1;
            _reorderCounter = 0;
            _multiSelection = false;

            // The keys are copied first because assigning through the indexer while enumerating
            // Keys would invalidate the enumerator. Every label counter then goes back to 1.
            var keys = new List<string>(_contentLabels.Count);
            foreach (var label in _contentLabels.Keys)
            {
                keys.Add(label);
            }
            foreach (var key in keys)
            {
                _contentLabels[key] = 1;
            }

            // Each wait only returns after the matching worker has started and signalled. A null
            // field means no such worker was queued.
            if (contentLoaderSignal != null)
                contentLoaderSignal.WaitOne();
            if (initializeComponentsSignal != null)
                initializeComponentsSignal.WaitOne();

            // This empty lock blocks until loadmodelComponents has released _createComponentLock,
            // meaning the controls it was building are finished or cleaned up.
            lock (_createComponentLock)
            {
            }
            // finishComplete is already posted but has not run yet, so it is flagged to discard
            // instead of display.
            if (invokeFinish)
                cancelAfterFinish = true;
            // Cleared only after both workers have drained, so they cannot see a stale false.
            LoadCanceled = false;

            contentLoaderSignal = null;
            initializeComponentsSignal = null;
            // The page editor's own reset runs on the thread pool and is not awaited here.
            ThreadPool.QueueUserWorkItem(_pageEditor.Reset);
            LoadModel();
        }

        internal void LoadModel(string pageXml)
        {
            // A Reset is in progress, so the request is dropped.
            if (LoadCanceled)
            {
                return;
            }
            // A null or empty page changes nothing, and no load state is set.
            if (!string.IsNullOrEmpty(pageXml))
            {
                LoadingModel = true;
                _multiSelection = false;

                _loadModelCounter = 0;
                _selectionCounter = 0;
                _reorderCounter = 0;
                _fontLoadCounter = 0;

                var document = new XmlDocument();
                document.LoadXml(pageXml);
                // Only the children of the root's Phase element are read as components.
                var root = document.DocumentElement["Phase"];
                var list = root.ChildNodes;

                if (list.Count > 0)
                {
                    var originalFonts = FileManager.Current.FlashFonts;
                    fonts = new List<string>();
                    foreach (XmlNode node in list)
                    {
                        // Every node needs a baseID attribute holding a Guid. A missing attribute
                        // or a malformed value throws here.
                        var baseId = new Guid(node.Attributes["baseID"].Value);
                        var fbBase = GetBaseComponent(baseId);

                        // Nodes whose base component is not found are skipped and do not count
                        // toward _loadModelCounter.
                        if (fbBase != null)
                        {
                            // Counts every node kept. CS_CreateComponentComplete counts this down and
                            // starts initializeComponents when it reaches 0.
                            _loadModelCounter++;

                            var component = new FPComponent(fbBase, node);

                            _tempComponents.Add(component);

                            // Builds a list of distinct, non-empty font names. For example, two
                            // components that both use the same font add it only once, so the
                            // later font load requests it once.
                            var properties = component.GetAllProperties(DataType.Font);
                            foreach (var property in properties)
                            {
                                if (string.IsNullOrEmpty(property.Value) || fonts.Contains(property.Value))
                                {
                                    continue;
                                }
                                fonts.Add(property.Value);
                            }
                        }
                    }

                    // Created before the worker is queued, so that a Reset arriving in between has
                    // something to wait on.
                    contentLoaderSignal = new AutoResetEvent(false);
                    ThreadPool.QueueUserWorkItem(loadmodelComponents);
                }
            }
        }


        private void loadmodelComponents(object o)
        {
            // Building controls is background work, so it runs at the lowest thread priority.
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;
            lock (_createComponentLock)
            {
                // Signalled only while the lock is held. Reset's wait followed by its empty lock
                // therefore blocks until this method returns.
                contentLoaderSignal.Set();
                if (LoadCanceled)
                    return;

                var controlsToLoad = new List<ContentControl>();

                foreach (var fbComponent in _tempComponents)
                {
                    // Spell checking is suspended again for every component because creating a
                    // control may turn it back on.
                    RapidSpellCheckManager.Instance.Suspend();

                    var content = getContentControl(fbComponent);
                    if (content != null)
                    {
                        controlsToLoad.Add(content);
                    }

                    if (LoadCanceled)
                        break;
                }

                // On a cancel, the controls built so far are disposed so they do not survive the
                // reset.
                if (LoadCanceled)
                {
                    foreach (var content in controlsToLoad)
                        cleanContentControl(content);
                }
                controlsToLoad.Clear();
            }
        }

        private void loadFlashComponents(object o)
        {
            var originalFonts = FileManager.Current.FlashFonts;
            // Expects the distinct font list that LoadModel gathered.
            var flashFonts = o as List<string>;
            if (flashFonts.Count > 0)
            {
                // The counter is set to the full count before any request goes out, so early
                // callbacks cannot bring it to zero too soon.
                _fontLoadCounter = flashFonts.Count;
                foreach (var font in flashFonts)
                {
                    // A font that is missing from the local font folder is reported, but loading
                    // it is still requested, so its callback still counts down.
                    if (!originalFonts.Contains(font))
                    {
                        Announcer.AnnounceExclamation(@"" + font +
                                                      " is not in your Belnotro fonts folder. Missing fonts will not display.\r\nContact the story's creator to obtain the missing font(s).\r\nDetails about Belnotro and font licences are available in the forums at forum.example.",
                                                      "Fonts Missing");
                    }
                    _pageEditor.AS_LoadFont(font);
                }
            }
            else
            {
                // A page with no fonts goes straight on to creating components.
                LoadTempComponents(null);
            }
        }

        internal void CS_FontLoadComplete(bool success, string font)
        {
            // The lock keeps concurrent callbacks from racing on the counter.
            lock (_fontLoadLock)
            {
                if (LoadCanceled)
                    return;
                _fontLoadCounter--;

                // A failed font is reported but still counts as done, so a bad font cannot stall
                // the page load.
                if (!success)
                {
                    Announcer.AnnounceExclamation("There is a problem with this font: " + font, "Font Loader");
                }

                if (FontLoad != null)
                {
                    FontLoad(success, font);
                }

                // Example: with 3 fonts the counter starts at 3, and the third callback,
                // successful or not, brings it to 0 and starts component creation.
                if (_fontLoadCounter < 1)
                {
                    LoadTempComponents(null);
                }
            }
        }

        private void LoadTempComponents(object o)
        {
            // When called on the control's own thread, the call is re-queued to the thread pool so
            // the create requests are issued from another thread.
            if (!InvokeRequired)
            {
                ThreadPool.QueueUserWorkItem(LoadTempComponents);
                return;
            }

            var minLoadCount = 0;
            // During a page load, one instance of each distinct Component type is created first
            // and marked Preload so the batching skips it later. For example, five components of
            // two types give componentsToLoad = 2 and two create requests.
            if (LoadingModel)
            {
                preloading = true;
                _componentEnumerator = null;
                componentsToLoad = 0;

                var visibleComponents = new Dictionary<Component, bool>();
                _componentEnumerator = new List<FPComponent>(_tempComponents).GetEnumerator();

                var array = _tempComponents.ToArray();
                foreach (var component in array)
                {
                    if (!visibleComponents.ContainsKey(component.Base.Component))
                    {
                        visibleComponents[component.Base.Component] = true;
                        componentsToLoad++;
                        // If the page editor refuses a create request, preloading stops here, and
                        // the remaining components are neither marked nor requested.
                        if (!loadTempComponent(component))
                        {
                            return;
                        }
                        component.Preload = true;
                    }
                    minLoadCount++;
                }
            }
            else
            {
                componentsToLoad = 0;
                // With more than one pending component, the enumerator walks a copy, because
                // CS_CreateComponentComplete removes components from _tempComponents and would
                // otherwise invalidate it.
                if (!LoadingModel && _tempComponents.Count > 1)
                {
                    var componentsArray = _tempComponents.ToArray();
                    _componentEnumerator = new List<FPComponent>(componentsArray).GetEnumerator();
                }
                else
                {
                    _componentEnumerator = _tempComponents.GetEnumerator();
                }
                loadMoreComponents();
            }
        }

        private void loadMoreComponents()
        {
            // Nothing is pending, or no enumerator has been set up yet.
            if (_tempComponents.Count == 0 || _componentEnumerator == null)
            {
                return;
            }

            //if we're still loading one  component then don't try to load more
            componentsToLoad--;
            // Batch rule: with 5 requests outstanding, the first four callbacks return here and
            // the fifth drops the count to 0. Outside a page load the count starts at 0, so the
            // first call goes to -1 and passes straight through.
            if (componentsToLoad > 0)
            {
                return;
            }
            if (preloading)
            {
                preloading = false;
            }
            lock (loadComponentsLock)
            {
                componentsToLoad = 0;
                try
                {
                    // Up to five create requests go out per batch. Components already created by
                    // the preload pass are skipped and not counted.
                    while (componentsToLoad < 5 && _componentEnumerator.MoveNext())
                    {
                        if (_componentEnumerator.Current != null && !_componentEnumerator.Current.Preload)
                        {
                            componentsToLoad++;
                            loadTempComponent(_componentEnumerator.Current);
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    Console.WriteLine("Invalid Exception");
                }
            }
        }

        internal void StartLoadingComponents()
        {
            // An empty page skips preloading and finishes at once.
            if (_tempComponents.Count > 0)
            {
                var resourcesFound = new Dictionary<string, bool>();
                // preload images.....
                foreach (var component in _tempComponents)
                {
                    var resources = component.GetUsedResources();
                    foreach (var resource in resources)
                    {
                        // A plain, case-sensitive substring test, so only lowercase .png, .jpg and
                        // .gif resources are preloaded. The dictionary ensures each image is
                        // requested once.
                        if (resource.Contains(".png") || resource.Contains(".jpg") || resource.Contains(".gif"))
                        {
                            resourcesFound[resource] = true;
                        }
                    }
                }

                foreach (var resource in resourcesFound.Keys)
                {
                    _pageEditor.AS_PreloadImage(resource);
                }
                // Font loading comes last because its completion is what starts component
                // creation.
                loadFlashComponents(fonts);
            }
            else
            {
                //Signal DesignController we're finished
                if (InvokeRequired)
                {
                    // Finishing touches the UI, so when called from another thread it is
                    // marshalled to the control's thread.
                    Invoke(new voidDelegate(startLoadingComponentsBlankPage));
                }
                else
                {
                    startLoadingComponentsBlankPage();
                }
            }
        }

        private void startLoadingComponentsBlankPage()
        {
            // A blank page needs only the end-of-load steps: clear the loading state, tell the
            // editor, and raise the page-loaded notification.
            LoadingModel = false;
            Busy = false;
            _pageEditor.AS_PageLoadComplete();
            OnPageLoaded();

            // A paste that was held back during the load is applied now.
            if (_pendingPasteRequest != null)
            {
                Paste(_pendingPasteRequest, _pendingPasteLocation, false);
                _pendingPasteRequest = null;
            }

            RapidSpellCheckManager.Instance.Resume();
            // The collapse state restarts as expanded, so the checkbox is set back to its collapse
            // image.
            _allCollapsed = false;
            _collapseAllCheckBox.Image = Properties.Resources.collapse_all;
        }
        
        internal void CS_CreateComponentComplete(Guid id, bool success)
        {
            if (LoadCanceled)
            {
                return;
            }

            // Looked up only among pending components, so a callback arriving after Reset cleared
            // them finds nothing and is ignored.
            var component = GetComponent(id, _tempComponents);

            ContentControl control = null;
            if (success && component != null)
            {
                // Every created component that has a z attribute advances the counter, and a
                // placeholder of -1 is replaced. Example: right after Reset, the first two such
                // components take 0 and 1, and a -1 on the second becomes "1".
                var attribute = component["z"];
                if (attribute != null)
                {
                    _zIndex++;

                    if ("-1".Equals(attribute.Value))
                    {
                        component["z"].Value = _zIndex.ToString();
                    }
                }
                UpdateLabel(component);

                _components.Add(component);
                component.AttributeValueChanged += Component_AttributeValueChanged;
                component.PropertyValueChanged += Component_PropertyValueChanged;

                // Outside a page load this is an interactive add, so the component is initialized,
                // given a control and shown at once.
                if (!LoadingModel)
                {
                    if (!initComponent(component))
                    {
                        return;
                    }
                    control = getContentControl(component);
                    if (control == null)
                    {
                        return;
                    }
                    _tempComponents.Remove(component);

                    // For a multi-component add, components are gathered until the counter runs
                    // out. The last callback then adds all top-level controls together, selects
                    // them and refreshes the format panel.
                    if (_multiSelection)
                    {
                        _tempSelectedComponents.Add(component);
                        if (_selectionCounter > 0)
                        {
                            _selectionCounter--;
                        }
                        else
                        {
                            _multiSelection = false;
                            _pageEditor.AS_AddComponentsToStage();
                            DeactivateControl(control);
                            OnContentChanged();

                            var controlsToAdd = new List<ContentControl>();
                            var children = new List<ContentControl>();
                            foreach (var tempComponent in _tempSelectedComponents)
                            {
                                tempComponent.ContentControl.UpdateValues();
                                // Only ungrouped components are added to the panel and selected. A
                                // group component receives its members' controls as children.
                                if (tempComponent.GroupID == Guid.Empty)
                                {
                                    controlsToAdd.Add(tempComponent.ContentControl);
                                    AddToSelectedComponents(tempComponent);
                                    tempComponent.ContentControl.Selected = true;
                                    _pageEditor.AS_AddToSelection(tempComponent.ID);
                                    if (tempComponent.Base.ID == DomainConstants.DefaultGroupComponentId)
                                    {
                                        children.Clear();
                                        foreach (var child in _components)
                                        {
                                            if (child.GroupID == tempComponent.ID)
                                            {
                                                children.Add(child.ContentControl);
                                            }
                                        }
                                        tempComponent.ContentControl.SetChildren(children.ToArray());
                                    }
                                }
                            }
                            _formatControl.UpdateControls(_selectedComponents);
                            _contentPanel.AddRange(controlsToAdd.ToArray());
                            _tempSelectedComponents.Clear();
                            _pageEditor.UpdateImage();
                            Busy = false;
                        }
                    }
                    else
                    {
                        _pageEditor.AS_AddComponentsToStage();
                        OnContentChanged();
                        control.UpdateValues();
                        if (component.Base.ID == DomainConstants.DefaultGroupComponentId)
                        {
                            var children = new List<ContentControl>();
                            foreach (var child in _components)
                            {
                                if (child.GroupID == component.ID)
                                {
                                    children.Add(child.ContentControl);
                                }
                            }
                            control.SetChildren(children.ToArray());
                        }
                        _contentPanel.Add(control);
                        // A single add replaces the current selection with the new component and
                        // focuses its control.
                        ReplaceSelection(component);
                        control.Focus();
                        _pageEditor.UpdateImage();
                        Busy = false;
                    }

                }
            }
            else
            {
                // The error is shown only for a failed create of a known component. The failed
                // component is dropped from the pending list either way.
                if (!success && component != null)
                {
                    MessageBox.Show(this, @"There is an error in the component." +
                                          Environment.NewLine + @"Please contact the component’s creator.", @"Error");
                }
                if (component != null)
                {
                    _tempComponents.Remove(component);
                }
            }

            // During a page load every callback counts down, failures included, so initialization
            // still starts once all nodes have reported.
            if (LoadingModel)
            {
                _loadModelCounter--;
                if (_loadModelCounter == 0)
                {
                    initializeComponentsSignal = new AutoResetEvent(false);
                    ThreadPool.QueueUserWorkItem(initializeComponents);
                }
            }

            // Every callback, successful or not, drives the next batch.
            loadMoreComponents();
        }

        private void initializeComponents(object o)
        {
            lock (initializeComponentsLock)
            {
                // Signalled while the lock is held, so Reset's wait knows this worker has started.
                initializeComponentsSignal.Set();

                try
                {
                    foreach (var component in _components)
                    {
                        // A component whose attributes the editor rejects is still left in the
                        // list, and the loop goes on to the next one.
                        initComponent(component);
                        if (LoadCanceled)
                            break;
                    }
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                // Waits for loadmodelComponents to finish building controls before the page is
                // finished.
                lock (_createComponentLock)
                {
                }
                if (LoadCanceled)
                    return;

                _tempComponents.Clear();
            }
            // Both flags are set before the post so that a Reset running before finishComplete can
            // mark the result for discard.
            cancelAfterFinish = false;
            invokeFinish = true;
            if (InvokeRequired)
            {
                // Posted asynchronously, so this worker does not block on the UI thread.
                BeginInvoke(new EventHandler(finishComplete));
            }
            else
            {
                finishComplete(null, null);
            }
        }

        private void finishComplete(object o, EventArgs e)
        {
            invokeFinish = false;
            // A cancelled or superseded load disposes every loaded control and cleans up every
            // component instead of showing them.
            if (LoadCanceled || cancelAfterFinish)
            {
                foreach (var component in _components)
                {
                    cleanContentControl(component.ContentControl);
                    component.CleanUp();
                }
                cancelAfterFinish = false;
                return;
            }
            cancelAfterFinish = false;
            _pageEditor.AS_PageLoadComplete();
            LoadingModel = false;
            Busy = false;
            OnPageLoaded();
            OnContentChanged();

            var controlsToAdd = new List<ContentControl>();
            var children = new List<ContentControl>();
            // Iterates a snapshot of the components.
            foreach (var tempComponent in _components.ToArray())
            {
                tempComponent.ContentControl.UpdateValues();
                // Only ungrouped controls go straight onto the panel. A group component's control
                // receives its members' controls as children.
                if (tempComponent.GroupID == Guid.Empty)
                {
                    controlsToAdd.Add(tempComponent.ContentControl);
                }
                if (tempComponent.Base.ID == DomainConstants.DefaultGroupComponentId)
                {
                    children.Clear();
                    foreach (var child in _components)
                    {
                        if (child.GroupID == tempComponent.ID)
                        {
                            children.Add(child.ContentControl);
                        }
                    }
                    tempComponent.ContentControl.SetChildren(children.ToArray());
                }
            }
            // Replaces the panel's contents with the new page's top-level controls in one step.
            _contentPanel.ReplaceRange(controlsToAdd.ToArray());
            RapidSpellCheckManager.Instance.Resume();
            _pageEditor.UpdateImage();

            // The notice appears once per load, and the flag is then cleared.
            if (_proVersionMessage)
            {
                Announcer.AnnounceInformation(@"This Page includes Pro Version Components." +
                                              Environment.NewLine +
                                              @"You will need Belnotro Pro to edit these Components.",
                                              "Page includes Pro Version Components");
                _proVersionMessage = false;
            }

            // A paste that arrived during the load is applied now that the page is in place.
            if (_pendingPasteRequest != null)
            {
                Paste(_pendingPasteRequest, _pendingPasteLocation, false);
                _pendingPasteRequest = null;
            }
        }

        private void cleanContentControl(object o)
        {
            // Anything that is not a ContentControl, including null, is ignored. Otherwise the key
            // handler is detached and the control is disposed if that has not already happened.
            var content = o as ContentControl;
            if (content != null)
            {
                content.PreviewKeyDown -= Control_PreviewKeyDown;
                if (!content.IsDisposed)
                {
                    content.Dispose();
                }
            }
        }

        private bool loadTempComponent(FPComponent fbComponent)
        {
            // A null component produces no request and reports false.
            if (fbComponent == null)
            {
                return false;
            }
            var id = fbComponent.ID;
            var name = fbComponent.Base.Component.ComponentSWF.Name;
            var path = fbComponent.Base.Component.ClassPath;
            // Returns whether the request was accepted. The created component arrives later
            // through CS_CreateComponentComplete.
            return _pageEditor.AS_CreateComponent(id, name, path);
        }

        private ContentControl getContentControl(FPComponent component)
        {
            try
            {
                // Every control shares the same context menu and key handler, which Reset and
                // cleanContentControl detach again.
                var content = new ContentControl(component);
                content.ContextMenuStrip = _contextMenu;
                content.PreviewKeyDown += Control_PreviewKeyDown;
                return content;
            }
            catch (Exception ex)
            {
                // A failure during a cancelled load is expected and returns null; any other
                // failure is rethrown.
                if (!LoadCanceled)
                    throw ex;
                return null;
            }
        }

        private bool initComponent(FPComponent component)
        {
            if (component == null)
            {
                return false;
            }
            try
            {
                var attributes = component.Attributes.Length;
                foreach (var attribute in component.Attributes)
                {
                    // Every attribute except id and baseID is sent to the page editor. The first
                    // one it refuses stops initialization and returns false.
                    if (!attribute.Name.Equals("id") && !attribute.Name.Equals("baseID") &&
                        !_pageEditor.AS_UpdateKnownComponentProperty(component.ID, attribute.Name, attribute.Value))
                    {
                        return false;
                    }
                    if (LoadCanceled)
                        return false;
                }
                // Group membership is sent only after every attribute has been accepted.
                SendCreateGroup(component.ID, component.ID, component.Group);
                return true;
            }
            catch (NullReferenceException)
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container of child components before the base class disposes
            // the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
