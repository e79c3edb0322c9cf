using System;
using System.Data;

using Belnotro.Database;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Domain;
using Belnotro.Utils;

namespace Belnotro.Main.Model.Domain {

    /// <summary>
    /// A manager class for attribute object links.
    /// </summary>
    public sealed class AttributeObjectLink : IAttributeObjectLink {
        #region Private Members
        private IStory m_story;
        private StoryDataSet.AttributeObjectLinkRow m_attributeObjectLinkRow;
        private IAttribute m_attribute;
        private object m_domainObject;
        private int m_domainObjectId;
        #endregion

        #region Constructors
        /// <summary>
        /// Instantiates an AttributeObjectLink with the supplied <see cref="StoryDataSet.AttributeObjectLinkRow"/>.
        /// </summary>
        public AttributeObjectLink(IStory story, StoryDataSet.AttributeObjectLinkRow attributeObjectLinkRow) {
            // This constructor only wraps the row. It neither validates it nor registers the link
            // with AttributeObjectLinkManager, which the facade constructor does.
            m_story = story;
            m_attributeObjectLinkRow = attributeObjectLinkRow;
        }

        /// <summary>
        /// Instantiates an AttributeObjectLink with the supplied <see cref="Belnotro.Domain.Facade.AttributeObjectLinkFacade"/>
        /// </summary>
        public AttributeObjectLink(IStory story, AttributeObjectLinkFacade facade) {
            // Facade, domain item and attribute must all be non-null before any row is touched.
            if (facade == null) { throw new ArgumentNullException("facade", "AttributeObjectLink Facade cannot be null"); }
            if (facade.DomainItem == null) { throw new ArgumentException("AttributeObjectLinkFacade.DomainObject cannot be null"); }
            if (facade.Attribute == null) { throw new ArgumentException("AttributeObjectLinkFacade.Attribute cannot be null"); }

            m_story = story;
            StoryDataSet.AttributeObjectLinkRow row = null;
            
            // An id of zero or less always gets a new row. A positive id that is not found gets a
            // new row carrying that id.
            if (facade.AttributeObjectLinkId > 0) {
                row = StoryDataService.FindAttributeObjectLinkRow(facade.AttributeObjectLinkId);
            }

            if (row == null) {
                row = StoryDataService.GetNewAttributeObjectLinkRow();
                if (facade.AttributeObjectLinkId > 0) {
                    row.id = facade.AttributeObjectLinkId;
                }
            }

            // The row must be assigned before the setters below, since they write straight into
            // it.
            m_attributeObjectLinkRow = row;
            // Setting AttributeId also refreshes the cached attribute from AttributeManager.
            this.AttributeId = facade.AttributeId;
            // Sets exactly one of the node, edge, project or objective ids and nulls the other
            // three.
            this.DomainObject = facade.DomainItem;

            this.Value = facade.Value;
            this.ConditionalOperator = facade.ConditionalOperator;
            this.RelationalOperator = facade.RelationalOperator;
            this.CreateDate = facade.CreateDate;
            this.ModifyDate = facade.ModifyDate;

            // The row reaches the data service only after every column is filled.
            StoryDataService.AddAttributeObjectLinkRow(row);

            // Removal runs before adding, so this instance is registered once even when it is
            // built again for a link the manager already holds.
            AttributeObjectLinkManager.RemoveAttributeObjectLink(this);
            AttributeObjectLinkManager.AddAttributeObjectLink(this);
        }
        #endregion
        #region Database Access

        #region Attribute Object Link
        /// <summary>
        /// Gets the attribute object link id.
        /// </summary>
        public int AttributeObjectLinkId {
            get {
                CheckDisposed();
                return m_attributeObjectLinkRow.id;
            }
        }
        #endregion

        #region attribute
        /// <summary>
        /// Gets the (db) attribute id
        /// </summary>
        /// <value>The attribute id.</value>
        public int AttributeId {
            get {
                CheckDisposed();
                return m_attributeObjectLinkRow.attribute_id;
            }
            private set {
                m_attributeObjectLinkRow.attribute_id = value;
                m_attribute = AttributeManager.GetAttribute(value);                
            }
        }

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <value>The attribute.</value>
        public IAttribute Attribute {
            get {
                CheckDisposed();
                if (m_attribute == null) {
                    m_attribute = AttributeManager.GetAttribute(AttributeId);
                }
                return m_attribute;
            }
            private set {
                if (value == null) { throw new ArgumentNullException("Attribute"); }
                if (m_attribute != value) {
                    m_attribute = value;
                    this.AttributeId = m_attribute.AttributeId;
                }
            }
        }
        #endregion

        #region domain object
        /// <summary>
        /// Gets the DomainObject id.
        /// </summary>
        /// <value>The DomainObject id.</value>
        public int DomainObjectId {
            get {
                CheckDisposed();
                // Zero means "not cached". The first nonzero id is taken in the order edge,
                // project, node, objective. A link with none set recomputes on every call and
                // returns 0.
                if (m_domainObjectId == 0) {
                    if (this.EdgeId != 0) { m_domainObjectId = this.EdgeId; }
                    else if (this.ProjectId != 0) { m_domainObjectId = this.ProjectId; }
                    else if (this.NodeId != 0) { m_domainObjectId = this.NodeId; }
                    else if (this.ObjectiveId != 0) { m_domainObjectId = this.ObjectiveId; }
                }
                return m_domainObjectId;
            }
        }

        /// <summary>
        /// Gets the domain item assoiciated with this attribute.
        /// </summary>
        public object DomainObject {
            get {
                CheckDisposed();
                if (m_domainObject == null) {
                    // The attribute's Association is passed along with the id so the service knows
                    // which kind of object the id names.
                    m_domainObject = DomainObjectService.GetDomainObject(this.Story, this.DomainObjectId, this.Attribute.Association);
                }
                return m_domainObject;
            }
            private set {
                if (value == null) {
                    throw new ArgumentNullException("DomainObject");
                }
                //Caution: ReferenceEquals will not be reliable here.
                if (m_domainObject != value) {
                    m_domainObject = value;
                    // Types are tested in the order INode, IEdge, IStory, IObjective, so an object
                    // implementing several is stored as the first match. A value of none of these
                    // types is cached, but no id is written.
                    if (value is INode) {
                        this.NodeId = ((INode)value).NodeId;
                    }
                    else if (value is IEdge) {
                        this.EdgeId = ((IEdge)value).EdgeId;
                    }
                    else if (value is IStory) {
                        // A story link always stores project id 1 rather than an id taken from the
                        // story.
                        this.ProjectId = 1;
                    }
                    else if (value is IObjective) {
                        this.ObjectiveId = ((IObjective)value).ObjectiveId;
                    }
                }
            }
        }
        #endregion

        #region project
        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        /// <value>The project id.</value>
        public int ProjectId {
            get {
                CheckDisposed();
                // A null column reads as 0, which DomainObjectId treats as unset.
                if (m_attributeObjectLinkRow.Isproject_idNull()) { return 0; }
                return m_attributeObjectLinkRow.project_id;
            }
            private set {
                // Each id setter writes its own column, nulls the other three and updates the
                // cached id, so the row names at most one domain object.
                m_attributeObjectLinkRow.project_id = value;
                m_attributeObjectLinkRow.Setnode_idNull();
                m_attributeObjectLinkRow.Setobjective_idNull();
                m_attributeObjectLinkRow.Setedge_idNull();
                m_domainObjectId = value;
            }
        }
        #endregion

        #region node
        /// <summary>
        /// Gets or sets the node id.
        /// </summary>
        /// <value>The node id.</value>
        public int NodeId {
            get {
                CheckDisposed();
                if (m_attributeObjectLinkRow.Isnode_idNull()) { return 0; }
                return m_attributeObjectLinkRow.node_id;
            }
            private set {
                m_attributeObjectLinkRow.Setproject_idNull();
                m_attributeObjectLinkRow.node_id = value;
                m_attributeObjectLinkRow.Setobjective_idNull();
                m_attributeObjectLinkRow.Setedge_idNull();
                m_domainObjectId = value;
            }
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <value>The node.</value>
        public INode Node {
            get {
                CheckDisposed();
                return this.DomainObject as INode;
            }
        }
        #endregion

        #region objective
        /// <summary>
        /// Gets or sets the objective id.
        /// </summary>
        /// <value>The objective id.</value>
        public int ObjectiveId {
            get {
                CheckDisposed();
                if (m_attributeObjectLinkRow.Isobjective_idNull()) { return 0; }
                return m_attributeObjectLinkRow.objective_id;
            }
            private set {
                m_attributeObjectLinkRow.Setproject_idNull();
                m_attributeObjectLinkRow.Setnode_idNull();
                m_attributeObjectLinkRow.objective_id = value;
                m_attributeObjectLinkRow.Setedge_idNull();
                m_domainObjectId = value;
            }
        }

        /// <summary>
        /// Gets the objective.
        /// </summary>
        /// <value>The objective.</value>
        public IObjective Objective {
            get {
                CheckDisposed();
                return this.DomainObject as IObjective;
            }
        }
        #endregion

        #region edge
        /// <summary>
        /// Gets or sets the edge id.
        /// </summary>
        /// <value>The edge id.</value>
        public int EdgeId {
            get {
                CheckDisposed();
                if (m_attributeObjectLinkRow.Isedge_idNull()) { return 0; }
                return m_attributeObjectLinkRow.edge_id;
            }
            private set {
                m_attributeObjectLinkRow.Setproject_idNull();
                m_attributeObjectLinkRow.Setnode_idNull();
                m_attributeObjectLinkRow.Setobjective_idNull();
                m_attributeObjectLinkRow.edge_id = value;
                m_domainObjectId = value;
            }
        }

        /// <summary>
        /// Gets the edge.
        /// </summary>
        /// <value>The edge.</value>
        public IEdge Edge {
            get {
                CheckDisposed();
                return this.DomainObject as IEdge;
            }
        }
        #endregion

        #region value
        /// <summary>
        /// Gets and sets the value for this AttributeObjectLink.
        /// </summary>
        /// <value>The value for this AttributeObjectLink.</value>
        public string Value {
            get {
                CheckDisposed();
                // Returned trimmed. The setter writes only on a case-insensitive change, so "High"
                // over "high" is not stored.
                return m_attributeObjectLinkRow.val.Trim();
            }
            set {
                CheckDisposed();
                if (value == null) { throw new ArgumentNullException("Value", "Value cannot be null"); }
                if (!value.Trim().Equals(m_attributeObjectLinkRow.val, StringComparison.CurrentCultureIgnoreCase)) {
                    m_attributeObjectLinkRow.val = value.Trim();
                }
            }
        }
        #endregion

        #region conditional operator
        /// <summary>
        /// Gets and sets the conditional operator for this AttributeObjectLink
        /// </summary>
        /// <value>The conditional operator.</value>
        public string ConditionalOperator {
            get {
                CheckDisposed();
                // Optional column: the getter returns null for it, and assigning null clears it.
                if (m_attributeObjectLinkRow.Isconditional_operatorNull()) { return null; }
                return m_attributeObjectLinkRow.conditional_operator.Trim();
            }
            set {
                CheckDisposed();
                if (value == null) {
                    if (!m_attributeObjectLinkRow.Isconditional_operatorNull()) {
                        m_attributeObjectLinkRow.Setconditional_operatorNull();
                    }
                    return;
                }
                // Writes when the column is null or the trimmed value differs ignoring case.
                if (m_attributeObjectLinkRow.Isconditional_operatorNull() ||
                    !value.Trim().Equals(m_attributeObjectLinkRow.conditional_operator, StringComparison.CurrentCultureIgnoreCase) ) {
                    m_attributeObjectLinkRow.conditional_operator = value.Trim();
                }
            }
        }
        #endregion

        #region relational operator
        /// <summary>
        /// Gets and sets the relational operator for this AttributeObjectLink
        /// </summary>
        /// <value>The relational operator.</value>
        public string RelationalOperator {
            get {
                CheckDisposed();
                return m_attributeObjectLinkRow.relational_operator.Trim();
            }
            set {
                CheckDisposed();
                // Required column: null is rejected here, unlike ConditionalOperator.
                if (value == null) { throw new ArgumentNullException("RelationalOperator", "RelationalOperator cannot be null"); }
                if (!value.Trim().Equals(m_attributeObjectLinkRow.relational_operator, StringComparison.CurrentCultureIgnoreCase)) {
                    m_attributeObjectLinkRow.relational_operator = value.Trim();
                }
            }
        }
        #endregion

        #endregion //Database Access

        #region Domain Access

        #region Story
        /// <summary>
        /// Gets the story.
        /// </summary>
        private IStory Story {
            get {
                return m_story;
            }
        }

        IStory IAttributeObjectLink.Story {
            get {
                return this.Story;
            }
        }
        #endregion

        #endregion //Domain Access

        #region IAttributeObjectLink Members

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        public bool Delete() {
            CheckDisposed();

            bool result = true;

            // The link is unregistered before its row is deleted and disposed only if the delete
            // succeeded. If the delete throws InvalidConstraintException, the link stays
            // unregistered but usable, and false is returned.
            try {
                if (result) {
                    AttributeObjectLinkManager.RemoveAttributeObjectLink(this);
                    result = StoryDataService.DeleteAttributeObjectLinkRow(m_attributeObjectLinkRow);
                }

                if (result) {
                    this.Dispose();
                }
                return result;
            }
            catch (InvalidConstraintException ex) {
                StringUtils.PrintStackTrace(ex);
                //Can't delete the attributeObjectLink. Has dependancies.
                return false;
            }
        }
        #endregion

        #region ITimeStamp Members

		/// <summary>
        /// Gets the create date.
        /// </summary>
        public DateTime CreateDate {
            get {
                CheckDisposed();
                return m_attributeObjectLinkRow.create_date;
            }
            private set {
                CheckDisposed();
                if (m_attributeObjectLinkRow.create_date != value) {
                    m_attributeObjectLinkRow.create_date = value;
                }
            }
        }

        /// <summary>
        /// Gets the modify date.
        /// </summary>
        public DateTime ModifyDate {
            get {
                CheckDisposed();
                return m_attributeObjectLinkRow.modify_date;
            }
            private set {
                CheckDisposed();
                if (m_attributeObjectLinkRow.modify_date != value) {
                    m_attributeObjectLinkRow.modify_date = value;
                }
            }
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Gets a string representing this instance.
        /// </summary>
        public override string ToString() {
            CheckDisposed();
            return this.Attribute.ToString();
        }

        /// <summary>
        /// Determines whether object is equal to the current one.
        /// </summary>
        public override bool Equals(object obj) {
            CheckDisposed();
            IAttributeObjectLink a = obj as IAttributeObjectLink;
            // Links with the same id are equal without further checks, so two unsaved links with
            // id 0 are equal whatever their attributes. Links with different ids are equal when
            // attribute id and domain object both match.
            return a != null &&
                (this.AttributeObjectLinkId != a.AttributeObjectLinkId ?
                    this.AttributeId.Equals(a.AttributeId) && this.DomainObject.Equals(a.DomainObject)
                    : true);
        }

        /// <summary>
        /// Returns a hash code based on the attribute id, which links that compare equal share.
        /// </summary>
        public override int GetHashCode() {
            CheckDisposed();
            return this.AttributeId.GetHashCode();
        }

        /// <summary>
        /// Override the equals to compare by value.
        /// </summary>
        public static bool operator ==(AttributeObjectLink a, AttributeObjectLink b) {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b)) {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null)) {
                return false;
            }

            return a.Equals(b);
        }

        /// <summary>
        /// Override the equals to compare by value.
        /// </summary>
        public static bool operator !=(AttributeObjectLink a, AttributeObjectLink b) {
            return !(a == b);
        }
        #endregion //Object Overrides

        #region IComparable<IAttributeObjectLink> Members

        /// <summary>
        /// Compares to another IAttributeObjectLink
        /// </summary>
        public int CompareTo(IAttributeObjectLink other) {
            CheckDisposed();
            if (other == null) { return 1; }

            // Links are ordered by id only.
            return this.AttributeObjectLinkId.CompareTo(other.AttributeObjectLinkId);
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares to another object that must be an IAttributeObjectLink.
        /// </summary>
        public int CompareTo(object obj) {
            CheckDisposed();
            if (obj == null) { return 1; }

            IAttributeObjectLink actual = obj as IAttributeObjectLink;
            // A non-link argument throws rather than returning an order.
            if (actual == null) {
                throw new ArgumentException("object is not a IAttributeObjectLink");
            }

            return this.AttributeObjectLinkId.CompareTo(actual.AttributeObjectLinkId);
        }
        #endregion

        #region IDisposable Members
        bool m_isDisposed = false;

        void CheckDisposed() {
            lock (this) {
                if (this.Disposed) {
                    throw new ObjectDisposedException("AttributeObjectLink", "Object is already disposed");
                }
            }
        }

        bool Disposed {
            get {
                bool result;
                lock (this) {
                    result = m_isDisposed;
                }
                return result;
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <remarks>
        /// The <see cref="Dispose()"/> Method can be called multiple times without changing 
        /// the original result other than the first time. Any additional calls will have no effect
        /// <br/>
        /// In any method or property call on this object a check will be made for the state of the 
        /// object by calling <see cref="CheckDisposed()"/>. Derived classes should call this method 
        /// to ensure proper behavior has been followed (Catching an <see cref="ObjectDisposedException"/>).
        /// </remarks>
        public void Dispose() {
            lock (this) {
                //don't change back to the == operator, will cause double 
                //dispose on Containers.
                if (!m_isDisposed) {
                    // Clears only the row and the domain object; the cached attribute is kept.
                    this.Cleanup();
                    m_isDisposed = true;
                    GC.SuppressFinalize(this);
                }
            }
        }

        void Cleanup() {
            m_attributeObjectLinkRow = null;
            m_domainObject = null;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AttributeObjectLink() {
            // The finalizer clears references without taking the lock and without setting the
            // disposed flag.
            this.Cleanup();
        }
        #endregion //IDisposable
    }
}
