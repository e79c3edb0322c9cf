using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Collections.ObjectModel;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Facade
{
    /// <summary>
    /// A Facade of the Measure class that is used to transport
    /// data across AppDomain boundries.
    /// </summary>
    /// <seealso cref="NodeFacade"/>
    [Serializable]
    public sealed class MeasureFacade : NodeFacade, IDisposable
    {
        #region Private Fields.

        private int m_measureId;
        private Guid m_modelId;
        private string m_modelName;
        private string m_name;
        private string m_pageXml;
        private byte m_timing = (byte)1;
        private string m_audio;
        private string m_productionNotes;
        private Image m_image;
        private DateTime m_createDate;
        private DateTime m_modifyDate;

        private List<BinaryFacade> m_resourceFacades = new List<BinaryFacade>();
        private List<ObjectiveMeasureLinkFacade> m_objectiveMeasureLinkFacades = new List<ObjectiveMeasureLinkFacade>();

        #endregion Private Fields.

        #region Constructor.

        /// <summary>
        /// Initializes a new instance of the <see cref="Belnotro.Domain.Facade.MeasureFacade"/> class.
        /// </summary>
        /// <remarks>
        /// Used by XmlSerializer.
        /// </remarks>
        public MeasureFacade()
            : base(NodeType.Measure)
        {
            // One clock reading is used for both dates, so a new facade starts with CreateDate
            // equal to ModifyDate.
            DateTime now = DateTime.Now;
            this.CreateDate = now;
            this.ModifyDate = now;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Belnotro.Domain.Facade.MeasureFacade"/> class.
        /// </summary>
        /// <param name="nodeId">The node id of the measure.</param>
        public MeasureFacade(int nodeId): base(NodeType.Measure)
        {
            DateTime now = DateTime.Now;
            this.CreateDate = now;
            this.ModifyDate = now;
            this.NodeId = nodeId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Belnotro.Domain.Facade.MeasureFacade"/> class
        /// and establishes a Facade of another instance. 
        /// </summary>
        /// <param name="measureFacade">The instance to create a copy from.</param>
        private MeasureFacade(MeasureFacade measureFacade)
            :base(measureFacade)
        {
            // The copy gets the negated id of its source, so 42 becomes -42, 0 stays 0, and
            // cloning the clone again gives 42.
            MeasureId = measureFacade.MeasureId * -1;
            Name = measureFacade.Name;
            ModelId = measureFacade.ModelId;
            ModelName = measureFacade.ModelName;
            PageXml = measureFacade.PageXml;
            Audio = measureFacade.Audio;
            ProductionNotes = measureFacade.ProductionNotes;
            // Both the getter and the setter clone, so this copy holds its own Image and disposing
            // the source's image does not affect it.
            Image = measureFacade.Image;
            CreateDate = measureFacade.CreateDate;
            ModifyDate = measureFacade.ModifyDate;

            BinaryFacade resourceFacade = null;
            // Each resource is cloned, so the two facades share no BinaryFacade instances. A clone
            // equal to one already added is dropped.
            foreach(var resource in measureFacade.Resources)
            {
                resourceFacade = resource.Clone();

                if(!m_resourceFacades.Contains(resourceFacade))
                {
                    m_resourceFacades.Add(resourceFacade);
                }
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Belnotro.Domain.Facade.MeasureFacade"/> class.
        /// </summary>
        /// <param name="measure">The <see cref="Belnotro.Domain.Interfaces.IMeasure"/> 
        /// to create a FacadeInstance of.</param>
        public MeasureFacade(IMeasure measure): base(measure)
        {
            // The base constructor has already run with this argument before this check is
            // reached.
            if(measure == null)
            {
                throw new ArgumentNullException("measure");
            }

            SetValues(measure);
        }

        #endregion Constructor.

        #region Public Properties.

        /// <summary>
        /// Updates the Facade to match the source <see cref="IMeasure"/> object.
        /// </summary>
        /// <param name="measure">The <see cref="Belnotro.Domain.Interfaces.IMeasure"/> to update
        /// the Facade to.</param>
        public void Update(IMeasure measure)
        {
            if(measure == null)
            {
                throw new ArgumentNullException("measure");
            }

            // The base values are set first. SetValues then writes CreateDate and ModifyDate, and
            // those setters also write NodeCreateDate and NodeModifyDate, so the measure's dates
            // are the ones kept.
            this.UpdateNode(measure);
            this.SetValues(measure);
        }

        /// <summary>
        /// Sets the values of the <see cref="MeasureFacade"/> to the passed in <see cref="IMeasure"/>.
        /// </summary>
        /// <param name="measure"><see cref="IMeasure"/> containing the values to put into the
        /// <see cref="MeasureFacade"/>.</param>
        private void SetValues(IMeasure measure)
        {
            // PageXml rejects null and whitespace-only text, so a measure without page markup
            // makes both the constructor and Update throw.
            this.MeasureId = measure.MeasureId;
            this.Name = measure.Name;
            this.ModelId = measure.ModelId;
            this.ModelName = measure.ModelName;
            this.PageXml = measure.PageXML;
            this.Audio = measure.Audio;
            this.ProductionNotes = measure.ProductionNotes;
            this.Image = measure.Image; 
            this.CreateDate = measure.CreateDate;
            this.ModifyDate = measure.ModifyDate;

            // The lists are cleared first, so Update leaves only what the measure holds. Entries equal
            // to an existing one are skipped.
            m_resourceFacades.Clear();
            m_objectiveMeasureLinkFacades.Clear();
            foreach(IBinary resource in measure.Resources)
            {
                this.AddResource(resource);
            }

            ObjectiveMeasureLinkFacade objectiveMeasureLinkFacade = null;
            foreach(IObjectiveMeasureLink measureLink in measure.ObjectiveMeasureLinks)
            {
                // Each link is built against the measure's Story. A link equal to one already held
                // is not added again.
                objectiveMeasureLinkFacade = new ObjectiveMeasureLinkFacade(measure.Story, measureLink);
                if(objectiveMeasureLinkFacade != null && !m_objectiveMeasureLinkFacades.Contains(objectiveMeasureLinkFacade))
                {
                    m_objectiveMeasureLinkFacades.Add(objectiveMeasureLinkFacade);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Measure Id.
        /// </summary>
        public int MeasureId
        {
            get 
            {
                this.CheckDisposed();
                return m_measureId; 
            }
            private set
            {
                this.CheckDisposed();
                m_measureId = value;
            }
        }

        /// <summary>
        /// Gets or sets the measure name.
        /// </summary>
        /// <returns>The name of the measure.</returns>
        public override string Name
        {
            get
            {
                this.CheckDisposed();
                // Whitespace-only text is normalised to empty, so Name never returns null.
                if(m_name == null || m_name.Trim().Length == 0)
                {
                    m_name = string.Empty;
                }

                return m_name;
            }
            set
            {
                this.CheckDisposed();

                if(value == null || value.Trim().Length== 0)
                {
                    m_name = string.Empty;
                }
                else
                {
                    // Surrounding spaces are removed, so "  Act 1 " is stored as "Act 1" and "   "
                    // becomes empty.
                    m_name = value.Trim();
                }
            }
        }

        /// <summary>
        /// Gets or sets the description name.
        /// </summary>
        /// <returns>The description of the node. Always returns string.Empty.</returns>
        /// <value>The node description.</value>
        public override string Description
        {
            get
            {
                // Description is always empty for a measure, and assigned values are discarded.
                return string.Empty; 
            }
            set
            {}
        }

        /// <summary>
        /// Gets or sets the Model Id.
        /// </summary>
        public Guid ModelId
        {
            get 
            { 
                this.CheckDisposed();
                return m_modelId; 
            }
            set
            {
                this.CheckDisposed();
                m_modelId = value;
            }
        }

        /// <summary>
        /// Gets or sets the Model Name.
        /// </summary>
        public string ModelName
        {
            get 
            {
                this.CheckDisposed();
                if(m_modelName != null)
                {
                    return m_modelName;
                }

                // A stored null is reported as empty, while the setter keeps null as given.
                return string.Empty;
            }
            set
            {
                this.CheckDisposed();
                m_modelName = value;
            }
        }

        /// <summary>
        /// Gets or sets the page XML.
        /// </summary>
        public string PageXml
        {
            get 
            {
                this.CheckDisposed();
                if(m_pageXml == null)
                {
                    return string.Empty;
                }

                return m_pageXml;
            }
            set
            {
                this.CheckDisposed();

                if(value == null)
                {
                    throw new ArgumentNullException("value", "PageXml cannot be null.");
                }
                // Whitespace-only markup such as " " is rejected with ArgumentNullException, the
                // same as null.
                if(value.Trim().Length == 0)
                {
                    throw new ArgumentNullException("value", "PageXml cannot be an empty string.");
                }

                // Unlike Name, the markup is stored exactly as given, without trimming.
                m_pageXml = value;
            }
        }

        /// <summary>
        /// Gets the measure duration.
        /// </summary>
        public byte Duration
        {
            get 
            {
                this.CheckDisposed();
                // Nothing in this class assigns m_timing, so this stays at its initial 1.
                return m_timing; 
            }
        }

        /// <summary>
        /// Gets or sets the measure audio.
        /// </summary>
        public string Audio
        {
            get 
            {
                this.CheckDisposed();
                // Unlike ModelName and ProductionNotes, this can return null.
                return m_audio;
            }
            set
            {
                this.CheckDisposed();
                m_audio = value;
            }
        }

        /// <summary>
        /// Gets or sets the production notes.
        /// </summary>
        public string ProductionNotes
        {
            get 
            {
                this.CheckDisposed();
                if(m_productionNotes == null)
                {
                    return string.Empty;
                }

                return m_productionNotes;
            }
            set
            {
                this.CheckDisposed();
                m_productionNotes = value;
            }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public Image Image
        {
            get
            {
                this.CheckDisposed();
                if(m_image == null)
                {
                    return null;
                }

                // Each read returns a new copy that the caller owns, and the held image is never
                // handed out.
                return (Image)m_image.Clone();
            }
            set
            {
                this.CheckDisposed();

                if(value == null)
                {
                    if(m_image != null)
                    {
                        // Assigning null disposes the held image, so an image read earlier stays
                        // usable only because it is a separate copy.
                        m_image.Dispose();
                        m_image = null;
                    }
                }
                else
                {
                    // A copy is stored, so the caller may dispose the image it passed in.
                    m_image = (Image)value.Clone();
                }
            }
        }

        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        /// <returns>The DateTime that the measure was created.</returns>
        public override DateTime CreateDate
        {
            get
            {
                this.CheckDisposed();

                // This field is the authority. If the node's copy has drifted, it is reset to this
                // value on read.
                if( m_createDate != this.NodeCreateDate)
                {
                    this.NodeCreateDate = m_createDate;
                }

                return m_createDate;
            }
            set
            {
                this.CheckDisposed();
                m_createDate = value;
                this.NodeCreateDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        public override DateTime ModifyDate
        {
            get
            {
                this.CheckDisposed();

                // As with CreateDate, the node's modify date is brought back in line with this
                // field whenever it is read.
                if( m_modifyDate != this.NodeModifyDate)
                {
                    this.NodeModifyDate = m_modifyDate;
                }

                return m_modifyDate;
            }
            set
            {
                this.CheckDisposed();

                m_modifyDate = value;
                this.NodeModifyDate = value;
            }
        }

        /// <summary>
        /// Gets the measure resources.
        /// </summary>
        public ReadOnlyCollection<BinaryFacade> Resources
        {
            // The wrapper is a live view, so resources added later show through it, but callers
            // cannot change the list.
            get {return m_resourceFacades.AsReadOnly();}
        }

        /// <summary>
        /// Adds an IBinary object to this measure.
        /// </summary>
        /// <param name="resource">The resource to add.</param>
        private void AddResource(IBinary resource)
        {
            BinaryFacade resourceFacade = new BinaryFacade(resource);
            if(resourceFacade != null && !m_resourceFacades.Contains(resourceFacade))
            {
                m_resourceFacades.Add(resourceFacade);    
            }
        }

        /// <summary>
        /// Adds a <see cref="BinaryFacade"/> object to this measure.
        /// </summary>
        /// <param name="resourceFacade">The <see cref="BinaryFacade"/> to add.</param>
        public void AddResource(BinaryFacade resourceFacade)
        {
            // Unlike the IBinary overload, this adds without a duplicate check, so one facade can
            // appear twice.
            if(resourceFacade != null)
            {
                m_resourceFacades.Add(resourceFacade);
            }
        }

        /// <summary>
        /// Gets the Objective Measure Links.
        /// </summary>
        public ReadOnlyCollection<ObjectiveMeasureLinkFacade> ObjectiveMeasureLinks
        {
            // This is a live read-only view over the links list.
            get {return this.m_objectiveMeasureLinkFacades.AsReadOnly();}
        }

        #endregion Public Properties.

        #region Public Methods

        /// <summary>
        /// Creates a copy of the current <see cref="MeasureFacade"/>.
        /// </summary>
        /// <returns>The copy of the current <see cref="MeasureFacade"/>.</returns>
        public override NodeFacade Clone()
        {
            this.CheckDisposed();

            MeasureFacade measureFacade = new MeasureFacade(this);

            return measureFacade;
        }

        /// <summary>
        /// Determines if the measure objects are equal.
        /// </summary>
        /// <param name="obj">The measure object to check.</param>
        /// <returns>True if the measure objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            this.CheckDisposed();

            MeasureFacade measureFacade = obj as MeasureFacade;

            // Equal means the same NodeId and the same name, ignoring case in the current culture,
            // so "Scene 1" equals "SCENE 1". Other fields are not compared.
            return (measureFacade != null 
                && measureFacade.NodeId == NodeId 
                && measureFacade.Name != null && measureFacade.Name.Equals(Name, 
                StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Hash code for current object.
        /// </summary>
        /// <returns>Returns the hash code of the base node.</returns>
        public override int GetHashCode()
        {
            this.CheckDisposed();
            // The hash comes from the base node only, so two measures that are equal here can hash
            // alike whatever their names.
            return base.GetHashCode();
        }

        /// <summary>
        /// Produces a string title for the class.
        /// </summary>
        /// <returns>The name of the measure.</returns>
        public override string ToString()
        {
            this.CheckDisposed();
            return Name;
        }

        /// <summary>
        /// Determines if two objects are the same.
        /// </summary>
        /// <param name="itemA">The first object.</param>
        /// <param name="itemB">The second object.</param>
        /// <returns>True if the two items are equal.  False otherwise.</returns>
        public static bool operator ==(MeasureFacade itemA, MeasureFacade itemB)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(itemA, itemB))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)itemA == null) || ((object)itemB == null))
            {
                return false;
            }

            // Both sides are non-null here, so Equals is safe to call on itemA.
            return itemA.Equals(itemB);
        }

        /// <summary>
        /// Determines if two objects are different.
        /// </summary>
        /// <param name="itemA">The first object.</param>
        /// <param name="itemB">The second object.</param>
        /// <returns>True if the two items are different.  False otherwise.</returns>
        public static bool operator !=(MeasureFacade itemA, MeasureFacade itemB)
        {
            return !(itemA == itemB);
        }

        /// <summary>
        /// Release all resources managed by this class.
        /// </summary>
        /// <remarks>
        /// This class does not have any managed resources.
        /// </remarks>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Don't Throw Exceptions during dispose.")]
        protected override void ReleaseManagedResources()
        {
        }

        #endregion Public Methods
    }
}
