/*
 * Drives which editor fills the builder space (a story, chapter or page editor) and keeps a cached
 * page editor alive beside it, so a chapter and one of its pages can be switched without
 * rebuilding. Each Edit method first raises the cancellable ItemChanging event and then assigns
 * the private Control property. That setter saves the outgoing editor and, for a page editor that
 * is not the cached one, loads its model into the shared DesignControl.Manager.
 * UpdateControlPanelControls then shows or hides the page designer and picks the format control,
 * and ItemChanged is raised last. The cached editor in m_currentMeasureControl may or may not be
 * the shown control, and several branches save, dispose and clear it before replacing it.
 * ControlPanel must be assigned before Init, because the story branch of
 * UpdateControlPanelControls writes to it.
 */
namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    using System;
    using System.Drawing;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Belnotro;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Main.Model.Build;
    using Belnotro.Main.View.NodeEdgeSetView.ControlPanel;
    using Belnotro.Main.Management;
    using Belnotro.Main.Management.Domain;
    using Belnotro.DesignCenter.View;
    using Belnotro.DesignCenter;
    using Belnotro.Main.View;

    /// <summary>
    /// This class manages the Maestro Builder space for the application.
    /// </summary>
    internal class BuilderControl
    {
        #region Private and protected members

        #region ControlPanel
        /// <summary>
        /// This builder
        /// </summary>
        private ControlPanelControl sm_controlPanel;
        #endregion
        /// <summary>
        /// _currentMeasureControl
        /// </summary>
        private MeasureBuilderControl m_currentMeasureControl = null;

        /// <summary>
        /// _currentControl
        /// </summary>
        private UserControl currentControl = null;

        /// <summary>
        /// _isSaving
        /// </summary>
        private bool _isSaving = false;
        #endregion
        #region ItemChanging event
        /// <summary>
        /// Backing delegate for ItemChanging; every subscriber receives the same CancelEventArgs,
        /// so any of them can stop a switch of editor.
        /// </summary>
        private event CancelEventHandler itemChangingHandler;

        internal event CancelEventHandler ItemChanging
        {
            // Synchronized accessors lock on this instance, so adding and removing handlers from
            // several threads cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.itemChangingHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.itemChangingHandler -= value; }
        }
        #endregion
        #region ItemChanged event

        /// <summary>
        /// Backing delegate for ItemChanged, raised after a switch of editor and its control panel
        /// update.
        /// </summary>
        private event EventHandler itemChangedHandler;
        /// <summary>
        /// ItemChangedEventHandler implementation.
        /// </summary>
        internal event EventHandler ItemChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.itemChangedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.itemChangedHandler -= value; }
        }
        #endregion

        #region Constructor

        internal BuilderControl()
        {
        }

        /// <summary>
        /// Starts in the story editor. With no editor shown, the setter only drops a cached page
        /// editor, and the null-control branch of UpdateControlPanelControls then calls EditStory.
        /// </summary>
        internal void Init()
        {
            Control = null;
            UpdateControlPanelControls();

            // The subscription is made only when the manager already has a format tab control; one
            // created later is not picked up here.
            if (Belnotro.DesignCenter.View.DesignControl.Manager.FormatTabControl != null)
            {
                Belnotro.DesignCenter.View.DesignControl.Manager.FormatTabControl.StoryEditRequested += new EventHandler(FormatTabControl_StoryEditRequested);
            }
        }

        /// <summary>
        /// Forwards the request to EditManagerBase.Current rather than calling EditStory on this
        /// instance directly.
        /// </summary>
        void FormatTabControl_StoryEditRequested(object sender, EventArgs e)
        {
            EditManagerBase.Current.EditStory();
        }

        #endregion
        private UserControl Control
        {

            get
            {

                return this.currentControl;
            }
            // Order matters: the outgoing editor is saved with Save(true) while currentControl
            // still refers to it, because Save dispatches on the shown control. The cached page
            // editor is skipped here so it stays alive for later reuse.
            set
            {


                if ((this.currentControl != null) && (!this.currentControl.Equals(m_currentMeasureControl)))
                {
                    Save(true);
                }

                // Clearing the editor also ends the cached page editor: it is saved, disposed and
                // forgotten.
                if (value == null)
                {
                    if (m_currentMeasureControl != null)
                    {
                        m_currentMeasureControl.Save();
                        m_currentMeasureControl.Dispose();
                        m_currentMeasureControl = null;
                    }
                }

                this.currentControl = value;

                // Only a page editor other than the cached one pushes a model, so reactivating the
                // cached editor keeps the model already in the manager. EditingNodeEdgeSet reads
                // Control.Tag, so callers must set the Tag bundle before assigning or no model is
                // pushed.
                if ((currentControl is MeasureBuilderControl) && (!currentControl.Equals(m_currentMeasureControl)))
                {
                    // page editor
                    IMeasure measure = ((MeasureBuilderControl)currentControl).Measure;

                    FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel m_CurrentModel = new FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel(measure.ModelId);
                    if (m_CurrentModel != null)
                    {
                        m_CurrentModel.PageXML = measure.PageXML;
                        if (EditingNodeEdgeSet != null)
                        {
                            Belnotro.DesignCenter.View.DesignControl.Manager.NodeId = EditingNodeEdgeSet.NodeId;
                            Belnotro.DesignCenter.View.DesignControl.Manager.Model = m_CurrentModel;
                        }
                    }
                }
            }
        }

        #region Control property
        /// <summary>
        /// ControlPanel property
        /// </summary>
        internal ControlPanelControl ControlPanel
        {
            get { return this.sm_controlPanel; }
            // Builds one filled panel holding the shared DesignControl.Manager under a
            // PlaceHolderControl. The placeholder stays in front until UpdateControlPanelControls
            // brings the manager forward for a page.
            set
            {
                this.sm_controlPanel = value;
                if (this.sm_controlPanel != null)
                {
                    Panel p = new Panel();
                    p.Dock = DockStyle.Fill;

                    Belnotro.DesignCenter.View.DesignControl.Manager.Dock = DockStyle.Fill;
                    p.Controls.Add(Belnotro.DesignCenter.View.DesignControl.Manager);

                    Belnotro.Main.View.NodeEdgeSetView.ControlPanel.PlaceHolderControl ph = new Belnotro.Main.View.NodeEdgeSetView.ControlPanel.PlaceHolderControl();
                    ph.Dock = DockStyle.Fill;
                    p.Controls.Add(ph);
                    ph.BringToFront();

                    this.sm_controlPanel.SetContentControl(p);
                }
            }
        }

        #endregion

        /// <summary>
        /// Leaves the current editor. A cancelled ItemChanging leaves everything as it was, and
        /// with no editor shown nothing happens.
        /// </summary>
        internal void DisableEditing()
        {
            if (Control != null)
            {
                CancelEventArgs cancelEvent = new CancelEventArgs();
                OnItemChanging(cancelEvent);
                if (cancelEvent.Cancel)
                {
                    return;
                }

                // Leaving a page or chapter saves and drops the cached page editor and
                // falls back to the story editor. EditStory raises its own changing and changed
                // events before the final OnItemChanged here.
                if ((Control is MeasureBuilderControl) || (Control is ChapterPropertiesControl))
                {
                    if (m_currentMeasureControl != null)
                    {
                        m_currentMeasureControl.Save();
                        m_currentMeasureControl.Dispose();

                    }
                    // The cache is cleared before Control = null so the setter's own cleanup finds
                    // nothing, while its Save(true) still reaches the outgoing editor. A page
                    // editor disposed just above is skipped by the IsDisposed test in Save.
                    m_currentMeasureControl = null;
                    Control = null;

                    EditStory();
                }
                else if (Control is StoryPropertiesControl)
                {
                    // The story editor stays; only the control panel is refreshed.
                    UpdateControlPanelControls();
                }
                OnItemChanged();

            }
        }
        /// <summary>
        /// Both tab selections need ControlPanel to be assigned already.
        /// </summary>
        internal void SelectFormatTab()
        {
            this.ControlPanel.SelectPropertiesTab();
        }

        internal void SelectContentTab()
        {
            this.ControlPanel.SelectPageElementsTab();
        }

        /// <summary>
        /// Sets up the control panel for whatever Control holds. A page shows the designer in front
        /// with the page's properties and format controls. A chapter shows the designer only when a
        /// cached page editor exists, and uses the chapter control itself as format control.
        /// </summary>
        internal void UpdateControlPanelControls()
        {

            if (IsEditingMeasure)
            {
                DesignControl.Manager.PageEditorVisible = true;
                DesignControl.Manager.BringToFront();
                DesignControl.Manager.SetPagePropertriesControl(((MeasureBuilderControl)Control).PagePropertiesControl);

                this.ControlPanel.SetFormatControl(DesignControl.Manager.FormatControl);
            }
            else if (IsEditingSequence)
            {
                if (m_currentMeasureControl != null)
                {
                    DesignControl.Manager.PageEditorVisible = true;
                    DesignControl.Manager.BringToFront();
                }
                else
                {
                    DesignControl.Manager.PageEditorVisible = false;
                    DesignControl.Manager.SendToBack();
                }
                this.ControlPanel.SetFormatControl(this.Control);
            }


            else if (Control == null)
            {
                // With no editor, EditStory assigns the story editor and calls back in here, so
                // the recursion ends in the story branch unless ItemChanging is cancelled.
                EditStory();
            }
            else
            {

                // Any other control is handled as the story editor: the designer is hidden, its
                // model cleared and its node id reset to 0.
                DesignControl.Manager.PageEditorVisible = false;
                DesignControl.Manager.Model = null;
                DesignControl.Manager.NodeId = 0;
                DesignControl.Manager.SendToBack();

                // Story
                StoryPropertiesControl spc = Control as StoryPropertiesControl;

                this.ControlPanel.SetFormatControl(spc.FormatControl);
                
            }
        }



        #region public void EditMeasure(INode nodeEdgeSet, bool alwaysReload)
        /// <summary>
        /// Shows a page editor for nodeEdgeSet, which must be an IMeasure or the cast below throws.
        /// Without alwaysReload, the call returns early when the same page object or node id is
        /// already shown, or reuses the cached editor when its MeasureId matches.
        /// </summary>
        internal void EditMeasure(INode nodeEdgeSet, bool alwaysReload)
        {
            // A tick count for the total and a stopwatch reset after each step both feed the
            // timing lines written to the console.
            int st = Environment.TickCount;
            Stopwatch sw = new Stopwatch();
            sw.Start();

            MeasureBuilderControl mec = Control as MeasureBuilderControl;
            if (!alwaysReload && mec != null && mec.Measure == nodeEdgeSet)
                return;

            // IsEditingMeasure implies mec is not null, so this compares the node ids of two page
            // objects that may differ as references.
            if (IsEditingMeasure &&
                !alwaysReload &&
                mec.Measure.NodeId == nodeEdgeSet.NodeId)
                return;

            CancelEventArgs ce = new CancelEventArgs();
            OnItemChanging(ce); if (ce.Cancel) { return; }
            INode nes = nodeEdgeSet;
            IMeasure m = (IMeasure)nes;

            if (m_currentMeasureControl != null)
            {
                // When the cached editor holds this page it is shown again and no new editor is
                // created, unless a reload is requested.
                if (m_currentMeasureControl.Measure.MeasureId == m.MeasureId && !alwaysReload)
                {
                    // Reuse path: the cached editor is shown again, and the setter skips both its
                    // save and the model push because it equals the cache.
                    Control = m_currentMeasureControl;
                    UpdateControlPanelControls();
                    OnItemChanged();
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    return;
                }
                else
                {
                    // A cached editor for another page is saved and disposed unless it is the
                    // shown control; the shown one is only unlinked, so the saves below still
                    // reach it.
                    if (!m_currentMeasureControl.Equals(Control))
                    {
                        m_currentMeasureControl.Save();
                        m_currentMeasureControl.Dispose();
                        m_currentMeasureControl = null;
                    }
                    else
                        m_currentMeasureControl = null;
                }
            }

            // The cache is null by now, so any page editor still shown is saved with disposal
            // requested before the new one replaces it.
            if (mec != null && !mec.Equals(m_currentMeasureControl))
                Save(true);

            mec = null;

            Console.WriteLine("\tCurrentModel set in {0}ms", sw.ElapsedMilliseconds);
            sw.Reset();
            sw.Start();

            MeasureBuilderControl nmec = new MeasureBuilderControl();

            Console.WriteLine("\tnew measureBuildercontrol in {0}ms", sw.ElapsedMilliseconds);
            sw.Reset();
            sw.Start();

            BuilderBundle buBun = new BuilderBundle(nodeEdgeSet);

            // Tag and Measure are set before Control is assigned, because the setter reads both,
            // through Measure and EditingNodeEdgeSet, to push the page model into the designer.
            nmec.Tag = buBun;
            nmec.Measure = m;
            Control = nmec;

            Console.WriteLine("\tControl set in {0}ms", sw.ElapsedMilliseconds);
            sw.Reset();
            sw.Start();

            // The panel update and ItemChanged run only once the new editor is in place, so
            // listeners see the new page.
            UpdateControlPanelControls();
            OnItemChanged();
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            System.Console.WriteLine("Measure Loaded in " + (System.Environment.TickCount - st) + " milliseconds");
        }
        #endregion

        #region void CreateMeasureBuilderControl(INode nodeEdgeSet)
        /// <summary>
        /// Builds a page editor without showing it, for use as the cached editor, and loads the
        /// page's model and node id into DesignControl.Manager straight away.
        /// </summary>
        private MeasureBuilderControl CreateMeasureBuilderControl(INode nodeEdgeSet)
        {
            INode nes = nodeEdgeSet;
            IMeasure m = (IMeasure)nes;
            MeasureBuilderControl nmec = new MeasureBuilderControl();
            nmec.Measure = m;
            BuilderBundle buBun = new BuilderBundle(nodeEdgeSet);

            nmec.Tag = buBun;


            FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel model = new FenriVel.Domain.Framework.Model.Domain.Model.ComponentModel(m.ModelId);

            if (model != null)
            {
                model.PageXML = m.PageXML;
                DesignControl.Manager.Model = model;

                if (nodeEdgeSet != null)
                {
                    DesignControl.Manager.NodeId = nodeEdgeSet.NodeId;
                }
            }

            return nmec;
        }
        #endregion

        #region internal void ActivateCurrentPageModel()
        /// <summary>
        /// Switches back to the cached page editor when one exists and is not already shown, for
        /// example from a chapter to the page prepared for it. A cancelled ItemChanging keeps the
        /// chapter.
        /// </summary>
        internal void ActivateCurrentPageModel()
        {
            if (m_currentMeasureControl != null && !this.currentControl.Equals(m_currentMeasureControl))
            {
                CancelEventArgs ce = new CancelEventArgs();
                OnItemChanging(ce); if (ce.Cancel) { return; }
                Control = m_currentMeasureControl;
                UpdateControlPanelControls();
                OnItemChanged();
            }
        }
        #endregion
        #region public int CurrentEditingMeasureNodeId
        /// <summary>
        /// Node id of the page being worked on: the shown page, or the cached page while a chapter
        /// is shown. It is 0 for the story editor, for no editor, or for a chapter without a cached
        /// page.
        /// </summary>
        internal int CurrentEditingMeasureNodeId
        {
            get
            {
                if (EditingNodeEdgeSet != null)
                {
                    if (EditingNodeEdgeSet is IMeasure)
                    {
                        return EditingNodeEdgeSet.NodeId;
                    }
                    else
                    {
                        if (m_currentMeasureControl != null)
                        {
                            return m_currentMeasureControl.Measure.NodeId;
                        }
                    }

                }
                return 0;
            }
        }

        #endregion

        #region internal void EditSequence(INode nodeEdgeSet)
        /// <summary>
        /// Shows a chapter editor for nodeEdgeSet, which must be an ISequence, and returns early
        /// when that chapter is already shown. It also settles the cached page editor so that it
        /// belongs to this chapter.
        /// </summary>
        internal void EditSequence(INode nodeEdgeSet)
        {
            if (IsEditingSequence &&
                ((ChapterPropertiesControl)Control).Sequence.NodeId == nodeEdgeSet.NodeId)
                return;

            CancelEventArgs ce = new CancelEventArgs();
            OnItemChanging(ce); if (ce.Cancel) { return; }
            INode nes = nodeEdgeSet;
            ISequence s = (ISequence)nes;
            ChapterPropertiesControl nsc = new ChapterPropertiesControl(new Point(0, 0));
            nsc.Sequence = s;
            BuilderBundle buBun = new BuilderBundle(nodeEdgeSet);

            nsc.Tag = buBun;
            // A page is looked up when nothing is shown, when a chapter is shown, or when the
            // shown page has a different parent; otherwise the shown page already belongs to this
            // chapter.
            if (Control == null || IsEditingSequence ||
                (IsEditingMeasure &&
                ((MeasureBuilderControl)Control).Measure.ParentId !=
                ((ISequence)nes).NodeId
                ))
            {
                // GetPathStart is applied again while the result is a sequence with children. For
                // example, chapter, then a sub-chapter with children, then a page: the page ends
                // the loop. A null, a childless sequence or another node type also ends it.
                INode possibleChildMeasure = NodeEdgeSetManager.GetPathStart(nodeEdgeSet.NodeId);

                while (possibleChildMeasure != null &&
                    possibleChildMeasure is ISequence &&
                    (possibleChildMeasure as ISequence).Children.Count > 0)
                    possibleChildMeasure = NodeEdgeSetManager.GetPathStart(possibleChildMeasure.NodeId);
                if (possibleChildMeasure != null && possibleChildMeasure is IMeasure)
                {
                    // do instantiate current model new instance
                    if (m_currentMeasureControl == null)
                    {

                        // A shown page editor is saved and disposed, and currentControl is cleared
                        // directly, so the setter below does not save it a second time.
                        if (Control is MeasureBuilderControl)
                        {
                            Save();
                            this.currentControl.Dispose();
                            this.currentControl = null;
                        }

                        m_currentMeasureControl = CreateMeasureBuilderControl(possibleChildMeasure);
                    }
                    else if (m_currentMeasureControl.Measure.MeasureId != ((IMeasure)possibleChildMeasure).MeasureId)
                    {
                        // A cached editor for a different MeasureId is replaced; one for the same
                        // page is kept as it is.
                        m_currentMeasureControl.Save();
                        m_currentMeasureControl.Dispose();
                        m_currentMeasureControl = CreateMeasureBuilderControl(possibleChildMeasure);
                    }
                }
                else
                {
                    // No page was found under this chapter, so any cached page editor is saved and
                    // dropped, and UpdateControlPanelControls later hides the designer.
                    if (m_currentMeasureControl != null)
                    {
                        m_currentMeasureControl.Save();
                        m_currentMeasureControl.Dispose();
                        m_currentMeasureControl = null;
                    }
                }

            }
            else
            {
                // The shown page belongs to this chapter; a cached editor from another chapter
                // that is not on screen is released.
                if (m_currentMeasureControl != null && m_currentMeasureControl.Measure.ParentId != ((ISequence)nes).NodeId
                    && !m_currentMeasureControl.Equals(Control))
                {
                    m_currentMeasureControl.Save();
                    m_currentMeasureControl.Dispose();
                    m_currentMeasureControl = null;
                }
            }
            // The shown page of this chapter becomes the cache, so the setter's equality test
            // skips saving it and ActivateCurrentPageModel can bring it back without rebuilding.
            if (IsEditingMeasure && ((MeasureBuilderControl)Control).Measure.ParentId == ((ISequence)nes).NodeId)
                m_currentMeasureControl = (MeasureBuilderControl)Control;
            Control = nsc;

            UpdateControlPanelControls();

            System.Windows.Forms.Cursor.Current = Cursors.Default;
            OnItemChanged();
        }
        #endregion

        #region public void EditStory()
        /// <summary>
        /// Always uses the shared StoryPropertiesControl.Instance, so switching to the story
        /// creates no new editor.
        /// </summary>
        internal void EditStory()
        {

            CancelEventArgs ce = new CancelEventArgs();
            OnItemChanging(ce); if (ce.Cancel) { return; }

            Control = StoryPropertiesControl.Instance;
            UpdateControlPanelControls();
            OnItemChanged();
        }
        #endregion


        #region void Save()
        /// <summary>
        /// Save
        /// </summary>
        internal void Save()
        {
            // Saves without requesting disposal.
            Save(false);

        }

        /// <summary>
        /// Saves whatever editor is shown, passing dispose to page and chapter editors; the story
        /// editor's Save takes no flag. Disposed editors are skipped, and any exception is printed
        /// with its stack trace and not rethrown, so callers cannot see a failed save.
        /// </summary>
        internal void Save(bool dispose)
        {
            try
            {
                if (IsEditingMeasure)
                {
                    // _isSaving guards against a page save that re-enters this method; the finally
                    // block resets it even when the page save throws.
                    if (!this._isSaving)
                    {
                        try
                        {
                            // Clears abortOperation and AbortObject before each page save.
                            abort(false);

                            this._isSaving = true;

                            MeasureBuilderControl mbc = this.currentControl as MeasureBuilderControl;
                            if (!mbc.IsDisposed)
                                mbc.Save(dispose);
                        }
                        finally
                        {
                            this._isSaving = false;
                        }
                    }
                }
                else if (IsEditingSequence)
                {
                    ChapterPropertiesControl cpc = this.currentControl as ChapterPropertiesControl;
                    if (!cpc.IsDisposed)
                        cpc.Save(dispose);
                }
                else
                {
                    StoryPropertiesControl spc = this.currentControl as StoryPropertiesControl;
                    if (spc != null && !spc.IsDisposed)
                        spc.Save();
                }
            }
            catch (Exception ex)
            {
                Belnotro.Utils.StringUtils.PrintStackTrace(ex);
            }
        }

        #endregion

        #region void Reset()
        /// <summary>
        /// Reset
        /// </summary>
        internal void Reset()
        {
            // Sets the field directly, bypassing the setter, so the outgoing editor is not saved
            // and the cached page editor stays. ItemChanged fires before the panel update, which
            // with no editor runs EditStory and raises its own pair of events.
            CancelEventArgs ce = new CancelEventArgs();
            OnItemChanging(ce); if (ce.Cancel) { return; }
            this.currentControl = null;
            OnItemChanged();

            UpdateControlPanelControls();
        }

        #endregion

        #region void OnItemChanging(CancelEventArgs e)
        /// <summary>
        /// Subscribers share one CancelEventArgs; callers read Cancel after all of them have run.
        /// </summary>
        protected void OnItemChanging(CancelEventArgs e)
        {
            if (this.itemChangingHandler != null)
            {
                this.itemChangingHandler(this, e);
            }
        }

        #endregion

        #region void OnItemChanged()
        /// <summary>
        /// A new empty EventArgs is passed on each call.
        /// </summary>
        protected void OnItemChanged()
        {
            if (this.itemChangedHandler != null)
            {
                this.itemChangedHandler(this, new EventArgs());
            }
        }

        #endregion

        #region object AbortObject
        /// <summary>
        /// AbortObject property
        /// </summary>
        private object AbortObject
        {
            get { return abortObject; }
            set { this.abortObject = value; }
        }

        #endregion

        #region void abort(bool abortOperation)
        private void abort(bool abortOperation)
        {
            abort(abortOperation, null);
        }

        #endregion

        #region private object sender
        private object abortObject = null;
        #endregion
        #region private bool abortOperation
        private bool abortOperation = false;
        #endregion

        #region void abort(bool abortOperation, object abortObject)
        /// <summary>
        /// Records both values in the fields; Save calls this with false and null before each page
        /// save.
        /// </summary>
        private void abort(bool abortOperation, object abortObject)
        {
            this.abortOperation = abortOperation;
            this.AbortObject = abortObject;
        }

        #endregion

        #region BuilderBundle BuilderBundle
        /// <summary>
        /// BuilderBundle property
        /// </summary>
        internal BuilderBundle BuilderBundle
        {
            // Bundle attached to the shown editor's Tag; null when there is no editor or no Tag.
            get
            {
                if (Control == null || Control.Tag == null)
                {
                    return null;
                }
                return (BuilderBundle)Control.Tag;
            }
        }
        #endregion
        #region NodeEdgeSet EditingNodeEdgeSet
        /// <summary>
        /// EditingNodeEdgeSet property
        /// </summary>
        internal INode EditingNodeEdgeSet
        {
            // Node of the shown page or chapter; the story editor yields null even if it has a
            // Tag.
            get
            {
                if (BuilderBundle == null)
                {
                    return null;
                }
                if ((Control is MeasureBuilderControl) || (Control is ChapterPropertiesControl))
                {
                    return BuilderBundle.Node;
                }
                return null;
            }
        }

        #endregion
        #region object EditingControl
        /// <summary>
        /// EditingControl property
        /// </summary>
        internal object EditingControl
        {
            // Exposes the shown editor as object; the cached page editor is not reported unless it
            // is the shown one.
            get { return this.Control; }
        }

        #endregion
        #region bool IsEditingMeasure
        /// <summary>
        /// IsEditingMeasure property
        /// </summary>
        internal bool IsEditingMeasure
        {
            // Tests only the shown editor; a cached page editor behind a chapter does not count.
            get
            {
                return Control is MeasureBuilderControl;
            }
        }

        #endregion
        #region bool IsEditingSequence
        /// <summary>
        /// IsEditingSequence property
        /// </summary>
        internal bool IsEditingSequence
        {
            get
            {
                return Control is ChapterPropertiesControl;
            }
        }
        #endregion
    }
}
