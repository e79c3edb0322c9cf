/*
 * Adapts the application-wide manager base for the main editor. It lazily creates shared managers
 * and caches them in the base class's context data. It relays changes to the current story's nodes
 * and variables as StoryContentChanged and StoryVariablesChanged, and maps preference keys to user
 * preferences. It also dispatches editor commands such as paste and drop. The StoryChanging
 * handler detaches from the outgoing story's nodes, and the StoryChanged handler attaches to the
 * incoming story and rewraps its variables. Drop handling may first download a community model or
 * story, then insert it into the open project or open it as a project.
 */
namespace Belnotro.Main.Management
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Security.Authentication;

    using ICSharpCode.SharpZipLib.Zip;

    using Belnotro.UIComponents.Dialogs;
    using Belnotro.Domain.Management;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Domain.Generic;
    using Belnotro.Domain.Model;
    using Belnotro.ModelComponentDB.Data;
    using Belnotro.Main.Model.Domain;
    using Belnotro.Main.Model.Domain.DTO;
    using Belnotro.Main.Service.Domain;
    using Belnotro.Main.Service.Application;
    using Belnotro.DesignCenter.View;
    using Belnotro.Main.View;
    using Belnotro.Main.Management.Edit;
    using Belnotro.Main.Management.Domain;
    using Belnotro.Domain.Facade;
    using Belnotro.AppCloud.Licensing;
    using Belnotro.Properties;
    using Belnotro.Search.Model;
    using Belnotro.Media;
    using Belnotro.Services;
    using Belnotro.SessionTracking;

    public sealed partial class ApplicationManager : Belnotro.ApplicationManagerBase
    {
        /// <summary>
        /// Suspendible wrapper around the current story's variables. The handler is detached from
        /// this same instance on the next story switch. It is null while no story is current.
        /// </summary>
        private ISuspendibleCoreCollection<IStoryVariable> _variables;

        #region Constructors
        /// <summary>
        /// The base constructor receives the current application context before Initialize runs, so
        /// initialization already sees that context.
        /// </summary>
        public ApplicationManager()
            : base(Belnotro.ApplicationContext.Current)
        {
            this.Initialize();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Raised on every switch to a loaded story and on every change to its variables. The
        /// sender varies: the story-switch sender, the variable wrapper, or the current story.
        /// </summary>
        public override event System.EventHandler StoryVariablesChanged;
        /// <summary>
        /// Runs before the switch, while CurrentStory still refers to the outgoing story, so its
        /// Nodes handler can be removed. Otherwise the old story would keep raising
        /// StoryContentChanged.
        /// </summary>
        private void StoryFileManager_StoryChanging(object sender, EventArgs e)
        {
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.CollectionChanged -=
                    new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Nodes_CollectionChanged);
            }
        }

        private void StoryFileManager_StoryChanged(object sender, EventArgs e)
        {
            // Detaches from the previous wrapper first. A fresh wrapper is created below, and a
            // leftover subscription would keep forwarding changes from a story that is no longer
            // current.
            if (_variables != null)
            {
                _variables.CollectionChanged -= this.StoryVariables_CollectionChanged;
            }
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.CollectionChanged +=
                   new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Nodes_CollectionChanged);

                // The wrapper returned by AsSuspendible is stored and subscribed, so the next
                // switch can unsubscribe this exact instance.
                _variables = StoryFileManager.CurrentStory.Variables.AsSuspendible();
                _variables.CollectionChanged += this.StoryVariables_CollectionChanged;

                // Subscribers are notified once per switch to a loaded story, even if no variable
                // changes afterwards, so they can reload their variable lists.
                if (StoryVariablesChanged != null)
                {
                    StoryVariablesChanged(sender, e);
                }
            }
            else
            {
                // With no story, clearing the reference leaves nothing to detach on the next
                // switch.
                _variables = null;
            }
        }

        /// <summary>
        /// Forwards any add, remove or reset in the variable collection, passing the wrapper as
        /// sender and the collection arguments unchanged.
        /// </summary>
        private void StoryVariables_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (StoryVariablesChanged != null)
            {
                StoryVariablesChanged(sender, e);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Lets code in the assembly raise StoryVariablesChanged directly. The sender is the
        /// current story, which may be null, and the arguments are empty.
        /// </summary>
        internal void OnStoryVariablesChanged()
        {
            if (StoryVariablesChanged != null)
            {
                StoryVariablesChanged(StoryFileManager.CurrentStory, EventArgs.Empty);
            }
        }

        protected override ApplicationManagerBase GetCurrent()
        {
            return ApplicationManagerBase.Current;
        }

        /// <summary>
        /// Created on first access and stored in the base context data under the type's simple
        /// name. Later reads return that same cached instance. The three getters below follow the
        /// same pattern.
        /// </summary>
        public override IComponentManager ComponentManager
        {
            get
            {
                string key = typeof(Belnotro.ModelComponentDB.ComponentManager).Name;
                if (base.GetContextData<IComponentManager>(key) == null)
                {
                    base.AddContextData(key, new Belnotro.ModelComponentDB.ComponentManager());
                }
                return base.GetContextData<IComponentManager>(key);
            }
        }

        public override IModelManager ModelManager
        {
            get
            {
                string key = typeof(Belnotro.ModelComponentDB.ModelManager).Name;
                if (base.GetContextData<IModelManager>(key) == null)
                {
                    base.AddContextData(key, new Belnotro.ModelComponentDB.ModelManager());
                }
                return base.GetContextData<IModelManager>(key);
            }
        }

        public override IResourceManager ResourceManager
        {
            get
            {
                string key = typeof(ResourceManager).Name;
                if (base.GetContextData<IResourceManager>(key) == null)
                {
                    base.AddContextData(key, new ResourceManager());
                }
                return base.GetContextData<IResourceManager>(key);
            }
        }

        public override Belnotro.UndoRedo.UndoController UndoController
        {
            get
            {
                string key = typeof(Belnotro.UndoRedo.UndoController).Name;
                if (base.GetContextData<Belnotro.UndoRedo.UndoController>(key) == null)
                {
                    base.AddContextData(key, new Belnotro.UndoRedo.UndoController());
                }
                return base.GetContextData<Belnotro.UndoRedo.UndoController>(key);
            }
        }

        /// <summary>
        /// Reads and writes go through ApplicationDelegate. A request for Ready is ignored while
        /// the delegate is still initializing, so the status stays unchanged until initialization
        /// ends. Any other status is applied at once.
        /// </summary>
        public override ApplicationStatus Status
        {
            get
            {
                return ApplicationDelegate.ApplicationStatus;
            }
            set
            {
                if (value == ApplicationStatus.Ready && ApplicationDelegate.IsInitializing)
                {
                    return;
                }
                ApplicationDelegate.ApplicationStatus = value;
            }
        }

        /// <summary>
        /// Only the flash-warning preference can be written by key; other keys are ignored. The
        /// value must be a boxed bool, or the unboxing cast throws.
        /// </summary>
        public override void SetValue(string property, object value)
        {
            switch (property)
            {
                case "UserPreferences.ShowFlashWarning":
                    UserPreferencesManager.ShowFlashWarning = (bool)value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps string keys to user preference values. An unknown key returns null rather than
        /// throwing.
        /// </summary>
        public override object GetValue(string property)
        {
            switch (property)
            {
                case "UserPreferences.ShowFlashWarning":
                    return UserPreferencesManager.ShowFlashWarning;
                case "UserPreferences.DefaultCopyPasteOffset":
                    return UserPreferencesManager.DefaultCopyPasteOffset;
                case "UserPreferences.DefaultDocumentLocation":
                    return UserPreferencesManager.DefaultDocumentLocation;
                case "UserPreferences.DefaultGraphicLocation":
                    return UserPreferencesManager.DefaultGraphicLocation;
                case "UserPreferences.DefaultAudioLocation":
                    return UserPreferencesManager.DefaultAudioLocation;
                case "UserPreferences.DefaultVideoLocation":
                    return UserPreferencesManager.DefaultVideoLocation;
                case "UserPreferences.DefaultFlashLocation":
                    return UserPreferencesManager.DefaultFlashLocation;
                case "UserPreferences.LastSearchedImagePath":
                    return UserPreferencesManager.LastSearchedImagePath;
                case "UserPreferences.LastSearchedAudioPath":
                    return UserPreferencesManager.LastSearchedAudioPath;
                case "UserPreferences.LastSearchedVideoPath":
                    return UserPreferencesManager.LastSearchedVideoPath;
                case "UserPreferences.LastSearchedAnimationPath":
                    return UserPreferencesManager.LastSearchedAnimationPath;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Passes the model currently open in the design control to ModelService's save-as routine.
        /// </summary>
        public override void SaveEditingModelAs()
        {
            ModelService.SaveEditingModelAs(DesignControl.Manager.Model);
        }

        /// <summary>
        /// loadAll is true when the default title model record is missing. That forces both default
        /// checks below to run whatever the user's preferences say.
        /// </summary>
        public void DataCheck()
        {
            bool loadAll = ModelDTO.Get(DomainConstants.DefaultTitleModelId) == null;

            ComponentDTO defaultTitle = ComponentDTO.Get(new Guid("ceb322bc-2c26-4a6f-8e7c-81a3241e1515"));
            // Each of the two fixed component records is deleted only if Get finds it; a null
            // result means there is nothing to remove.
            if (defaultTitle != null)
            {
                defaultTitle.Delete();
            }
            ComponentDTO defaultContent = ComponentDTO.Get(new Guid("70652a8d-3857-490e-9431-be86d140257e"));
            if (defaultContent != null)
            {
                defaultContent.Delete();
            }
            

            // Either the preference or loadAll triggers a check. For example, with
            // LoadDefaultComponentsOnStartUp off but the title model missing, components are still
            // checked.
            if (UserPreferencesManager.LoadDefaultComponentsOnStartUp || loadAll)
            {
                this.ComponentManager.DefaultComponentsCheck();
            }
            if (UserPreferencesManager.LoadDefaultModelsOnStartUp || loadAll)
            {
                this.ModelManager.DefaultModelsCheck();
                // The refresh runs after the default check, so model lists reflect its result.
                ModelService.RefreshModels(Guid.Empty, true);
            }
            // The page editor reads the runtime's movies and the components, effects and
            // transitions from the global memory storage.
            LoadPreviewFiles(MemoryStorage.Global);
        }
        #endregion

        /// <summary>
        /// False until the path manager application exists. The IsCreated test short-circuits, so
        /// PathManager is never read before then.
        /// </summary>
        public override bool DebugMode
        {
            get
            {
                return PathManagerApplication.IsCreated && PathManagerApplication.PathManager.DebugMode;
            }
        }

        #region StoryContentChanged

        public override event System.EventHandler StoryContentChanged;
        /// <summary>
        /// Passes every change to the current story's node collection on as StoryContentChanged,
        /// with this manager as sender and the collection arguments unchanged.
        /// </summary>
        private void Nodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (StoryContentChanged != null)
                StoryContentChanged(this, e);
        }

        #endregion

        /// <summary>
        /// Pairs node text with the NodeId string for the two lists returned for the editing node.
        /// All entries of the first list come before those of the second. The capacity is the sum
        /// of both counts, so the list never grows. Requires an editing node and at least two
        /// lists.
        /// </summary>
        public override GenericItem<string,string>[] GetPagesFromCurrent()
        {
            List<INode>[] nodesFromOthers = NodeEdgeSetManager.GetNodesFromAndOthers(EditManagerBase.Current.EditingNode);
            List<GenericItem<string, string>> items = new List<GenericItem<string, string>>(
                nodesFromOthers[0].Count + nodesFromOthers[1].Count);
            foreach (INode node in nodesFromOthers[0])
            {
                items.Add(new GenericItem<string, string>(node.ToString(), node.NodeId.ToString()));
            }
            foreach (INode node in nodesFromOthers[1])
            {
                items.Add(new GenericItem<string, string>(node.ToString(), node.NodeId.ToString()));
            }
            return items.ToArray();
        }

        /// <summary>
        /// Lists the editing node's outgoing edges, pairing each target node's text with the edge
        /// id. An empty EdgesFrom yields an empty array.
        /// </summary>
        public override GenericItem<string, string>[] GetConnectionsFromCurrent()
        {
            System.Collections.ObjectModel.ReadOnlyCollection<IEdge> edges = EditManagerBase.Current.EditingNode.EdgesFrom;
            List<GenericItem<string, string>> items = new List<GenericItem<string, string>>(edges.Count);
            foreach (IEdge edge in edges)
            {
                items.Add(new GenericItem<string, string>(edge.NodeTo.ToString(), edge.EdgeId.ToString()));
            }
            return items.ToArray();
        }

        /// <summary>
        /// The meaning of args depends on the command. Every branch that does not return explicitly
        /// ends by returning null.
        /// </summary>
        public override object SendCommand(SendCommand command, object[] args)
        {
            switch (command)
            {
                // Dropped or pasted data is tested in a fixed order: model or community model, then theme, then
                // clear-theme, then file drop, then web story. Only the first matching format is
                // handled. IsPasteAllowed accepts the same formats.
                case Belnotro.SendCommand.Paste:
                case Belnotro.SendCommand.OnStoryDataDrop:
                    // args[0] must be an IDataObject. A local model is read first; a community
                    // model is used only when no ModelLightDTO can be read, and it must be
                    // downloaded before use.
                    if(((IDataObject)args[0]).GetDataPresent(typeof(ModelLightDTO))
                        ||((IDataObject)args[0]).GetDataPresent(typeof(CommunityModelDTO)))
                    {
                        ModelLightDTO model = ((IDataObject)args[0]).GetData(typeof(ModelLightDTO)) as ModelLightDTO;
                        Guid id = Guid.Empty;
                        if (model == null)
                        {
                            CommunityModelDTO communityModel = ((IDataObject)args[0]).GetData(typeof(CommunityModelDTO)) as CommunityModelDTO;

                            if (communityModel != null)
                            {
                                communityModel.Downloaded = ModelService.DownloadModel(communityModel.ModelUrl, communityModel.Name);
                                if (!communityModel.Downloaded)
                                {
                                    // A failed download ends the command with nothing inserted.
                                    return null;
                                }
                                id = communityModel.Id;
                            }
                        }
                        else
                        {
                            id = model.Id;
                        }
                        // Nothing is inserted unless an id was found and a project is loaded.
                        if (id != Guid.Empty && CurrentProject.IsProjectLoaded(true))
                        {
                            INode node = EditManagerBase.Current.EditingNode;
                            // With an editing node, its hotspot is set to Full in both the
                            // node-edge set and the node, then the model becomes a new measure on
                            // it. Without one, a new page is inserted. Either way the page editor
                            // gets focus.
                            if (node != null)
                            {
                                HotSpotManager.SetHotSpotNodeEdgeSet(node.NodeId, HotSpot.Full);
                                node.HotSpot = HotSpot.Full;
                                StoryEditService.CreateNewMeasure(id, node);
                                DesignControl.Manager.PageEditor.Focus();
                            }
                            else
                            {
                                StoryEditService.InsertPage(id);
                                DesignControl.Manager.PageEditor.Focus();
                            }
                        }
                    }
                    else
                    {
                        string drop = ((IDataObject)args[0]).GetData("ThemeDropItem") as string;
                        if (drop != null)
                        {
                            // Theme changes affect the editing object, so it is reloaded and the
                            // data set persisted. The clear-theme branch below repeats these
                            // steps.
                            ThemeManager.EnableTheme(drop);
                            EditManagerBase.Current.ReloadEditingObject();
                            StoryDataService.PersistDataSet();
                        }
                        else
                        {
                            string clear = ((IDataObject)args[0]).GetData("ClearThemeDropItem") as string;
                            if (clear != null)
                            {
                                ThemeManager.ClearTheme();
                                EditManagerBase.Current.ReloadEditingObject();
                                StoryDataService.PersistDataSet();
                            }
                            else
                            {
                                // Only the first dropped file whose lower-cased extension is a
                                // story extension is opened; the rest are ignored. If none match,
                                // nothing happens. Because FileDrop data was present, the web
                                // story format is not tried.
                                string[] strings = ((IDataObject)args[0]).GetData(DataFormats.FileDrop) as string[];
                                if (strings != null)
                                {
                                    var extensions = FileFilters.Values(FileFilter.Story);
                                    foreach (string file in strings)
                                    {
                                        if (extensions.Contains(Path.GetExtension(file.ToLower())))
                                        {
                                            PathManagerApplication.PathManager.ProjectOpen(file);
                                            return null;
                                        }
                                    }
                                }
                                else
                                {
                                    // A web story search result is first downloaded. On success it
                                    // is opened from the local path that DownloadStory stored in
                                    // item.URL.
                                    ResultsItem item = ((IDataObject)args[0]).GetData("WebStoryDrop") as ResultsItem;
                                    if (item != null)
                                    {
                                        if (this.DownloadStory(item))
                                        {
                                            PathManagerApplication.PathManager.ProjectOpen(item.URL);
                                        }
                                        return null;
                                    }

                                }
                            }
                        }
                    }
                    break;
                case Belnotro.SendCommand.SelectPageEditorTab:
                    // args[0] selects the tab by a case-insensitive name, Content or Format. Other
                    // names, non-string values or missing args do nothing.
                    if (args != null && args.Length > 0)
                    {
                        if ("Content".Equals(args[0] as string, StringComparison.CurrentCultureIgnoreCase))
                        {
                            EditManagerBase.Current.SelectContentTab();
                        }
                        else if ("Format".Equals(args[0] as string, StringComparison.CurrentCultureIgnoreCase))
                        {
                            EditManagerBase.Current.SelectFormatTab();
                        }
                    }
                    break;
                case Belnotro.SendCommand.GetGridData:
                    {
                        // With null args the whole grid collection is returned.
                        if (args == null)
                        {
                            return GridDataManager.GridDataCollection;
                        }
                        Guid newState = Guid.Empty;
                        // Guid.Equals(object) is true only when args[0] is a boxed Guid.Empty;
                        // that case gets a new GridData. Any other value falls through to null. An
                        // empty args array throws on the index.
                        if (newState.Equals(args[0]))
                        {
                            return new GridData();
                        }

                        break;
                    }
                case Belnotro.SendCommand.GetMeasureAttributeDefaultValue:
                    {
                        // args[0] is the measure's int id and args[1] the attribute name. A value
                        // linked to the measure takes precedence over the attribute default. An
                        // unknown attribute returns null.
                        IAttribute attribute = AttributeManager.GetAttribute(AttributeAssociation.MEASURE, args[1].ToString());

                        if (attribute != null)
                        {
                            IAttributeObjectLink link = AttributeObjectLinkManager.GetAttributeObjectLink((int)args[0], attribute);
                            if (link != null)
                            {
                                return link.Value;
                            }
                            return attribute.DefaultValue;
                        }

                        break;
                    }
                case Belnotro.SendCommand.SetMeasureAttributeValue:
                    {
                        // args[2] is the new value; anything that is not a string is stored as
                        // null. Without an existing link, the facade is built from the measure's
                        // domain object; otherwise it wraps the existing link. Both paths write
                        // through UpdateAttributeObjectLinkRows.
                        IAttribute attribute = AttributeManager.GetAttribute(AttributeAssociation.MEASURE, args[1].ToString());
                        if (attribute != null)
                        {
                            IAttributeObjectLink aol = AttributeObjectLinkManager.GetAttributeObjectLink((int)args[0], attribute);
                            AttributeObjectLinkFacade facade = null;
                            if (aol == null)
                            {
                                facade = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attribute, DomainObjectService.GetDomainObject(StoryFileManager.CurrentStory, (int)args[0], AttributeAssociation.MEASURE));
                            }
                            else
                            {
                                facade = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, aol);
                            }
                            facade.Value = args[2] as string;
                            AttributeService.UpdateAttributeObjectLinkRows(facade.DomainItem, new AttributeObjectLinkFacade[] { facade });
                        }
                        break;
                    }
                case Belnotro.SendCommand.PreviewCurrentPage:
                    PathManagerApplication.PathManager.PreviewPage();
                    break;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Downloads a community story into a file chosen through StoryFileManager. Returns true
        /// only if the download completes, and then repoints item at the local file. Returns false
        /// at once when no save stream is provided.
        /// </summary>
        private bool DownloadStory(ResultsItem item)
        {
            // Stays true until the download completes, so the finally block deletes the partial
            // file on every failure path, including each early return.
            bool deleteIfError = true;
            string localPath = string.Empty;
            Stream localFile = StoryFileManager.GetFileStreamToSave(item.Title, out localPath);
            if (localFile == null)
            {
                return false;
            }
            // The wrapper, not localFile, is what the download writes to and what finally closes.
            ProgressStream pStream = new ProgressStream(localFile);

            try
            {
                ProgressForm.OpenProgressForm(string.Format("Downloading {0}...", item.Title));
                // The bar maximum is half the reported size, truncated: a 3,000,001-byte story
                // gives 1,500,000.
                ProgressForm.ProgressBarMaxValue = (int)((double)item.FileSize * 0.5);
                // The target length is set to the full reported size before any bytes arrive.
                pStream.SetLength(item.FileSize);
                StoryFileManager.DownloadStory(item.ItemGuid, pStream);
                // Reached only if the download returned without throwing. From here on, item
                // describes the file at localPath.
                item.LocationType = ResultsItem.ResourceLocationType.File;
                item.URL = localPath;
                deleteIfError = false;
            }
            catch (FileNotFoundException)
            {
                ProgressForm.CloseProgressForm();
                MessageBox.Show("Unable to locate the story in the community");
                return false;
            }
            catch (AuthenticationException)
            {
                // Returns without a message box; the finally block still closes the form and
                // stream and deletes the file.
                return false;
            }
            catch (System.IO.IOException)
            {
                ProgressForm.CloseProgressForm();
                MessageBox.Show("Error downloading story from the community.\r\nPlease check your internet connection and try again", "Error downloading story");
                return false;
            }
            catch (CommunicationException)
            {
                ProgressForm.CloseProgressForm();
                MessageBox.Show("Unable to connect to the community.\r\nPlease check your internet connection and try again.", "Unable to contact community");
                return false;
            }
            catch (System.Exception ex)
            {
                ProgressForm.CloseProgressForm();
                // Any other failure goes to ReportException, but only when that handler is set.
                if (AppCloud.Instance.ReportException != null)
                {
                    AppCloud.Instance.ReportException(ex);
                }
                return false;
            }
            finally
            {
                // Runs on success and on every failure. The stream is closed before File.Delete,
                // because an open handle would block deleting the file.
                ProgressForm.CloseProgressForm();
                pStream.Close();

                if (deleteIfError)
                {
                    File.Delete(localPath);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true on the first matching format. Clear-theme is tested before theme, unlike in
        /// SendCommand, but any match is enough so the result is the same. A file drop counts only
        /// if some file has a story extension; otherwise the web story format is still tested
        /// below.
        /// </summary>
        public override bool IsPasteAllowed(System.Windows.Forms.IDataObject dataObject)
        {
            if (dataObject.GetDataPresent(typeof(ModelLightDTO)))
            {
                return true;
            }
            else if (dataObject.GetDataPresent(typeof(CommunityModelDTO)))
            {
                return true;
            }
            else if (dataObject.GetDataPresent("ClearThemeDropItem"))
            {
                return true;
            }
            else if (dataObject.GetDataPresent("ThemeDropItem"))
            {
                return true;
            }
            else if (dataObject.GetDataPresent(DataFormats.FileDrop))
            {
                // A direct cast: FileDrop data that is not a string array throws here instead of
                // returning false.
                string[] strings = (string[])dataObject.GetData(DataFormats.FileDrop);
                var extensions = FileFilters.Values(FileFilter.Story);
                foreach (string file in strings)
                {
                    if (extensions.Contains(Path.GetExtension(file.ToLower())))
                    {
                        return true;
                    }
                }
            }

            if (dataObject.GetDataPresent("WebStoryDrop"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear search by ID that returns the first match, or null when none matches.
        /// </summary>
        public override FenriVel.Domain.Framework.Model.Domain.Model.PageTransition GetPageTransition(Guid id)
        {
            foreach (FenriVel.Domain.Framework.Model.Domain.Model.PageTransition pageTransition in this._pageTransitions)
            {
                if (pageTransition.ID.Equals(id))
                {
                    return pageTransition;
                }
            }
            return null;
        }

        /// <summary>
        /// A read-only view over the same list, so callers see later additions but cannot modify
        /// the list.
        /// </summary>
        public override ReadOnlyCollection<FenriVel.Domain.Framework.Model.Domain.Model.PageTransition> PageTransitions
        {
            get { return _pageTransitions.AsReadOnly(); }
        }

        /// <summary>
        /// Backing list for the transitions; it starts empty.
        /// </summary>
        private List<FenriVel.Domain.Framework.Model.Domain.Model.PageTransition> _pageTransitions =
            new List<FenriVel.Domain.Framework.Model.Domain.Model.PageTransition>();

        /// <summary>
        /// Returns the loaded story's live variable collection, or an empty array when no story is
        /// loaded, so callers can enumerate without checking for null.
        /// </summary>
        public override IEnumerable<IStoryVariable> GetVariables()
        {
            if (StoryFileManager.IsStoryLoaded)
                return StoryFileManager.CurrentStory.Variables;

            return new IStoryVariable[] { };
        }

        /// <summary>
        /// Counts cached licenses by type and validity. A license is valid while its expiration is
        /// strictly after the current UTC time: one expiring in 12 hours has TotalDays 0.5 and
        /// counts as valid, while one expiring exactly now counts as expired. Types other than
        /// Trial and Standard are not counted.
        /// </summary>
        private void ExamineUserAccounts()
        {
            var validTrialUsers = 0;
            var expiredTrialUsers = 0;
            var validLicensedUsers = 0;
            var expiredLicensedUsers = 0;
            foreach (var license in CachedLicenseManager.GetAllLicenses())
            {
                if (license.LicenseType == LicenseType.Trial)
                {
                    if ((license.ExpirationDate - DateTime.UtcNow).TotalDays > 0)
                        ++validTrialUsers;
                    else
                        ++expiredTrialUsers;
                }
                else if (license.LicenseType == LicenseType.Standard)
                {
                    if ((license.ExpirationDate - DateTime.UtcNow).TotalDays > 0)
                        ++validLicensedUsers;
                    else
                        ++expiredLicensedUsers;
                }
            }

            // The four totals overwrite the previous configuration values rather than adding to
            // them.
            var stats = SessionOperationService.Instance.Configuration;

            stats.NumValidLicensedUsersOnMachine = validLicensedUsers;
            stats.NumExpiredLicensedUsersOnMachine = expiredLicensedUsers;
            stats.NumValidTrialUsersOnMachine = validTrialUsers;
            stats.NumExpiredTrialUsersOnMachine = expiredTrialUsers;
        }
    }
}
