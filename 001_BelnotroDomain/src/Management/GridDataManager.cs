using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// 
    /// </summary>
    /// <remarks>
    /// </remarks>
    public sealed class GridDataManager
    {
        /// <summary>
        /// Lazy singleton with no locking; access from more than one thread can create two
        /// instances.
        /// </summary>
        private static Boolean sm_isCreated;

        private GridDataManager()
        {
            // The constructor assigns the static instance itself, so Instance relies on that side
            // effect.
            sm_instance = this;
            sm_isCreated = true;

            _gridData = new List<IGridData>();
        }

        /// <summary> Resets this instance. Used only for test.</summary>
        /// <remarks>
        /// Used only for test.
        /// </remarks>
        public static void Reset()
        {
            // Does nothing when no instance exists yet; otherwise it replaces the instance with an
            // empty one.
            if (sm_instance != null)
            {
                sm_instance = null;
                sm_isCreated = false;
                sm_instance = new GridDataManager();
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        private static GridDataManager Instance
        {
            get
            {
                if (!sm_isCreated)
                {
                    sm_instance = new GridDataManager();
                }
                return sm_instance;
            }
        }

        /// <summary>
        /// Gets the grid data.
        /// </summary>
        /// <value>The sd grid_ data.</value>
        public static ReadOnlyCollection<IGridData> GridDataCollection
        {
            // A read-only view of the live list, so later additions and removals show through it.
            get { return Instance._gridData.AsReadOnly(); }
        }

        /// <summary>
        /// Adds the SD grid data.
        /// </summary>
        /// <param name="gridData">The SD grid data.</param>
        public static void AddGridData(IGridData gridData)
        {
            // Duplicates are checked with Contains, which uses the item's Equals.
            if (!Instance._gridData.Contains(gridData))
            {
                Instance._gridData.Add(gridData);
            }
        }

		/// <summary>
		/// Removes the SD grid data.
		/// </summary>
		/// <param name="gridData">The SD grid data.</param>
        public static Boolean RemoveGridData(IGridData gridData)
		{
			return Instance._gridData.Remove(gridData);
		}

        /// <summary>
        /// Gets the SDGridData by id.
        /// </summary>
        /// <returns>The IGridData.</returns>
        public static IGridData GetGridData(Guid gridDataId)
		{
            foreach (var sdGridData in Instance._gridData)
			{
				// Returns the first match by id, or null when none matches.
				if (sdGridData.GridDataId == gridDataId)
				{
					return sdGridData;
				}
			}

			return null;
		}
        private static GridDataManager sm_instance;
	    private List<IGridData> _gridData;
	}
}
