/*
 * Holds the default components, read from every .fpc file in the DefaultComponents folder under
 * the execution directory. The single instance is created on first read of Instance, and its
 * constructor loads the folder, keeping only files that deserialize to a non-null component.
 * GetComponent searches that list one by one and returns null when no id matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.IO;
using Belnotro.Domain.Interfaces;
using FenriVel.Domain.Framework.Model.Domain.Model;

using Belnotro.Domain.Management;

namespace Belnotro.StoryBuilder.Service
{
	/// <summary>
	/// Central management for component data
	/// </summary>
	public partial class ComponentManager : IComponentManager
  {
		#region constructors
    
		private ComponentManager()
		{
			LoadComponents();
		}
		#endregion

		#region Singleton
		private static IComponentManager sm_instance;

		/// <summary>
		/// Gets the only ComponentManager instance.
		/// </summary>
		public static IComponentManager Instance
		{
			get
			{
				// The first read builds the manager, so that call also reads and deserializes the
				// folder from disk.
				if (sm_instance == null)
				{
					sm_instance = new ComponentManager();
				}

				return sm_instance;
			}

			set
			{
				// Any IComponentManager can replace the default one; assigning null makes the next
				// read build and load a new ComponentManager.
				sm_instance = value;
			}
		}
		#endregion

		List<Component> m_components;

		private void LoadComponents()
		{
			m_components = new List<Component>();

			string defaultFolder = Path.Combine(FileManager.Current.ExecutionDirectory, "DefaultComponents");
			// A missing folder leaves the list empty, so every GetComponent call returns null.
			if (Directory.Exists(defaultFolder))
			{
				foreach (var file in Directory.GetFiles(defaultFolder, "*.fpc"))
				{
					var component = ComponentSerialization.Deserialize(file);
					if (component != null)
					{
						m_components.Add(component);
					}
				}
			}
		}

    #region IComponentManager Members

        public Component GetComponent(Guid id)
		{
		    if (m_components == null)
            {
                LoadComponents();
            }

		    foreach (Component component in m_components)
            {
				if (component.ID.Equals(id))
				{
					return component;
				}
            }
		    return null;
		}

	    public ReadOnlyCollection<Component> Components
	    {
		    get { return m_components.AsReadOnly(); }
	    }

	    #endregion
    }
}
