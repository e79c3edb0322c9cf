using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.StoryBuilder.Model
{
	/// <summary>
	/// Base class of visual or logic components
	/// </summary>
	public abstract class Component
	{
		/// <summary>
		/// Creates a new instance of the Component class
		/// </summary>
		protected Component() {}

		private Guid m_id = Guid.NewGuid();
		private Guid m_baseId = Guid.Empty;
		private string m_name = "Untitled";

		private decimal m_timeIn;
		private decimal m_timeOut;
		private bool m_timingEnabled = true;

		private Version m_version = new Version();

		private XmlNode m_xml;
		private List<FBResource> m_resources;


		/// <summary>
		/// Gets the id of the component.
		/// </summary>
		public Guid Id
		{
			get { return m_id; }
		}

		/// <summary>
		/// Gets the id of the base component from which this component is derived.
		/// </summary>
		public Guid BaseId
		{
			get { return m_baseId; }
		}

		/// <summary>
		/// Gets or sets the name of the component.
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}


		/// <summary>
		/// Gets or sets the desired time of appearance of the component.
		/// </summary>
		public decimal TimeIn
		{
			get { return m_timeIn; }
			set
			{
				// Rounds to the nearest quarter second, and a remainder above 0.12 rounds up. For
				// example, 1.30 becomes 1.25, 1.125 becomes 1.25 and 1.40 becomes 1.50.
				var remainder = value % 0.25m;
				if (remainder != 0)
				{
					if (remainder > 0.12m)
					{
						value += (0.25m - remainder);
					}
					else
					{
						value -= remainder;
					}
				}

				// Zero or a negative value clamps to 0 instead of throwing. A TimeOut of 0 counts
				// as unset, so TimeIn is compared with TimeOut only when TimeOut is positive.
				if (value <= 0)
				{
					m_timeIn = 0;
				}
				else if (value > m_timeOut && m_timeOut > 0)
				{
					throw new ArgumentOutOfRangeException("value", "TimeIn can not be larger than TimeOut.");
				}
				else
				{
					m_timeIn = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the desired time of disappearance of the component.
		/// </summary>
		public decimal TimeOut
		{
			get { return m_timeOut; }
			set
			{
				// Uses the same quarter-second rounding as TimeIn.
				var remainder = value % 0.25m;
				if (remainder != 0)
				{
					if (remainder > 0.12m)
					{
						value += (0.25m - remainder);
					}
					else
					{
						value -= remainder;
					}
				}

				// Each setter checks against the other's current value. To move a range later, set
				// TimeOut first; to move it earlier, set TimeIn first. Otherwise the in-between
				// state throws.
				if (value <= 0)
				{
					m_timeOut = 0;
				}
				else if (value < m_timeIn)
				{
					throw new ArgumentOutOfRangeException("value", "TimeOut can not be less than TimeIn.");
				}
				else
				{
					m_timeOut = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not the TimeIn and TimeOut setting of the component are applied.
		/// </summary>
		public bool TimingEnabled
		{
			get { return m_timingEnabled; }
			set { m_timingEnabled = value; }
		}

		/// <summary>
		/// Gets the version of the component.
		/// </summary>
		internal Version Version
		{
			get { return m_version; }
		}

		/// <summary>
		/// Gets or set the Xml node that represents the component, Changes on the component
		/// properties will be reflected in the Xml, and vice versa.
		/// </summary>
		internal virtual XmlNode Xml
		{
			get
			{
				// Attributes are refreshed from the fields on every read, so the node shows
				// property changes only when obtained through this getter. The attributes must
				// already exist.
				if (m_xml != null)
				{
					m_xml.Attributes["label"].Value = m_name;
					m_xml.Attributes["effectDriven"].Value = m_timingEnabled.ToString().ToLower();
					m_xml.Attributes["timeIn"].Value = m_timeIn.ToString(CultureInfo.InvariantCulture);
					m_xml.Attributes["timeOut"].Value = m_timeOut.ToString(CultureInfo.InvariantCulture);
				}

				return m_xml;
			}
			set
			{
				m_xml = value;
				if (m_xml != null)
				{
					// All seven attributes are required, and a missing one throws
					// NullReferenceException. Times are taken as stored, without the rounding and
					// range checks of TimeIn and TimeOut. Both parsing here and ToString in the
					// getter use the invariant culture.
					m_id = new Guid(m_xml.Attributes["id"].Value);
					m_baseId = new Guid(m_xml.Attributes["baseID"].Value);
					m_version = new Version(m_xml.Attributes["version"].Value);
					m_name = m_xml.Attributes["label"].Value;
					m_timingEnabled = "true".Equals(m_xml.Attributes["effectDriven"].Value, StringComparison.CurrentCultureIgnoreCase);
					m_timeIn = decimal.Parse(m_xml.Attributes["timeIn"].Value, CultureInfo.InvariantCulture);
					m_timeOut = decimal.Parse(m_xml.Attributes["timeOut"].Value, CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Gets a list of resource dependencies of the component.
		/// </summary>
		public virtual ReadOnlyCollection<FBResource> Resources
		{
			get
			{
				// Built once, on first read, from the base component's DefaultResources. Later
				// changes to the base are not picked up.
				if (m_resources == null)
				{
					m_resources = new List<FBResource>();
					var bComponent = Service.ComponentManager.Instance.GetComponent(m_baseId);
					if (bComponent != null)
					{
						foreach (var resource in bComponent.DefaultResources)
						{
							m_resources.Add(resource);
						}
					}
				}

				return m_resources.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the value of the component's specific property from the Xml.
		/// </summary>
		/// <param name="property">The name of the property.</param>
		/// <returns>The value of the property.</returns>
		protected string GetPropertyValue(string property)
		{
			// Expects a PropertyGroup child whose entries carry a name attribute and hold the
			// value as the text of their first grandchild. Returns the first match, or null when
			// there is no node, no name or no match.
			if (m_xml != null && !string.IsNullOrEmpty(property))
			{
				foreach (XmlNode node in m_xml["PropertyGroup"].ChildNodes)
				{
					if (property.Equals(node.Attributes["name"].Value))
					{
						return node.FirstChild.FirstChild.Value;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Sets the value of the component's specific property directly in the Xml.
		/// </summary>
		/// <param name="property">The name of the property.</param>
		/// <param name="value">The new value of the property.</param>
		protected void SetPropertyValue(string property, string value)
		{
			if (m_xml != null && !string.IsNullOrEmpty(property))
			{
				// A name with no matching entry changes nothing and raises no error.
				foreach (XmlNode node in m_xml["PropertyGroup"].ChildNodes)
				{
					if (property.Equals(node.Attributes["name"].Value))
					{
						node.FirstChild.FirstChild.Value = value;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns the name of the component.
		/// </summary>
		/// <returns>The name of the component.</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Determines whether this component instance is equal to a specified object.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>true if this instance and obj are equal; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// Equality rests on Id alone, so two instances loaded from the same node compare
			// equal.
			var m = obj as Component;
			if (m != null)
			{
				return (Id.Equals(m.Id));
			}

			return false;
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns> A 32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}
	}
}
