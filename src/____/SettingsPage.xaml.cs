/*
 * Code-behind for the page where columns are subscribed or unsubscribed. It binds to the shared
 * view model, and its two buttons move the selected entries between App.ViewModel.NewsColumn and
 * UnSubscribedNewsColumn.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace 芒果新闻
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            DataContext = App.ViewModel;
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItems is copied with ToList before looping, because moving an item out of
            // the bound list can change that selection while it is being enumerated.
            foreach (var item in m_SubscribedList.SelectedItems.Cast<object>().ToList())
            {
                App.ViewModel.UnSubscribedNewsColumn.Add(item as NewsColumnViewModel);
                App.ViewModel.NewsColumn.Remove(item as NewsColumnViewModel);
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in m_UnSubscribedList.SelectedItems.Cast<object>().ToList())
            {
                App.ViewModel.NewsColumn.Add(item as NewsColumnViewModel);
                App.ViewModel.UnSubscribedNewsColumn.Remove(item as NewsColumnViewModel);
            }
        }
    }
}
