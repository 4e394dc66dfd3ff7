// Stand-in for the Windows Phone runtime's pages, frame and application service (Microsoft.Phone and
// System.Windows.Navigation): the host opens pages by their XAML's URI and raises the app's lifetime events.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class Pivot : FrameworkElement
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public event EventHandler Launching;
        public event EventHandler Closing;
        public event EventHandler Deactivated;

        public void Launch()
        {
            Launching?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the app as the phone does: Closing, then the settings are saved to their file and
        /// the process ends, so the next launch reads them from the file.
        /// </summary>
        public void Close()
        {
            Closing?.Invoke(this, EventArgs.Empty);
            IsolatedStorageSettings.ApplicationSettings.Save();
            IsolatedStorageSettings.Unload();
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public sealed class NavigationService
    {
        private readonly Stack<PhoneApplicationPage> pages = new Stack<PhoneApplicationPage>();

        /// <summary>The page on screen.</summary>
        public object Content
        {
            get { return pages.Peek(); }
        }

        /// <summary>Opens the page of a XAML file, "/SettingsPage.xaml" being the class SettingsPage of the application's namespace.</summary>
        public bool Navigate(Uri source)
        {
            var app = Application.Current.GetType();
            var name = app.Namespace + "." + Path.GetFileNameWithoutExtension(source.OriginalString);
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.Assembly.GetType(name, true));
            page.NavigationService = this;
            pages.Push(page);
            page.OnNavigatedTo(new NavigationEventArgs());
            return true;
        }

        /// <summary>The back key.</summary>
        public void GoBack()
        {
            pages.Pop();
            pages.Peek().OnNavigatedTo(new NavigationEventArgs());
        }
    }
}
