using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belnotro.WpfControls
{
    /// <summary>
    /// The transparent, borderless window that a tooltip or arrow hint is drawn into. It closes
    /// itself when the hint it shows has completed.
    /// </summary>
    public class VisualHintsOverlay : Window
    {
        Canvas _canvas = new Canvas();

        public VisualHintsOverlay()
        {
            WindowStyle = WindowStyle.None;
            // AllowsTransparency needs WindowStyle.None and must be set before the window is first
            // shown; otherwise WPF throws when the window is shown.
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ShowInTaskbar = false;
            Topmost = true;
            // The overlay opens without taking focus from the window the user is working in, and
            // Topmost keeps it drawn above that window.
            ShowActivated = false;
            Content = _canvas;
        }

        public void ShowTooltip(string titleText, string bodyText, int duration, int width, Point centerPosition)
        {
            TooltipHint tooltip = new TooltipHint();
            tooltip.TitleText = titleText;
            tooltip.BodyText = bodyText;
            tooltip.Duration = duration;
            tooltip.Width = width;
            tooltip.CenterPosition = centerPosition;
            // Completed closes the whole overlay, including any other hint added to the same
            // canvas.
            tooltip.Completed += delegate(Object sender, EventArgs e) { Close(); };
            _canvas.Children.Add(tooltip);
            tooltip.Show();
        }

        public void ShowArrow(SwoopingArrow.Direction swoopDirection, int duration, Point origin)
        {
            SwoopingArrow arrow = new SwoopingArrow();
            arrow.SwoopDirection = swoopDirection;
            arrow.Duration = duration;
            arrow.Origin = origin;
            arrow.Completed += delegate(Object sender, EventArgs e) { Close(); };
            _canvas.Children.Add(arrow);
            arrow.Show();
        }
    }
}
