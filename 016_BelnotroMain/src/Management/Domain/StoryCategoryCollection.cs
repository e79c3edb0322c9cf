/*
 * Keeps a list of categories that accepts only story-type items. Inserting null throws
 * ArgumentNullException, and inserting any other item type throws ArgumentException. The
 * constructor is internal, so instances are made only inside this assembly.
 */
using Belnotro.AppCloud;
using System;

namespace Belnotro.Main.Management.Domain
{
    public class StoryCategoryCollection : BaseCollection<Category>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the StoryCategoryCollection class.
        /// </summary>
        internal StoryCategoryCollection() { }
        #endregion

        #region Overrides
        public override void Insert(int index, Category item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // This check sits in Insert, so every insertion that goes through this override is
            // filtered.
            if (item.ItemType != ItemType.Story)
            {
                throw new ArgumentException("Only Items of type Story can be added to this collection");
            }
            base.Insert(index, item);
        }
        #endregion
    }
}
