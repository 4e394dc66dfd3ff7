using System;
using System.Windows;
using Microsoft.Phone.Shell;

namespace 芒果新闻
{
    public class App : Application
    {
        /// <summary>
        /// The one MainViewModel that the pages bind to.
        /// </summary>
        public static MainViewModel ViewModel { get; private set; }

        public App()
        {
            ViewModel = new MainViewModel();
            var service = new PhoneApplicationService();
            service.Launching += Application_Launching;
            service.Closing += Application_Closing;
            service.Deactivated += Application_Closing;
            ApplicationLifetimeObjects.Add(service);
        }

        private void Application_Launching(object sender, EventArgs e)
        {
            ViewModel.LoadSettings();
        }

        // Runs when the app is closed or deactivated.
        private void Application_Closing(object sender, EventArgs e)
        {
            ViewModel.SaveSettings();
        }
    }
}
