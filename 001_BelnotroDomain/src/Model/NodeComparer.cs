/*
 * Orders INode values for sorting by DisplayOrder, falling back to the nodes' own CompareTo when
 * the orders tie.
 */
using System;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Model
{
    /// <summary>
    /// 
    /// </summary>
    /// <remarks>
    /// </remarks>
    public static class NodeComparer
    {
        public static int CompareByDisplayOrder(INode itemA, INode itemB)
        {
            // Nulls sort before any node, and two nulls compare equal.
            if(itemA == null)
            {
                if (itemB == null) return 0;
                else return -1;
            }

            if (itemB == null)
                return 1;

            int itemAValue = itemA.DisplayOrder;
            int itemBValue = itemB.DisplayOrder;

            if (itemAValue > itemBValue)
            {
                return 1;                
            }
            if (itemAValue < itemBValue)
            {
                return -1;
            }
            // Equal DisplayOrder values, such as 3 and 3, defer to INode's own comparison to
            // decide the order.
            return itemA.CompareTo(itemB);
        }
        
    }
}
