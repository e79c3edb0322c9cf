/*
 * Keeps the design surface's page state and drives how a page's components are loaded, reloaded
 * and inserted. The constructor wires the page editor's input events, builds the format panel and
 * sort choices, reads the default media folders from user preferences and starts a low-priority
 * background worker for chart setup. Setting Model, RefreshContent and ReloadCurrentModelState all
 * end in Reset. The two refresh paths first store regenerated page XML in _tempPageXml, which
 * LoadModel uses once before falling back to the model's own PageXML. InsertComponent resolves a
 * cached base component, asks for any required files and records the whole insert as one compound
 * undo step, which is rolled back if the insert does not reach its end.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Interfaces;
using Belnotro.DesignCenter;
using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.DesignCenter.Properties ;
using Belnotro.DesignCenter.Utils;
using Belnotro.SessionTracking;
using Belnotro.UndoRedo;
using Belnotro.Domain.Management;
using Belnotro.UIComponents.View.CustomControls;
using System.Threading;
using System.Globalization;
using System.Drawing.Imaging;
using System.Drawing;
using System.Reflection;
using Belnotro.UIComponents.View;
using Belnotro.Media;
using Component = FenriVel.Domain.Framework.Model.Domain.Model.Component;

#endregion Using Directives




namespace Belnotro.DesignCenter.View
{
    public partial class DesignControl : System.Windows.Forms.UserControl
    {
        #region Members

        private readonly object resetLock = new object();
        /// <summary>
        /// Maps each page component to the content control that shows it in the component list.
        /// </summary>
        private Dictionary<FPComponent, ContentControl> _contentControls = new Dictionary<FPComponent, ContentControl>();
        private List<FPComponent> _selectedComponents = new List<FPComponent>();
        /// <summary>
        /// Keyed by a base component's ID string. GetBaseComponent adds an entry with the value 1
        /// when it first caches a base, and RefreshContent clears this and _baseComponents
        /// together, so the two stay in step and the Add call never meets an existing key.
        /// </summary>
        private Dictionary<string, int> _contentLabels = new Dictionary<string, int>();
        /// <summary>
        /// Lazily filled cache of base components, searched linearly by GetBaseComponent and
        /// emptied by RefreshContent so bases are rebuilt from the current component manager.
        /// </summary>
        private List<FPComponentBase> _baseComponents = new List<FPComponentBase>();

        private int _zIndex = -1;


        private readonly object _createComponentLock = new Object();
        private readonly object _fontLoadLock = new Object();

        private readonly object loadComponentsLock = new Object();

        private readonly object initializeComponentsLock = new Object();

        /// <summary>
        /// Live list of the components on the current page. GetComponents, PageContainsComponent
        /// and EditVideo all scan it in list order.
        /// </summary>
        private List<FPComponent> _components = new List<FPComponent>();
        /// <summary>
        /// InsertComponent puts a new component here before asking the page editor to create it, so
        /// it is held between the request and the creation.
        /// </summary>
        private List<FPComponent> _tempComponents = new List<FPComponent>();
        private List<FPComponent> _tempSelectedComponents = new List<FPComponent>();
        /// <summary>
        /// Rebuilt and sorted by UpdateEffects; the Effects property hands out a copy as an array,
        /// so callers cannot change this list.
        /// </summary>
        private List<FPEffectBase> _baseEffects = new List<FPEffectBase>();

        private readonly object _updateLock = new Object();
        private Dictionary<Guid, string[]> _appearanceValues = new Dictionary<Guid, string[]>();

        private readonly object _reorderLock = new Object();
        private readonly object _deleteLock = new Object();
        private readonly object _pasteLock = new Object();
        private readonly object _propertyUpdateLock = new Object();

        #endregion

        #region Properties

        public DesignControl()
        {
            // Each new instance becomes the static manager, so Manager returns the most recently
            // constructed control and only builds one itself when none exists yet.
            _manager = this;

            // A hosting designer sets Site with DesignMode true; effects are read from the
            // application's component manager only when the control runs outside such a designer.
            if ((this.Site == null)
                || (!this.Site.DesignMode))
            {
                this.UpdateEffects();
            }

            this.InitializeComponent();

            // The layout control owns the page editor and the timeline; this control keeps a
            // direct reference to the editor for its event wiring and calls.
            this._pageEditorLayout = new PageEditorLayoutControl();
            this._pageEditor = _pageEditorLayout.PageEditor;

            this._pageEditor.PreviewKeyDown += this.Control_PreviewKeyDown;
            this._pageEditor.DragEnter += this.Control_DragEnter;
            this._pageEditor.DragDrop += this.Control_DragDrop;
            this._pageEditor.MouseDown += this._pageEditor_MouseDown;

            this._formatControl = new FormatControl ();
            this._formatControl.Dock = DockStyle.Fill;

            this._formatContainer = new Panel();
            this._formatContainer.Dock = DockStyle.Fill;

            this._formatContainer.Controls.Add(this._formatControl);
            // Passing null hides the format control behind an empty placeholder panel until a page
            // or component supplies its own properties control.
            this.SetPagePropertriesControl(null);


            // The comparison delegates are created once here and reused for every sort instead of
            // being allocated per sort.
            _componentComparison = new Comparison<FPComponent>(CompareComponent);
            _compareByDepth = new Comparison<ContentControl>(CompareContentControlsByDepth);
            _compareByName = new Comparison<ContentControl>(CompareContentControlsByName);
            _compareByComponent = new Comparison<ContentControl>(CompareContentControlsByComponent);
            _compareByTimeIn = new Comparison<ContentControl>(CompareContentControlsByTimeIn);

            // Items are added in this order so that index 0, set below, makes the page timeline
            // order (Sort.TimeIn) the default sort.
            GenericItem<string, Sort> item = new GenericItem<string, Sort>("Page Timeline", Sort.TimeIn);
            _sortComboBox.Items.Add(item);

            item = new GenericItem<string, Sort>("Name", Sort.Name);
            _sortComboBox.Items.Add(item);

            item = new GenericItem<string, Sort>("Component", Sort.Component);
            _sortComboBox.Items.Add(item);

            item = new GenericItem<string, Sort>("Depth", Sort.Depth);
            _sortComboBox.Items.Add(item);

            this._sortComboBox.SelectedIndex = 0;

            // Each preference must exist, because ToString is called on the returned value
            // directly; these four folders seed the open-file dialogs through
            // GetCurrentFileDirectory.
            this.CurrentGraphicDir = this.ApplicationManager.GetValue("UserPreferences.DefaultGraphicLocation").ToString();
            this.CurrentAudioDir = this.ApplicationManager.GetValue("UserPreferences.DefaultAudioLocation").ToString();
            this.CurrentVideoDir = this.ApplicationManager.GetValue("UserPreferences.DefaultVideoLocation").ToString();
            this.CurrentFlashDir = this.ApplicationManager.GetValue("UserPreferences.DefaultFlashLocation").ToString();

            // Resource renames or replacements reported by the resource manager are forwarded by
            // name to UpdateComponentsResources.
            this.ApplicationManager.ResourceManager.ResourceChanged += this.ResourceManager_ResourceChanged;

            // The chart is built on a worker thread so the constructor does not wait for it;
            // _tempChart is assigned on that thread when the work completes.
            _chartLoader = new System.ComponentModel.BackgroundWorker();
            _chartLoader.DoWork += this.ChartInit;
            _chartLoader.RunWorkerAsync();

            // The load threads ask InvokeRequired, which under Mono stays false until the control
            // has a window of its own (.NET asks a parent that has one), so the window is made
            // here, on the thread that owns the control, even while it is hidden.
            this.CreateHandle();
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread at the lowest priority. Any exception is
        /// swallowed, so a failed chart construction leaves _tempChart as it was and does not stop
        /// the control from loading.
        /// </summary>
        private void ChartInit(object sender, DoWorkEventArgs e)
        {
            try
            {
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                this._tempChart = new RichChart.RichChart();
            }
            catch { }
        }

        private void ResourceManager_ResourceChanged(object sender, ResourceChangedEventArgs e)
        {
            this.UpdateComponentsResources(e.ResourceName);
        }

        /// <summary>
        /// Gets the manager.
        /// </summary>
        public static DesignControl Manager
        {
            // Creates a control only when no instance has been constructed, because the
            // constructor already stores itself in _manager.
            get
            {
                if (_manager == null)
                {
                    _manager = new DesignControl();
                }
                return _manager;
            }
        }

        public void ShowPageProperties()
        {
            // Showing page properties is done by clearing the component selection.
            this.DeselectAll(true);
        }

        /*---TimelineControl-----------------------------------*/

        public List<FPComponent> Components
        {
            // Returns the live list rather than a copy, so changes made by callers change the
            // page's component set directly.
            get { return this._components; }
        }

        public int ComponentCount
        {
            get { return this._components.Count; }
        }

        /*---Model-----------------------------------*/

        public ApplicationManagerBase ApplicationManager
        {
            get { return ApplicationManagerBase.Current; }
        }

        public bool PageEditorVisible
        {
            get { return this._pageEditorLayout.PageEditorVisible; }
            // Applies only on a real change, and sets the timeline to the same visibility first,
            // so showing the editor shows both and hiding it hides both; TimelineVisible can still
            // change the timeline alone afterwards.
            set
            {
                if (this._pageEditorLayout.PageEditorVisible != value)
                {
                    this._pageEditorLayout.TimeLineVisible = value;
                    this._pageEditorLayout.PageEditorVisible = value;                    
                }
            }
        }

        public PageEditorControl PageEditor
        {
            get { return this._pageEditor; }
        }

        public PageEditorLayoutControl PageEditorLayout
        {
            get { return this._pageEditorLayout; }
        }

        public SWFControl TimeLine
        {
            get { return this._pageEditorLayout.TimeLine; }
        }

        public bool TimelineVisible
        {
            get { return this.PageEditorLayout.TimeLineVisible; }
            set { this.PageEditorLayout.TimeLineVisible = value; }
        }

        /// <summary>
        /// Returns the container panel that stacks the format control with any page properties
        /// control; FormatTabControl gives the format control itself.
        /// </summary>
        public Control FormatControl
        {
            get { return this._formatContainer; }
        }

        public FormatControl FormatTabControl
        {
            get { return _formatControl; }
        }

        /// <summary>
        /// Gets/Sets the control flag (lock) for new drawing
        /// </summary>
        public bool LoadingModel
        {
            get { return m_loadingModel; }
            private set { m_loadingModel = value; }
        }

        private bool IsFlashCall
        {
            get { return _isFlashCall; }
            set { _isFlashCall = value; }
        }

        public bool IsDeleting
        {
            get { return _isDeleting; }
            private set { _isDeleting = value; }
        }

        public bool Busy
        {
            // Reports busy while a model is loading even if m_busy is false, so setting Busy to
            // false during a load still leaves it true.
            get 
            {
                if (m_busy || this.LoadingModel)
                {
                    return true;
                }
                return false;
            }
            private set { m_busy = value; }
        }

        public int NodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        internal UndoController UndoController
        {
            get { return this.ApplicationManager.UndoController; }
        }

        internal bool InUndoRedo
        {
            get { return UndoController.InUndoRedo; }
        }

        internal bool UndoRedoPaused
        {
            get { return UndoController.Paused ; }
        }

        private String ResourceCache
        {
            // The folder path is worked out once under the temporary directory, but its existence
            // is checked on every read, so a deleted folder is created again. If it cannot be
            // created, the temporary directory itself is used and remembered.
            get
            {
                if (String.IsNullOrEmpty(this.m_resourceCache))
                {
                    this.m_resourceCache = Path.Combine(FileManager.Current.TemporaryDirectory, "ResourceCache");
                }

                if (!Directory.Exists(this.m_resourceCache))
                {
                    try
                    {
                        Directory.CreateDirectory(this.m_resourceCache);
                    }
                    catch
                    {
                        this.m_resourceCache = FileManager.Current.TemporaryDirectory;                        
                    }
                }
                return this.m_resourceCache;
            }
        }

        public ComponentModel Model
        {
            get { return _model; }
            set
            {
                // False only when both the old and the new model are null. Null to model loads the
                // page, model to null resets to clear it, and null to null skips the load and
                // reset.
                bool managerIsNotEmpty = (value != null) || (_model != null);

                if (value == null)
                {
                    // Clearing the model also clears the node ID that undo steps created by this
                    // control are tagged with.
                    this._nodeId = 0;
                }

                this._model = value;

                if (managerIsNotEmpty)
                {
                    // Set before Reset so that Busy reports true and InsertComponent refuses new
                    // components while the page is rebuilt; it is not cleared in this setter.
                    this.LoadingModel = true;

                    this.OnLoadingPage();

                    this.Reset();
                }
            }
        }

        #endregion

        #region AllControl

        #region Properties

        internal bool MultiSelection
        {
            // True only when more than one component is selected; a single selection or none gives
            // false.
            get { return this._selectedComponents.Count > 1; }
        }

        /// <summary>
        /// Gets/Sets whether the control is in edit mode. 
        /// </summary>
        internal bool EditMode
        {
            get { return _editMode; }
            set { _editMode = value; }
        }

        internal bool PreviewMode
        {
            get { return m_previewMode; }
            // Entering preview pauses undo recording and leaving it resumes recording, so changes
            // made while previewing are not recorded as undo steps.
            set
            {
                m_previewMode = value;
                if (m_previewMode)
                {
                    UndoController.Pause();
                }
                else
                {
                    UndoController.Resume();
                }
            }
        }

        internal FPEffectBase[] Effects
        {
            get { return this._baseEffects.ToArray(); }
        }

        

        #endregion

        internal static NumberFormatInfo DecimalFormatInfo
        {
            // Built once and cached: a copy of the en-US number format with explicit "." decimal
            // and "," group separators, so numbers are formatted the same whatever the user's
            // culture is. The copy keeps these settings off the culture object itself.
            get
            {
                if (_decimalFormatInfo == null)
                {
                    _decimalFormatInfo = (NumberFormatInfo)new CultureInfo("en-US").NumberFormat.Clone();
                    _decimalFormatInfo.NumberDecimalSeparator = ".";
                    _decimalFormatInfo.NumberGroupSeparator = ",";
                }
                return _decimalFormatInfo;
            }
        }
        #endregion

        internal Comparison<ContentControl> Comparison
        {
            get { return _comparison; }
        }

        internal Sort CurrentSort { get { return this._currentSort; } }

        /// <summary>
        /// Replaces every wrapper with a new one for each effect the component manager now reports,
        /// then sorts them using FPEffectBase's own ordering.
        /// </summary>
        private void UpdateEffects()
        {
            this._baseEffects.Clear();
            foreach (Effect effect in this.ApplicationManager.ComponentManager.Effects)
            {
                this._baseEffects.Add(new FPEffectBase(effect));
            }
            this._baseEffects.Sort();
        }

        /// <summary>
        /// Returns only top-level components, those whose GroupID is Guid.Empty, as label and
        /// ID-string pairs in page order; grouped components are left out.
        /// </summary>
        public GenericItem<string, string>[] GetComponents()
        {
            List<GenericItem<string, string>> returnList = new List<GenericItem<string, string>>(_components.Count);
            foreach (FPComponent component in _components)
            {
                if (component.GroupID == Guid.Empty)
                {
                    returnList.Add(new GenericItem<string, string>(component.Label, component.ID.ToString()));
                }
            }
            return returnList.ToArray();
        }

        /// <summary>
        /// Collects every page component built from the given base ID, in page order; an empty
        /// array means the page has none.
        /// </summary>
        private FPComponent[] GetComponents(Guid baseID)
        {
            List<FPComponent> returnList = new List<FPComponent>();
            foreach (FPComponent component in _components)
            {
                if (component.Base.ID.Equals(baseID))
                {
                    returnList.Add(component);
                }
            }
            return returnList.ToArray();
        }

        internal string GetCurrentFileDirectory(string filter)
        {
            // Maps a file filter category to its current folder. Any other category reads the
            // default document location from preferences on every call.
            switch (filter)
            {
                case "Graphic":
                    return CurrentGraphicDir;
                case "Video":
                    return CurrentVideoDir;
                case "Audio":
                    return CurrentAudioDir;
                case "Flash":
                    return CurrentFlashDir;
                default:
                    return this.ApplicationManager.GetValue("UserPreferences.DefaultDocumentLocation").ToString();
            }
        }

        /// <summary>
        /// Linear scan that stops at the first component whose base component ID matches.
        /// </summary>
        public bool PageContainsComponent(Guid baseId)
        {
            foreach (FPComponent comp in Components)
            {
                if (comp.Base.Component.ID == baseId)
                {
                    return true;
                }
            }
            return false;
        }

        #region Video Editor

        /// <summary>
        /// Picks one video component on the page, opens the video editor on its source and applies
        /// the result. An MP3 result replaces the video with an audio component; any other result
        /// is stored as a new .flv resource and becomes the component's source.
        /// </summary>
        public void EditVideo()
        {
            FPComponent component = null;

            FPComponent[] components = GetComponents(DomainConstants.DefaultVideoComponentId);

            if (components.Length == 1)
            {
                // With exactly one video on the page it is used without asking.
                component = components[0];
            }
            else if (components.Length > 1)
            {
                // Among several videos, only a single selected one is taken; a second selected
                // video sets the choice back to null and stops the loop, so two selections count
                // as none.
                foreach (FPComponent c in components)
                {
                    if (c.ContentControl.Selected)
                    {
                        if (component == null)
                        {
                            component = c;
                        }
                        else
                        {
                            component = null;
                            break;
                        }
                    }
                }
                if (component == null)
                {
                    // With no unique selection, the user is asked to choose; a null answer leaves
                    // component null and nothing below runs.
                    VideoSelector vs = new VideoSelector();
                    component = vs.GetSelected(components);
                }
            }

            if (component != null)
            {
                string currentVideo = component.GetProperty("source").Value;
                // The source property holds a resource name, which is looked up under the relative
                // "resources" folder.
                string fullPath = Path.Combine("resources", currentVideo);

                VideoEditor ve = new VideoEditor(fullPath);

                // A null or empty result means the editor produced nothing to apply.
                string newResource = ve.EditVideo();

                if (!String.IsNullOrEmpty(newResource))
                {
                    // An MP3 result stands for the video's audio track. A zero-length file means
                    // there was no track to extract, which is reported instead of changing the
                    // page.
                    if (newResource.EndsWith(".mp3", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (new FileInfo(newResource).Length > 0)
                        {
                            bool insertedNewVideo = false;
                            try
                            {
                                // Deleting the video and inserting the audio are grouped as one
                                // undo step, but only when not replaying undo or redo and when
                                // recording is not paused.
                                if (!InUndoRedo && !UndoRedoPaused)
                                {
                                    BeginCompoundDo("Edit Video");
                                }
                                List<FPComponent> componentList = new List<FPComponent>(1) { component };

                                Delete(componentList);

                                // InsertAudio returning null marks the insert as failed, which
                                // makes the finally block below roll back the compound step and
                                // with it the deletion.
                                insertedNewVideo = (InsertAudio(newResource) != null);
                            }
                            finally
                            {
                                if (!InUndoRedo && !UndoRedoPaused)
                                {
                                    // EndCompoundDo reports whether a compound step was recorded;
                                    // rollback is attempted only then and only when the audio was
                                    // not inserted.
                                    bool compounded = UndoController.EndCompoundDo();
                                    if (!insertedNewVideo)
                                    {
                                        if (compounded)
                                        {
                                            UndoController.RollbackUndo();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Announcer.AnnounceInformation("This video does not have an audio track.", "Video Editor");
                        }
                    }
                    else
                    {
                        // Builds the next numbered name from the old one. For "clip-03" the dash
                        // is found, 03 parses to 3, last becomes 4, the base becomes "clip" and
                        // the name is "clip-04.flv". "clip" with no dash gives "clip-01.flv". For
                        // "clip-x" the parse throws before last changes, so last stays 1 and the
                        // base stays "clip-x", giving "clip-x-01.flv".
                        string resourceName = Path.GetFileNameWithoutExtension(newResource);

                        int last = 1;

                        int i = resourceName.LastIndexOf("-");

                        // A trailing dash is skipped because no digits follow it, so "clip-" keeps
                        // its whole name and becomes "clip--01.flv".
                        if ((i > -1) && (i < resourceName.Length - 1))
                        {
                            try
                            {
                                last = int.Parse(resourceName.Substring((i + 1)));
                                last++;

                                resourceName = resourceName.Substring(0, i);
                            }
                            catch (Exception)
                            {}
                        }

                        string newVideoName = string.Format("{0}-{1}{2}.flv",
                                                            resourceName,
                                                            last < 10 ? "0" : "",
                                                            last);

                        // The post-increment forms the name with the current number and then
                        // raises it. If "clip-04.flv" is taken, the first pass forms "clip-04.flv"
                        // again with last becoming 5, and the next pass tries "clip-05.flv". The
                        // leading zero is decided from the value before the increment.
                        while (this.ApplicationManager.ResourceManager.HasResource(newVideoName))
                        {
                            newVideoName = string.Format("{0}-{1}{2}.flv",
                                                            resourceName,
                                                            last < 10 ? "0" : "",
                                                            last++);

                        }

                        // Adding the resource and changing the source property form one undo step.
                        BeginCompoundDo("Edit Video");

                        // AddResource returns the name the resource was stored under; an empty
                        // result means it was not added and the source property stays unchanged.
                        string replacement = AddResource(newVideoName, new BinaryReference(newResource));
                        if (!String.IsNullOrEmpty(replacement))
                        {
                            Property sourceProperty = component.GetProperty("source");
                            
                            // The old and new source values are recorded for undo before the
                            // property itself is changed below.
                            ChangePropertyCommand(component.ID,
                                                  sourceProperty.ParentGroup.ID,
                                                  sourceProperty.Name,
                                                  new[] { sourceProperty.Value },
                                                  new[] { replacement });
                            sourceProperty.Value = replacement;

                        }
                        EndCompoundDo();
                    }
                }
            }
        }
        #endregion

        #region Page

        /// <summary>
        /// A control that is already hosted is only brought to the front. Otherwise every hosted
        /// control except the format control is removed, and the new control, or an empty
        /// placeholder panel when it is null, is added on top.
        /// </summary>
        public void SetPagePropertriesControl(Control control)
        {
            if ((control != null)
                && this._formatContainer.Controls.Contains(control))
            {
                control.BringToFront();
                return;
            }

            foreach (Control c in this._formatContainer.Controls)
            {
                if (!c.Equals(this._formatControl))
                {
                    this._formatContainer.Controls.Remove(c);
                }
            }

            if (control != null)
            {
                this._formatContainer.Controls.Add(control);
                control.BringToFront();
            }
            else
            {
                
                // The placeholder fills the container and covers the format control, which stays
                // hosted so it can be shown again later.
                Panel p = new Panel();
                p.Dock = DockStyle.Fill;
                this._formatContainer.Controls.Add(p);
                p.BringToFront();
            }
        }

        #endregion

        #region ComponentModel
        /// <summary>
        /// Reloads the effect lists in both this control and the timing control, and empties the
        /// base component cache and labels so they are rebuilt. When a model is loaded, the current
        /// edited components are turned into page XML so that Reset rebuilds the page as edited
        /// rather than from the model's stored PageXML.
        /// </summary>
        public void RefreshContent()
        {
            this.UpdateEffects();
            this._formatControl.TimingControl.UpdateEffects();
            this._baseComponents.Clear();
            _contentLabels.Clear();

            if (_model != null)
            {
                _tempPageXml = GeneratePageXml(this._model.PageXML, _components);
            }

            this.Reset();
        }

        internal void LoadModel()
        {
            if (_model != null)
            {
                // _tempPageXml is used at most once: it is cleared before loading, so the next
                // load goes back to the model's PageXML unless a refresh stores new XML first.
                if (String.IsNullOrEmpty(this._tempPageXml))
                {
                    this.LoadModel(_model.PageXML);
                }
                else
                {
                    string s = this._tempPageXml;
                    this._tempPageXml = null;
                    this.LoadModel(s);
                }
            }
        }

        internal void ReloadCurrentModelState()
        {
            // Called from load threads; Invoke runs the reload on the control's own thread and
            // blocks until it finishes, which relies on the handle made in the constructor.
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)((o, e) => this.ReloadCurrentModelState()));
                return;
            }

            // Same snapshot and Reset as RefreshContent, but the effect lists and the base
            // component cache are kept.
            if (this._model != null)
            {
                this._tempPageXml = GeneratePageXml(this._model.PageXML, this._components);
            }

            this.Reset();
        }

        /// <summary>
        /// Returns the cached base for the ID, or builds and caches one. The group ID is served by
        /// a component built here, and any other ID comes from the component manager. If the
        /// manager returns a component with a different ID, the lookup is repeated for that ID, so
        /// asking for A and getting B caches and returns the base for B. A null from the manager
        /// gives null.
        /// </summary>
        private FPComponentBase GetBaseComponent(Guid id)
        {
            foreach (FPComponentBase baseComponent in this._baseComponents)
            {
                if (baseComponent.ID.Equals(id))
                {
                    return baseComponent;
                }
            }

            FPComponentBase newBaseComponent = null;

            Component component = null;

            if (id == DomainConstants.DefaultGroupComponentId)
            {
                component = CreateGroupComponent();
            }
            else
            {
                component = this.ApplicationManager.ComponentManager.GetComponent(id);
            }

            if (component != null)
            {
                if (component.ID.Equals(id))
                {
                    newBaseComponent = new FPComponentBase(component);
                    this._baseComponents.Add(newBaseComponent);
                    _contentLabels.Add(newBaseComponent.Component.ID.ToString(), 1);
                }
                else
                {
                    return this.GetBaseComponent(component.ID);
                }
            }

            return newBaseComponent;
        }

        private Component CreateGroupComponent()
        {
            // Built fully in memory each time it is called, with an empty SWF and the embedded
            // group icon saved as PNG bytes; GetBaseComponent caches the base it wraps, so this
            // runs once per cache lifetime.
            Component component = new Component(DomainConstants.DefaultGroupComponentId, DateTime.Now);
            component.ClassPath = "pageeditor.creategroup";

            ComponentResource resource = new ComponentResource();
            resource.FullyQualifiedPath = "creategroup.swf";
            resource.Resource = new byte[] { };
            component.ComponentSWF = resource;

            resource = new ComponentResource();
            resource.FullyQualifiedPath = "component_group.png";

            using (MemoryStream ms = new MemoryStream())
            {
                Resources.component_group.Save(ms, ImageFormat.Png);
                resource.Resource = ms.ToArray();
            }

            component.Icon = resource;
            component.Label = component.Name = "Group";
            // The group's control settings: appearance, timing and effects panels are on,
            // animation, text effects and key handling are off, and it starts at position and size
            // zero.
            component.ControlXML = "<Controls Appearance=\"true\" Timing=\"true\" Effects=\"true\" Animated=\"false\" UseTextEffects=\"false\" KeyDriven=\"false\" x=\"0\" y=\"0\" width=\"0\" height=\"0\"/>";

            return component;
        }

        /// <summary>
        /// Linear search of the sorted effect wrappers; returns null for an ID not in the current
        /// effect list.
        /// </summary>
        internal FPEffectBase GetBaseEffect(Guid id)
        {
            foreach (FPEffectBase baseEffect in this._baseEffects)
            {
                if (baseEffect.ID.Equals(id))
                {
                    return baseEffect;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search of the given list by component ID; returns null when no component matches.
        /// </summary>
        private FPComponent GetComponent(Guid id, List<FPComponent> components)
        {
            foreach (FPComponent component in components)
            {
                if (component.ID.Equals(id))
                {
                    return component;
                }
            }
            return null;
        }

        public void InsertComponent(Guid id)
        {
            // _emptyPoint means no location, so a component inserted this way keeps its default x
            // and y.
            InsertComponent(id, _emptyPoint);
        }

        public void InsertComponent(Guid id, Point location)
        {
            // Inserts are ignored while a page is loading or when no model is set.
            if (this.LoadingModel || (this._model == null))
            {
                return;
            }

            // The built-in graphic, audio, video, Flash and sound effect components have their own
            // insert routines; every other component must be allowed by the session operation
            // service first.
            if (id.Equals(DomainConstants.DefaultGraphicComponentId))
            {
                this.InsertGraphic(location);
            }
            else if (id.Equals(DomainConstants.DefaultAudioComponentId))
            {
                this.InsertAudio();
            }
            else if (id.Equals(DomainConstants.DefaultVideoComponentId))
            {
                this.InsertVideo(location);
            }
            else if (id.Equals(DomainConstants.DefaultFlashComponentId))
            {
                this.InsertFlash(location);
            }
            else if (id.Equals(DomainConstants.DefaultSoundEffectComponentId))
            {
                this.InsertSoundEffect();
            }
            else if (SessionOperationService.Instance.PerformUserOp("AddComponent", id.ToString()))
            {
                // Set before the file prompts; the cancel and failure paths below set it back to
                // false before returning.
                this.Busy = true;

                FPComponentBase fpComponentBase = this.GetBaseComponent(id);

                if (fpComponentBase != null)
                {
                    FPComponent fpComponent = new FPComponent(fpComponentBase);

                    // Only visual components take the drop location, written into their x and y
                    // properties as strings.
                    if (fpComponent.IsVisual && !location.Equals(_emptyPoint))
                    {
                        fpComponent["x"].Value = location.X.ToString();
                        fpComponent["y"].Value = location.Y.ToString();
                    }

                    // Becomes true only at the very end of the success path; until then, the
                    // finally block treats the insert as failed and rolls back the compound step.
                    bool newResourceAdded = false;

                    try
                    {
                        // Every change made by this insert is grouped into one undo step, unless
                        // an undo or redo is being replayed or recording is paused, as in preview
                        // mode.
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            this.UndoController.BeginCompoundDo(new PageEditorCompoundUndo(string.Format("Insert {0}", fpComponent.Base.Label),
                                                                                           this.NodeId));
                        }

                        // Each required resource pairs a property path, the key, with a file
                        // filter category, the value; every property found under that path needs a
                        // file chosen by the user.
                        if (fpComponentBase.RequiredResources.Count > 0)
                        {
                            // One dialog is reused for all prompts; its folder and filter are
                            // reset for each property.
                            OpenFileDialog ofd = new OpenFileDialog();

                            bool showDlg = true;

                            bool adjustedSize = false;

                            foreach (KeyValuePair<string, string> requiredResource in fpComponentBase.RequiredResources)
                            {
                                foreach (Property property in fpComponent.Group.GetAllPropertiesByPath(requiredResource.Key))
                                {
                                    // The dialog is shown again for the same property until a
                                    // valid file is added or the user cancels.
                                    showDlg = true;
                                    ofd.InitialDirectory = this.GetCurrentFileDirectory(requiredResource.Value);
                                    ofd.Filter = FileFilters.Values(requiredResource.Value);

                                    while (showDlg)
                                    {
                                        if (ofd.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                                        {
                                            string ext = Path.GetExtension (ofd.FileName).ToLower();

                                            // The extension is matched as a substring of the
                                            // filter string, so a lower-cased extension such as
                                            // ".png" passes when the filter text contains it.
                                            if (ofd.Filter.Contains(ext))
                                            {
                                                // AddResource stores the file and returns the
                                                // resource name used; an empty result aborts the
                                                // whole insert.
                                                string replacement = this.AddResource(ofd.FileName);

                                                if (!String.IsNullOrEmpty(replacement))
                                                {
                                                    property.Value = replacement;
                                                    showDlg = false;

                                                    // The component is sized from the first file only,
                                                    // and only from properties directly on its top-level
                                                    // group. The continue goes back to the while test,
                                                    // which ends the loop because showDlg is now false.
                                                    if (adjustedSize || (!fpComponent.Group.Equals (property.ParentGroup)))
                                                    {
                                                        continue;
                                                    }

                                                    if (FileFilters.Values(FileFilter.Picture).Contains(ext))
                                                    {
                                                        
                                                        // The bitmap is opened only to read its size, scaled
                                                        // by GetBestFitToPage, and disposed at once.
                                                        Bitmap bmp = new Bitmap (ofd.FileName);

                                                        Size desired = this.GetBestFitToPage(bmp.Size);

                                                        fpComponent["width"].Value = desired.Width.ToString();
                                                        fpComponent["height"].Value = desired.Height.ToString();

                                                        bmp.Dispose();
                                                        adjustedSize = true;
                                                    }
                                                    else if (FileFilters.Values(FileFilter.Flash).Contains(ext))
                                                    {
                                                        // A temporary movie control is loaded only to read
                                                        // the SWF's stage width and height, then disposed.
                                                        SWFControl s = new SWFControl ();
                                                        s.LoadMovie (ofd.FileName);

                                                        Size desired = this.GetBestFitToPage(new Size (s.GetSWFWidth (), s.GetSWFHeight ()));

                                                        fpComponent["width"].Value = desired.Width.ToString();
                                                        fpComponent["height"].Value = desired.Height.ToString();

                                                        s.Dispose ();
                                                        adjustedSize = true;
                                                    }
                                                    else if (FileFilters.Values(FileFilter.Video).Contains(ext))
                                                    {
                                                        Size desired = this.GetBestFitToPage(AVTools.GetVideoSize(ofd.FileName));

                                                        // An empty fitted size leaves the default width and
                                                        // height in place, but the size still counts as
                                                        // adjusted, so later files do not resize the
                                                        // component.
                                                        if (!desired.IsEmpty)
                                                        {
                                                            fpComponent["width"].Value = desired.Width.ToString();
                                                            fpComponent["height"].Value = desired.Height.ToString();
                                                        }

                                                        adjustedSize = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // A resource that could not be added ends and rolls
                                                    // back the compound step before the insert is
                                                    // abandoned.
                                                    if (!InUndoRedo && !UndoRedoPaused)
                                                    {
                                                        bool compounded = UndoController.EndCompoundDo();
                                                        if (!newResourceAdded)
                                                        {
                                                            if (compounded)
                                                            {
                                                                UndoController.RollbackUndo();
                                                            }
                                                        }
                                                    }
                                                    Busy = false;
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // A file whose extension is not in the filter is
                                                // refused with a warning, and the dialog opens
                                                // again.
                                                Announcer.AnnounceExclamation("\"" + Path.GetFileName(ofd.FileName) + "\" is not a valid file type.",
                                                                "Unknown file type");
                                                showDlg = true;
                                            }
                                        }
                                        else
                                        {
                                            // Cancelling any prompt abandons the whole insert,
                                            // rolling back the compound step so nothing added so
                                            // far stays in undo history.
                                            if (!InUndoRedo && !UndoRedoPaused)
                                            {
                                                bool compounded = UndoController.EndCompoundDo();
                                                if (!newResourceAdded)
                                                {
                                                    if (compounded)
                                                    {
                                                        UndoController.RollbackUndo();
                                                    }
                                                }
                                            }

                                            Busy = false;
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        // Default resources that the component itself uses are copied into the
                        // page's resources before it is created.
                        this.AddUsedResources(fpComponent);

                        if (fpComponent.Base.HasTiming)
                        {
                            // Components with timing start at the editor's current playback time.
                            fpComponent["timeIn"].Value = this._pageEditor.AS_GetCurrentTime();
                        }

                        this.UpdateLabel(fpComponent);

                        // Held here until the page editor has created the component.
                        this._tempComponents.Add(fpComponent);

                        Property[] properties = fpComponent.GetAllProperties(DataType.Font);

                        // When the component has font properties, creation is left to the font
                        // loading path, which _fontLoadCounter tracks. Without fonts, the page
                        // editor is asked to create it right away from its SWF name and class
                        // path.
                        if (properties.Length > 0)
                        {
                            _fontLoadCounter = properties.Length;

                            foreach (Property property in properties)
                            {
                                if (!String.IsNullOrEmpty(property.Value))
                                {
                                    this.LoadFont(property.Value);
                                }
                            }
                        }
                        else
                        {
                            this._pageEditor.AS_CreateComponent(fpComponent.ID,
                                                                fpComponent.Base.Component.ComponentSWF.Name,
                                                                fpComponent.Base.Component.ClassPath);
                        }

                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            // The undo command stores the component's XML so the insert can be
                            // replayed or reversed.
                            InsertComponentCommand command = new InsertComponentCommand ("Insert " + fpComponent.Base.Label,
                                                                                   NodeId,
                                                                                   new [] { fpComponent.Xml });

                            UndoController.Do(command);
                        }

                        this.ApplicationManager.SendCommand(SendCommand.ParentEvent, new object[] { "Format" });

                        // Marks the insert as complete, so the finally block keeps the compound
                        // step instead of rolling it back.
                        newResourceAdded = true;

                        this.PageEditor.Focus();
                    }                   
                    finally
                    {
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            // EndCompoundDo reports whether a compound step was recorded; it is
                            // rolled back only when one was recorded and the insert did not
                            // complete.
                            bool compounded = UndoController.EndCompoundDo();
                            if (!newResourceAdded)
                            {
                                if (compounded)
                                {
                                    UndoController.RollbackUndo();
                                }
                            }
                        }
                    }
                }
            }

            
        }

        /// <summary>
        /// For each resource name the component uses that has a default resource in its base
        /// component, the bytes are added to the page's resource manager. If the manager stores it
        /// under a different name, every property in the component's group that refers to the old
        /// name is updated to the stored name.
        /// </summary>
        private void AddUsedResources(FPComponent component)
        {
            foreach (string resourceName in component.GetUsedResources ())
            {
                FBResource r = component.Base.Component.GetDefaultResource(resourceName);

                if (r != null)
                {
                    string result = this.ApplicationManager.ResourceManager.AddResource(r.Name, new BinaryReference(r.Resource), true);

                    if (!r.Name.Equals(result))
                    {
                        this.UpdateComponentProperties(component.Group, r.Name, result);
                    }
                }
            }
        }

        #endregion
    }
}
