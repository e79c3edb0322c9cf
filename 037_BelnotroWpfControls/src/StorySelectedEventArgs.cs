/*
 * Carries the story summary selected when Start is clicked.
 */
using System;

namespace Belnotro.WpfControls
{
    public class StorySelectedEventArgs : EventArgs
    {
        public StorySummary SelectionSummary { get; set; }
    }
}
