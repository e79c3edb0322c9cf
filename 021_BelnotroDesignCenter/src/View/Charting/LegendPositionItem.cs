/*
 * Wraps a RichChart legend position as an item that compares equal by position and displays
 * without its enum prefix.
 */
using System;

namespace Belnotro.DesignCenter.View.Charting
{
    public class LegendPositionItem
    {
        public RichChart.LegendPositionEnum Position;

        public LegendPositionItem(RichChart.LegendPositionEnum position)
        {
            Position = position;
        }

        public override bool Equals(object obj)
        {
            LegendPositionItem position = obj as LegendPositionItem;
            // Null or non-LegendPositionItem objects are never equal.
            return position == null ? false : Position == position.Position;
        }

        public override string ToString()
        {
            // A member named rcLegendPosTop would display as "Top".
            return Position.ToString().Replace("rcLegendPos", "");
        }
    }
}
