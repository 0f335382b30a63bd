// Stand-in for Stride's UI system, which NuGet does not serve here: element trees, no drawing.
using System;
using System.Collections.Generic;
using Stride.UI.Events;

namespace Stride.UI
{
    public class UIElement
    {
        public string Name { get; set; }
        public float Opacity { get; set; } = 1;
        internal virtual IEnumerable<UIElement> VisualChildren => Array.Empty<UIElement>();
    }

    public class UIPage
    {
        public UIElement RootElement { get; set; }
    }

    public static class VisualTreeHelper
    {
        /// <summary>Depth-first search below <paramref name="source"/> for an element of that type and name.</summary>
        public static T FindVisualChildOfType<T>(UIElement source, string name) where T : UIElement
        {
            foreach (var child in source.VisualChildren)
            {
                var found = child is T match && match.Name == name ? match : FindVisualChildOfType<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

namespace Stride.UI.Panels
{
    public class StackPanel : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        internal override IEnumerable<UIElement> VisualChildren => Children;
    }
}

namespace Stride.UI.Controls
{
    public class Slider : UIElement
    {
        public float Maximum { get; set; } = 1;
        public float Value { get; set; }
    }

    public class ImageElement : UIElement
    {
    }

    public class EditText : UIElement
    {
        public string Text { get; set; } = "";
    }

    public class Button : UIElement
    {
        public event EventHandler<RoutedEventArgs> Click;

        /// <summary>What the host's pointer does when it clicks the button.</summary>
        public void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
    }
}

namespace Stride.UI.Events
{
    public class RoutedEventArgs : EventArgs
    {
    }
}
