// Stand-in for the Windows Phone runtime's System.Windows types that 芒果新闻 uses: no rendering, only
// the values, the application object and the events that its pages and view models call.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows
{
    public readonly record struct Thickness(double Left, double Top, double Right, double Bottom);

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();
    }

    public class FrameworkElement
    {
        public object DataContext { get; set; }

        public event EventHandler<GestureEventArgs> Tap;

        /// <summary>A tap on this element, or on one inside it, which e.OriginalSource names.</summary>
        public void OnTap(GestureEventArgs e)
        {
            Tap?.Invoke(this, e);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Controls
{
    public class ListBox : FrameworkElement
    {
        public IList SelectedItems { get; } = new List<object>();
    }

    public class Button : FrameworkElement
    {
        public event RoutedEventHandler Click;

        /// <summary>A tap on the button.</summary>
        public void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}
