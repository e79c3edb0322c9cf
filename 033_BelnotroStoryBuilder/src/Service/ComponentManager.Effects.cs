using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using FenriVel.Domain.Framework.Model.Domain.Model;

using Belnotro.Domain.Management;

namespace Belnotro.StoryBuilder.Service
{
	/// <summary>
	/// The default component check and the effects of the component manager: effects are read
	/// from the *.f?e files in DefaultEffects under the execution directory.
	/// </summary>
	public partial class ComponentManager
	{
		List<Effect> m_effects;

		private void LoadEffects()
		{
			m_effects = new List<Effect>();

			string defaultFolder = Path.Combine(FileManager.Current.ExecutionDirectory, "DefaultEffects");
			if (Directory.Exists(defaultFolder))
			{
				foreach (var file in Directory.GetFiles(defaultFolder, "*.f?e"))
				{
					var effect = EffectSerialization.Deserialize(file);
					if (effect != null)
					{
						m_effects.Add(effect);
					}
				}
			}
		}

		#region IComponentManager Members

		/// <summary>
		/// Reads the DefaultComponents folder again, in case files were added or removed.
		/// </summary>
		public void DefaultComponentsCheck()
		{
			LoadComponents();
		}

		/// <summary>
		/// Every component this manager holds comes from the DefaultComponents folder.
		/// </summary>
		public bool IsDefaultComponent(Guid id)
		{
			return GetComponent(id) != null;
		}

		public Effect GetEffect(Guid id)
		{
			foreach (Effect effect in Effects)
			{
				if (effect.ID.Equals(id))
				{
					return effect;
				}
			}
			return null;
		}

		public ReadOnlyCollection<Effect> Effects
		{
			get
			{
				if (m_effects == null)
				{
					LoadEffects();
				}
				return m_effects.AsReadOnly();
			}
		}

		#endregion
	}
}
