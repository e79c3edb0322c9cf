/*
 * Represents a Measure node of a story, with its own fields stored in a MeasureRow tied to the
 * base node row. The facade constructor finds or creates that row, copies values through the
 * property setters, and registers the row and the node. It then syncs the objective-measure and
 * attribute links, adds default attributes, records the page's variables, and clones and attaches
 * its resources. The row constructor wraps stored data and attaches the story resources its
 * resource rows point to. Resource operations go through the story, and Delete takes down links,
 * resources, UI state, the row and the node in turn, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

using Belnotro.Database;
using Belnotro.Domain;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Utils;
using Belnotro.Utils.Grafx;
using Belnotro.Utils.Files;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Domain;

using MeasureRow = Belnotro.Database.StoryDataSet.MeasureRow;
using ResourceRow = Belnotro.Database.StoryDataSet.ResourceRow;

namespace Belnotro.Main.Model.Domain
{
	public sealed class Measure : Node, IMeasure, IComparable<IMeasure>, IStoryCommunication
	{
		internal Measure(IStory story, MeasureFacade facade) : base(story, facade)
		{
			if (facade == null)
				throw new ArgumentNullException("facade", "Measure Facade cannot be null");

			MeasureRow measureRow = null;
			// Only a positive MeasureId is looked up. If it is not found, a new row still takes
			// that id; zero or less gets a fresh row.
			if (facade.MeasureId > 0)
			{
				measureRow = StoryDataService.FindMeasureRow(facade.MeasureId);
			}

			if (measureRow == null)
			{
				// The new row is made against NodeRow, which the base constructor has already set
				// up.
				measureRow = StoryDataService.GetNewMeasureRow(NodeRow);
				if (facade.MeasureId > 0)
				{
					measureRow.id = facade.MeasureId;
				}
			}
			m_measureRow = measureRow;
			// The setters write into m_measureRow, so it has to be assigned first. Name and
			// PageXML throw if the facade carries null for them.
			Name = facade.Name;
			ModelId = facade.ModelId;
			PageXML = facade.PageXml;
			ProductionNotes = facade.ProductionNotes;
			Audio = facade.Audio;
			Image = facade.Image;
			CreateDate = facade.CreateDate;
			ModifyDate = facade.ModifyDate;
			ModelName = facade.ModelName;

			StoryDataService.AddMeasureRow(measureRow);
			Story.Nodes.Add(this);
			// The links need MeasureId, which comes from the row assigned above.
			SetObjectiveMeasureLinks(facade);
			SetAttributeObjectLinks(facade);
			// Runs after the facade's attribute links are set, so those attributes are not given a
			// second default link.
			AddDefaultAttributes();

			// Process the variables
			IEnumerable<string> pageVariables = PageXMLParser.GetVariables(facade.PageXml);
			// Variables are added to the story held by StoryFileManager.CurrentStory, not to the
			// story parameter.
			foreach (string name in pageVariables)
			{
				StoryFileManager.CurrentStory.Variables.Add(new StoryVariable(name));
			}

			IBinary cloned;
			List<IBinary> resources = new List<IBinary>(facade.Resources.Count);
			foreach (BinaryFacade res in facade.Resources)
			{
				// Resources for which Binary.Create returns null are skipped.
				cloned = Binary.Create(story, res);
				if (cloned != null)
				{
					resources.Add(cloned);
				}
			}

			story.AddResourcesToPage(this, resources);
		}

		internal Measure(IStory story, MeasureRow measureRow) : base(story, measureRow.NodeRow, NodeType.Measure)
		{
			if (measureRow == null)
			{
				throw new ArgumentNullException("measureRow");
			}
			// The measure row's node_id must match the wrapped node row's id.
			if (measureRow.node_id != measureRow.NodeRow.id)
			{
				throw new ArgumentException("Node Row Id not equal to Sequence Row NodeId");
			}

			m_measureRow = measureRow;
			// Corrects a stored node type id that is not Measure.
			if (NodeTypeId != (int) NodeType.Measure)
			{
				NodeTypeId = (int) NodeType.Measure;
			}
			AddDefaultAttributes();

			List<IBinary> resources = new List<IBinary>();
			IBinary temp;
			foreach (ResourceRow row in measureRow.GetResourceRows())
			{
				// Resource rows are matched to story binaries by binary_id; a row with no match is
				// dropped.
				temp = story.Resources.FirstOrDefault(v => v.BinaryId == row.binary_id);
				if (temp != null)
				{
					resources.Add(temp);
				}
			}
			story.AddResourcesToPage(this, resources);
		}

		public int MeasureId
		{
			get
			{
				CheckDisposed();
				return m_measureRow.id;
			}
		}

		public Guid ModelId
		{
			get
			{
				CheckDisposed();
				return m_measureRow.page_model_id;
			}
			set
			{
				CheckDisposed();
				if (m_measureRow.page_model_id != value)
				{
					m_measureRow.page_model_id = value;
				}
			}
		}

		public string ModelName
		{
			get
			{
				CheckDisposed();
				if (m_modelName != null)
					return m_modelName;
				return string.Empty;
			}
			set
			{
				CheckDisposed();
				m_modelName = value;
			}
		}

		public override string Name
		{
			get
			{
				CheckDisposed();
				// The getter trims, but the setter stores the untrimmed truncated text.
				return m_measureRow.alias.Trim();
			}
			set
			{
				CheckDisposed();
				if (value == null)
				{
					throw new ArgumentNullException("Alias", "Alias cannot be null");
				}
				int maxLength = StoryDataService.CurrentStoryDataSet.Measure.aliasColumn.MaxLength;
				int sLen = value.Length;
				// Values longer than the column limit are cut. Example: with MaxLength 50, a
				// 60-character name keeps its first 50 characters.
				if (value.Length > maxLength)
				{
					sLen = maxLength;
				}
				string truncated = value.Substring(0, sLen);
				// A name that differs only in case or in surrounding spaces is not written, and
				// the drawing text is not refreshed.
				if (!truncated.Trim().Equals(m_measureRow.alias, StringComparison.CurrentCultureIgnoreCase))
				{
					m_measureRow.alias = truncated;
					UpdateDrawingText();
				}
			}
		}
        /// <summary>
        /// Always empty; values assigned to it are discarded.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Empty;
            }
            set
            {
                // Ignore
            }
        }

		public decimal Duration
		{
            get
            {
                CheckDisposed();
                decimal duration;
                // Read from the "PageDuration" attribute link; a missing link or text that does
                // not parse as a decimal in the current culture gives 0.
                IAttributeObjectLink durationLink = AttributeObjectLinkManager.GetAttributeObjectLink(NodeId, "PageDuration");
                if (durationLink != null && decimal.TryParse(durationLink.Value, out duration))
                    return duration;
                return 0;
            }
		}

		public string PageXML
		{
			get
			{
				CheckDisposed();
                if (m_measureRow.IsxmlNull() == false)
                {
                    return m_measureRow.xml;
                }
                else
                {
                    return null;
                }
			}
			set
			{
				CheckDisposed();
				// Null throws, but a string that fails StringUtils.isValidString clears the
				// column, after which the getter returns null.
				if (value == null)
				{
					throw new ArgumentNullException("PageXML", "PageXML cannot be null");
				}
                if (StringUtils.isValidString(value))
                {
                    // A change that only differs in letter case is not stored.
                    if (m_measureRow.IsxmlNull() || !m_measureRow.xml.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        m_measureRow.xml = value;
                    }
                }
                else
                {
                    m_measureRow.SetxmlNull();
                }
			}
		}

        public string RuntimeXML
        {
            get
            {
                CheckDisposed();
                // Converted through the current component manager; returns null when there is no
                // page XML.
                if(PageXML!=null)
                 return PageXMLParser.ConvertToRuntimeXML(ApplicationManagerBase.Current.ComponentManager, PageXML);
                return null;
            }
        }

		public string ProductionNotes
		{
			get
			{
				CheckDisposed();
				if (m_measureRow.Isproduction_notesNull() == true)
				{
					return null;
				}
				return m_measureRow.production_notes.Trim();
			}
			set
			{
				CheckDisposed();
				if (value == null)
				{
					if (m_measureRow.Isproduction_notesNull() == false)
					{
						m_measureRow.Setproduction_notesNull();
					}
				}
				else if (m_measureRow.Isproduction_notesNull() == true || value.Trim().Equals(m_measureRow.production_notes, StringComparison.CurrentCultureIgnoreCase) == false)
				{
					m_measureRow.production_notes = value.Trim();
				}
			}
		}

		public string Audio
		{
			get
			{
				CheckDisposed();
				if (m_measureRow.IsaudioNull() == true)
				{
					return null;
				}
				return m_measureRow.audio.Trim();
			}
			set
			{
				CheckDisposed();
				if (value == null)
				{
					if (m_measureRow.IsaudioNull() == false)
					{
						m_measureRow.SetaudioNull();
					}
				}
				else if (m_measureRow.IsaudioNull() == true || value.Trim().Equals(m_measureRow.audio, StringComparison.CurrentCultureIgnoreCase) == false)
				{
					m_measureRow.audio = value.Trim();
				}
			}
		}

		public Image Image
		{
			get
			{
				CheckDisposed();
				// Built once from the stored image and transparency bytes and cached; each get
				// returns a new clone, so callers dispose their own copy.
				if (m_image == null)
				{
					if (m_measureRow.IsimageNull() == false)
					{
						m_image = ImageUtils.MergeTransparency(m_measureRow.image, m_measureRow.transparency);
					}
					else
					{
						return null;
					}
				}
				return (Image) m_image.Clone();
			}
			set
			{
				CheckDisposed();
				// Null clears the cache and both columns, then returns at the reference check
				// below because m_image is now null.
				if (value == null)
				{
					if (m_image != null)
						m_image.Dispose();
					m_image = null;
					m_measureRow.image = null;
					m_measureRow.transparency = null;
				}
				if (m_image == value)
				{
					return;
				}
				m_image = (Image) value.Clone();

				byte[] image;
				byte[] transparency;
				// The clone is split back into image bytes and transparency, and the row is
				// written only when the image bytes differ.
				ImageUtils.SplitTransparency(m_image as Bitmap, out image, out transparency);
				if (m_measureRow.IsimageNull() == true || FileUtil.ByteArrayEquals(m_measureRow.image, image) == false)
				{
					m_measureRow.image = image;
					m_measureRow.transparency = transparency;
				}
			}
		}

        public ReadOnlyCollection<IBinary> Resources
        {
            get
            {
                CheckDisposed();
                return Story.GetResourcesForPage(this);
            }
        }

        void IMeasure.AddResource(IBinary resource)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource");
            }
            List<IBinary> resources = new List<IBinary>(1);
            resources.Add(resource);
            Story.AddResourcesToPage(this, resources);
        }

        void IMeasure.AddResources(IEnumerable<IBinary> resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }
            Story.AddResourcesToPage(this, resources);
        }

        bool IMeasure.RemoveResource(IBinary resource)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource");
            }
            List<IBinary> resources = new List<IBinary>(1);
            resources.Add(resource);
            return Story.RemoveResourcesFromPage(this, resources);
        }

        bool IMeasure.RemoveResources(IEnumerable<IBinary> resources)
        {
            if (resources == null)
            {
                throw new ArgumentNullException("resources");
            }
            return Story.RemoveResourcesFromPage(this, resources);
        }

        /// <summary>
        /// Removes every resource the story currently lists for this page.
        /// </summary>
        void IMeasure.ClearResources()
        {
            Story.RemoveResourcesFromPage(this, Resources);
        }

        /// <summary>
        /// Only binaries whose name matches no existing page resource, ignoring case, are wrapped
        /// as resources and passed to the story.
        /// </summary>
        void IStoryCommunication.AddPageResources(IEnumerable<IBinary> resources)
        {
            CheckDisposed();
            if (resources == null)
            {
                throw new ArgumentNullException("binary");
            }
            ReadOnlyCollection<IBinary> existingResources = Story.GetResourcesForPage(this);
            List<IResource> missingResources = new List<IResource>();
            IResource resource;
            foreach (IBinary binary in resources)
            {
                if (!existingResources.Any(v => v.Name.Equals(binary.Name, StringComparison.InvariantCultureIgnoreCase)))
                {
                    resource = Resource.CreateResource(binary, this);
                    missingResources.Add(resource);
                }
            }
            ((IPageCommunication)Story).AddPageResources(this, missingResources);
        }


		/// <summary>
		/// Returns a copy, so Delete can delete links while iterating without changing the list it
		/// walks.
		/// </summary>
		public ReadOnlyCollection<IObjectiveMeasureLink> ObjectiveMeasureLinks
		{
			get
			{
				CheckDisposed();
				List<IObjectiveMeasureLink> temp = new List<IObjectiveMeasureLink>();
				temp.AddRange(Belnotro.Main.Management.Domain.ObjectiveMeasureLinkManager.GetObjectiveMeasureLinks(this));
				return temp.AsReadOnly();
			}
		}

		/// <summary>
		/// Steps run in order and each runs only if all before it succeeded. Removal from the
		/// display order happens first and is kept even if a later step fails.
		/// </summary>
		public override bool Delete()
		{
			CheckDisposed();
			try
			{
				bool result = true;

                //Remove from the NodeEdgeSet display order
                Belnotro.Main.Management.Domain.NodeEdgeSetManager.RemoveFromDisplayOrder(this);

				// Delete objective measure links that reference this measure
				foreach (IObjectiveMeasureLink link in ObjectiveMeasureLinks)
				{
					result = link.Delete();
					if (!result)
					{
						break;
					}
				}

				// Delete attribute object links that reference this measure
				foreach (IAttributeObjectLink link in AttributeObjectLinks)
				{
					result = result && link.Delete();
					if (!result)
					{
						break;
					}
				}

				if (result)
				{
					// The measure's resource rows are deleted whatever this call returns; a false
					// result still stops the steps below.
					result = Story.RemoveResourcesFromPage(this, Resources);
                    foreach (ResourceRow row in m_measureRow.GetResourceRows())
                    {
                        StoryDataService.DeleteResourceRow(row);
                    }
				}

				// Delete this measure
				if (result)
				{
                    // Clears the measure from the story's nodes, the selection, the 2D objects,
                    // the hotspot and the editor, and removes the page before its row is deleted.
                    Story.Nodes.Remove(this);
                    // remove measure from list of selected measures
                    StorySelectionManager.Remove(NodeId);
                    Object2DManager.RemoveObject2D(this);

                    // remove measure from hotspots
                    if (HotSpotManager.HotSpotNodeId == this.NodeId)
                        HotSpotManager.ClearHotSpot();

                    // remove measure from editing
                    if (this == EditManagerBase.Current.EditingNode)
                        EditManagerBase.Current.DisableEditing();

                    ((IPageCommunication)Story).RemovePage(this);
                    result = StoryDataService.DeleteMeasureRow(m_measureRow);
				}
				if (result)
				{
					result = DeleteNode();
				}
				if (result)
				{
					// Disposes only after the measure row and the base node are both deleted.
					Dispose();
				}
				return result;
			}
			catch (System.Data.InvalidConstraintException ice)
			{
				// A constraint violation returns false without undoing the steps that already ran.
				StringUtils.PrintStackTrace(ice);
                return false;
			}
		}

		public override DateTime CreateDate
		{
			get
			{
				CheckDisposed();
				return m_measureRow.create_date;
			}
			// The value is mirrored to the node row so both rows carry the same dates.
			protected set
			{
				if (m_measureRow.create_date != value)
				{
					m_measureRow.create_date = value;
					NodeCreateDate = value;
				}
			}
		}

		public override DateTime ModifyDate
		{
			get
			{
				CheckDisposed();
				return m_measureRow.modify_date;
			}
			protected set
			{
				if (m_measureRow.modify_date != value)
				{
					m_measureRow.modify_date = value;
					NodeModifyDate = value;
				}
			}
		}

		/// <summary>
		/// Collects the measure and node association attributes and creates a link for each one not
		/// already linked to this node.
		/// </summary>
		protected override void AddDefaultAttributes()
		{
			// - Now add measure association attributs
			List<IAttribute> attributes = new List<IAttribute>(AttributeManager.GetMeasureAssociationAttributeProjectLinks());

            // - Now add node association attributes
            attributes.AddRange(AttributeManager.GetNodeAssociationAttributeProjectLinks());

			// - Now remove any duplicates
			List<IAttribute> defaultAttributes = new List<IAttribute>();
			bool found = false;
			foreach (IAttribute attribute in attributes)
			{
				foreach (AttributeObjectLink temp in AttributeObjectLinks)
				{
					if (attribute.AttributeId == temp.AttributeId)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					defaultAttributes.Add(attribute);
				}
				found = false;
			}

			AttributeObjectLinkFacade linkFacade = null;
			AttributeObjectLink link = null;
			foreach (IAttribute attribute in defaultAttributes)
			{
				linkFacade = new AttributeObjectLinkFacade(Story, attribute, this);
				link = new AttributeObjectLink(Story, linkFacade);
				AttributeObjectLinkManager.AddAttributeObjectLink(link);
			}
		}

		/// <summary>
		/// Deletes current links whose id is absent from the facade, then points every facade link
		/// at this measure and updates it with a new link object.
		/// </summary>
		private void SetObjectiveMeasureLinks(MeasureFacade facade)
		{
			bool found = false;
			foreach (IObjectiveMeasureLink current in ObjectiveMeasureLinks)
			{
				foreach (ObjectiveMeasureLinkFacade newFacade in facade.ObjectiveMeasureLinks)
				{
					if (current.ObjectiveMeasureLinkId == newFacade.ObjectiveMeasureLinkId)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					current.Delete();
				}
				found = false;
			}

			foreach (ObjectiveMeasureLinkFacade newFacade in facade.ObjectiveMeasureLinks)
			{
				newFacade.MeasureId = this.MeasureId;
				newFacade.Update(new ObjectiveMeasureLink(Story, newFacade));
			}
		}

		#region Object overrides

		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(Measure a, Measure b)
		{
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}
			return a.Equals(b);
		}
	
		public static bool operator !=(Measure a, Measure b)
		{
			return !(a == b);
		}

		#endregion

		#region IComparable<Measure>

		/// <summary>
		/// Orders by MeasureId only; a null other sorts first.
		/// </summary>
		public int CompareTo(IMeasure other)
		{
			CheckDisposed();
			if (other == null)
			{
				return 1;
			}
			else
			{
				return this.MeasureId.CompareTo(other.MeasureId);
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Drops the row reference and disposes the cached image before the base releases its own
		/// resources.
		/// </summary>
		protected override void ReleaseManagedResources()
		{
			m_measureRow = null;
			if (m_image != null)
			{
				m_image.Dispose();
			}
			base.ReleaseManagedResources();
		}

		~Measure()
		{
			Dispose(false);
		}

		#endregion

        #region Instance Variables

        private MeasureRow m_measureRow;
        private Image m_image;
        private string m_modelName;

        #endregion
	}
}
