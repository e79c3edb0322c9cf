/*
 * Edits one measure's page properties and narration audio, then saves them back into the story
 * data. Setting Measure loads three attribute links (auto advance, advance delay, page transition)
 * into a page properties control that every instance shares through a static field, and copies the
 * measure's audio into the narration control. Save first saves the design through
 * DesignControl.Manager, then writes the page-property values back into those links and the audio
 * into the measure. Under the story save lock it then stores the page XML and image and persists
 * the data set, optionally disposing the control on the PathManager thread. Measure must be set
 * before Save, because Save reads the link facades that setting it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Model.Build;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Domain;
using Belnotro.Properties;
using Belnotro.Utils;

using Belnotro.DesignCenter.View;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    /// <summary>
    /// This is a control that builds a Measure
    /// </summary>
    public class MeasureBuilderControl : GenericBuilderControl
    {

        #region variables and declarations

        /// <summary>
        /// Hides the base class's components field; created in InitializeComponent and disposed in
        /// Dispose.
        /// </summary>
        private new System.ComponentModel.IContainer components;

        /// <summary>
        /// True only while setScoreValues pushes loaded values into the page properties control.
        /// </summary>
        private bool suspendEvents;

        private NarrationControl _narrationControl;

        /// <summary>
        /// Holds the argument of the last Save call so finishSave knows whether to dispose the
        /// control afterwards.
        /// </summary>
        private bool _disposeAfterSave;

        /// <summary>
        /// Created by setScoreValues when Measure is set and written back in Save, so they are null
        /// until a measure has been assigned.
        /// </summary>
        private AttributeObjectLinkFacade _autoAdvance;
        private AttributeObjectLinkFacade _advanceDelay;
        private AttributeObjectLinkFacade _transition;

        /// <summary>
        /// A single instance shared by every MeasureBuilderControl, created lazily on first access
        /// through _pagePropertiesControl.
        /// </summary>
        static private PagePropertiesControl sm_pagePropertiesControl;
        private List<ObjectiveMeasureLinkFacade> _objectiveMeasureLinkFacades = new List<ObjectiveMeasureLinkFacade>();
        private PagePropertiesControl _pagePropertiesControl
        {
            get
            {
                if (sm_pagePropertiesControl == null)
                {
                    // Invoke blocks until createPageProperties has run on the PathManager's
                    // thread, so the static field is filled before the getter returns it.
                    if (PathManagerApplication.PathManager.InvokeRequired)
                    {
                        PathManagerApplication.PathManager.Invoke((EventHandler)createPageProperties);
                    }
                    else
                    {
                        createPageProperties(null, null);
                    }
                }
                return sm_pagePropertiesControl;
            }
        }

        /// <summary>
        /// Method to create the pagePropertiesControl
        /// 
        /// This needs to be invoked by the PathManagerApplication otherwise the 
        /// handler doesn't get added to the UI thread control
        /// </summary>
        private void createPageProperties(object o, EventArgs e)
        {
            sm_pagePropertiesControl = new PagePropertiesControl();
            sm_pagePropertiesControl.Dock = DockStyle.Fill;
            sm_pagePropertiesControl.Font = new System.Drawing.Font(Belnotro.FontLibrary.Fonts.SEGOE_UI, 8.25f);
            sm_pagePropertiesControl.Location = new System.Drawing.Point(0, 0);
            sm_pagePropertiesControl.Margin = new Padding(0);
            sm_pagePropertiesControl.Name = "_pagePropertiesControl";
            sm_pagePropertiesControl.Size = new System.Drawing.Size(858, 307);
            sm_pagePropertiesControl.TabIndex = 21;
        }
        #endregion

        #region constructor
        /// <summary>
        /// The parameterless constructor opens the builder in editing mode.
        /// </summary>
        public MeasureBuilderControl()
            :
            this(true)
        { }


        /// <summary>
        /// Controller function that initializes the control
        /// </summary>
        public MeasureBuilderControl(bool isCurrentlyEditing)
        {
            // Creates the narration control, which the Measure setter writes audio into.
            InitializeComponent();
            IsCurrentlyEditing = isCurrentlyEditing;

            init();
        }

        private bool isCurrentlyEditing;
        internal bool IsCurrentlyEditing
        {
            get { return isCurrentlyEditing; }
            private set { isCurrentlyEditing = value; }
        }

        internal Control PagePropertiesControl
        {
            get { return _pagePropertiesControl; }
        }

        internal NarrationControl NarrationControl
        {
            get { return _narrationControl; }
        }

        internal INode NodeEdgeSet
        {
            get
            {
                if (Tag != null)
                {
                    // Tag is expected to hold a BuilderBundle; any other type makes this cast
                    // throw.
                    return ((BuilderBundle)Tag).Node;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region init related methods

        /// <summary>
        /// Method to set up the controls for use 
        /// </summary>
        public void init()
        {
            // Because the page properties control is static, this points it at the most recently
            // initialized builder.
            _pagePropertiesControl.MeasureBuilderControl = this;
        }

        /// <summary>
        /// Method to populate the controls with values if they already exist
        /// </summary>
        private void populateScriptValues()
        {
            // Runs from the Measure setter after setScoreValues, so the narration control shows
            // the audio of the newly assigned measure.
            _narrationControl.Audio = Measure.Audio;
        }

        #endregion

        #region Control Required Methods
        /// <summary>
        /// Overriden Dispose Required by control
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The narration control is not added to components, so it is disposed explicitly
                // here.
                _narrationControl.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required by control function, which initializes the components
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._narrationControl = new NarrationControl();
        }

        #endregion

        #region persist related methods
        /// <summary>
        /// call save without disposing after save
        /// </summary>
        internal bool Save()
        {
            return Save(false);
        }

        /// <summary>
        /// Saves the measure and disposes the control afterwards if dispose is true
        /// </summary>
        internal bool Save(bool dispose)
        {
            _disposeAfterSave = dispose;

            // If the design save fails, no attribute, audio or page data is written and false is
            // returned.
            bool saved = DesignControl.Manager.Save();

            if (saved)
            {

                // The boolean is stored as one of the attribute's allowed values: true becomes
                // Values[0] and false becomes Values[1], which matches setScoreValues treating
                // only Values[0] as true.
                _autoAdvance.Value = _pagePropertiesControl.AutoAdvance ? _autoAdvance.Attribute.Values[0] : _autoAdvance.Attribute.Values[1];
                // Stored as text and read back by decimal.Parse in setScoreValues, so a delay of
                // 2.5 round-trips as "2.5".
                _advanceDelay.Value = _pagePropertiesControl.AdvanceDelay.ToString();
                _transition.Value = _pagePropertiesControl.Transition;

                AttributeService.UpdateAttributeObjectLinkRows(_measure, _autoAdvance, _advanceDelay, _transition);

                setMeasureValues();

                // Captured after the design save so finishSave reads the page XML of the saved
                // model.
                _model = DesignControl.Manager.Model;

                saved = finishSave();
            }
            return saved;
        }

        /// <summary>
        /// Persists the page data of the measure after the design has been saved, and tells
        /// whether that succeeded
        /// </summary>
        private bool finishSave()
        {
            // Captured so the delegate below can dispose this control on the PathManager thread.
            Belnotro.Main.View.NodeEdgeSetView.Builder.GenericBuilderControl gbcControl = this;

            try
            {
                // Holding StoryFileManager.SaveMutex keeps the page XML and image assignment and
                // the persist from interleaving with other code that takes the same lock.
                lock (Belnotro.Main.Management.StoryFileManager.SaveMutex)
                {
                    Measure.PageXML = _model.PageXML;
                    // An image is copied only when the node has a view, otherwise the measure
                    // keeps its current image; with no Tag, NodeEdgeSet is null and the resulting
                    // exception reaches the general catch below.
                    if (((IDrawableNode)NodeEdgeSet).View != null)
                        _measure.Image = ((IDrawableNode)NodeEdgeSet).View;

                    StoryDataService.PersistDataSet();
                }

                if (_disposeAfterSave)
                {
                    // Disposal is marshalled onto the PathManager thread, and Invoke waits for it
                    // before true is returned.
                    PathManagerApplication.PathManager.Invoke((EventHandler)delegate(object o, EventArgs e)
                    {
                        gbcControl.Dispose();
                    });
                }
                return true;
            }
            catch (StoryDataServiceException)
            {
                // In case of any exception in updating the story datas
                throw;
            }
            catch (Exception ex)
            {
                // StoryDataServiceException propagates to the caller, while any other exception is
                // written to the console and reported as a failed save.
                Console.WriteLine(ex);
                return false;
            }
        }
        #endregion

        #region data properties

        private IMeasure _measure;
        private ComponentModel _model;

        /// <summary>
        /// Property to get and set an IMeasure to the control
        /// </summary>
        public IMeasure Measure
        {
            get { return _measure; }
            set
            {
                // The field is assigned first because setScoreValues and populateScriptValues both
                // read the measure through it.
                _measure = value;
                setScoreValues();
                populateScriptValues();
            }
        }

        #endregion

        #region control event handler methods
        internal void SetupDisplayOrderControl()
        {
            // NodeEdgeSetManager configures the display-order numeric control for this measure and
            // returns the display order value.
            _pagePropertiesControl.DisplayOrder = NodeEdgeSetManager.SetupNumericUpDownForDisplayOrder(_pagePropertiesControl.DisplayOrderControl, Measure);
        }
        /// <summary>
        /// Method to populate the measure properties on load
        /// </summary>
        internal void setScoreValues()
        {
            // Each of the three attributes below follows the same pattern: look up the measure's
            // existing link by NodeId, or build a new facade from the attribute and the measure
            // when none exists, then copy its value into the page properties control.
            suspendEvents = true;
            _pagePropertiesControl.Alias = Measure.Name;
            SetupDisplayOrderControl();
            // Autoadvance
            IAttribute autoAdvanceAttribute = AttributeManager.GetAttribute(AttributeAssociation.MEASURE, "AutoAdvance");
            // A null result means the measure has no stored value for this attribute yet.
            IAttributeObjectLink autoAdvanceAttributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(_measure.NodeId, autoAdvanceAttribute);
            if (autoAdvanceAttributeObjectLink != null)
            {
                _autoAdvance = new AttributeObjectLinkFacade(_measure.Story, autoAdvanceAttributeObjectLink);
            }
            else
            {
                _autoAdvance = new AttributeObjectLinkFacade(_measure.Story, autoAdvanceAttribute, _measure);
            }
            // Only Values[0] counts as enabled; any other stored value unchecks auto advance.
            _pagePropertiesControl.AutoAdvance = _autoAdvance.Value.Equals(_autoAdvance.Attribute.Values[0]);

            // Advance Delay
            IAttribute advanceDelayAttribute = AttributeManager.GetAttribute(AttributeAssociation.MEASURE, "AdvanceDelay");
            IAttributeObjectLink advanceDelayAttributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(_measure.NodeId, advanceDelayAttribute);
            if (advanceDelayAttributeObjectLink != null)
            {
                _advanceDelay = new AttributeObjectLinkFacade(_measure.Story, advanceDelayAttributeObjectLink);
            }
            else
            {
                _advanceDelay = new AttributeObjectLinkFacade(_measure.Story, advanceDelayAttribute, _measure);
            }
            // A stored value that is not a decimal number makes decimal.Parse throw a
            // FormatException.
            _pagePropertiesControl.AdvanceDelay = decimal.Parse(_advanceDelay.Value);

            // Transition
            IAttribute transitionAttribute = AttributeManager.GetAttribute(AttributeAssociation.MEASURE, "PageTransition");
            IAttributeObjectLink transitionAttributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(_measure.NodeId, transitionAttribute);
            if (transitionAttributeObjectLink != null)
            {
                _transition = new AttributeObjectLinkFacade(_measure.Story, transitionAttributeObjectLink);
            }
            else
            {
                _transition = new AttributeObjectLinkFacade(_measure.Story, transitionAttribute, _measure);
            }
            _pagePropertiesControl.Transition = _transition.Value;

            suspendEvents = false;
        }

        /// <summary>
        /// Method to update the field values of the measure I'm building
        /// </summary>
        private void setMeasureValues()
        {
            // Audio that StringUtils.isValidString rejects is stored as null instead of being
            // copied.
            if (StringUtils.isValidString(_narrationControl.Audio))
                Measure.Audio = _narrationControl.Audio;
            else
                Measure.Audio = null;
        }

        public override bool Equals(object obj)
        {
            // Two builders are equal when both have measures with the same NodeId; if either
            // measure is null, reference equality from the base class decides.
            if (obj != null && obj is MeasureBuilderControl)
            {
                // Both builders' measures are checked for null before their node ids are compared.
                if(_measure != null && ((MeasureBuilderControl)obj)._measure != null)
                    return _measure.NodeId == ((MeasureBuilderControl)obj)._measure.NodeId;
                else
                    return base.Equals(obj);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion


    }
}
