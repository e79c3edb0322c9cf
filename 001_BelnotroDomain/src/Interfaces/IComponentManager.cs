using System;
using System.Collections.ObjectModel;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Component Manager Interface
    /// </summary>
    public interface IComponentManager
    {
        //--------------------------------------------------------------
        #region Global Methods

        /// <summary>
        /// Get a component
        /// </summary>
        /// <param name="id">Component Id</param>
        /// <returns>Component</returns>
        Component GetComponent(Guid id);

        /// <summary>
        /// Get the components
        /// </summary>
        ReadOnlyCollection<Component> Components
        {
            // Read-only view; the managed set itself is never changed through it.
            get;
        }

        /// <summary>
        /// Default components check
        /// </summary>
        void DefaultComponentsCheck();

        /// <summary>
        /// Is Component ID a core belnotro component
        /// </summary>
        /// <param name="id">Component Id</param>
        /// <returns>True/False</returns>
        bool IsDefaultComponent(Guid id);

        #endregion Global Methods

        //--------------------------------------------------------------
        #region Effects Methods

        /// <summary>
        /// Get an effect
        /// </summary>
        /// <param name="id">Effect Id</param>
        /// <returns>Effect</returns>
        Effect GetEffect(Guid id);

        /// <summary>
        /// Get the effects
        /// </summary>
        ReadOnlyCollection<Effect> Effects
        {
            // Effects are listed apart from Components and looked up by their own Guid in
            // GetEffect.
            get;
        }

        #endregion Effects Methods
    }
}
