/*
 * Shows the shared view model's news channels and keeps them current: each time the page appears
 * it loads the data once, if that has not happened yet, and then has every subscribed channel
 * fetch its news again. A tap on a news item marks it read and makes it the current news.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace 芒果新闻
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
            DataContext = App.ViewModel;
        }

        // Runs each time the page is shown, on the way back from SettingsPage too.
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Running this on every arrival, including the return from settings, means a newly
            // subscribed channel gets its news without restarting the app.
            if (!App.ViewModel.IsDataLoaded)
            {
                App.ViewModel.LoadData();
            }
            foreach (var column in App.ViewModel.NewsColumn)
            {
                column.UpdateNews();
            }
        }

        private void News_Tap(object sender, GestureEventArgs e)
        {
            var news = (e.OriginalSource as FrameworkElement).DataContext as ANewsViewModel;
            // A tap that does not land on a news item has no ANewsViewModel as its DataContext, so
            // it changes nothing.
            if (news != null)
            {
                news.HasRead = true;
                App.ViewModel.CurrentViewNews = news;
            }
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/SettingsPage.xaml", UriKind.Relative));
        }
    }
}
