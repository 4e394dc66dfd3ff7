/*
 * Drives the app as the phone would, with Phone launching, closing and relaunching it. The tests
 * check the channel lists that the first launch creates, that moves made on the settings page
 * survive a relaunch, and that tapping a news item on the main page marks it read and makes it
 * current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using Xunit;

namespace 芒果新闻.Tests
{
    public class AppTests
    {
        private static string[] Names(IEnumerable<NewsColumnViewModel> columns)
        {
            return columns.Select(c => c.ColText).ToArray();
        }

        /// <summary>
        /// Close saves the settings and drops them from memory, so the Launch that follows rebuilds
        /// both lists from the saved file. The final Close saves again for whatever test runs next.
        /// </summary>
        private static void AssertTheNextLaunchShowsTheSameLists()
        {
            var subscribed = Names(App.ViewModel.NewsColumn);
            var unsubscribed = Names(App.ViewModel.UnSubscribedNewsColumn);
            Phone.Close();
            Phone.Launch();
            Assert.Equal(subscribed, Names(App.ViewModel.NewsColumn));
            Assert.Equal(unsubscribed, Names(App.ViewModel.UnSubscribedNewsColumn));
            Phone.Close();
        }

        [Fact]
        public void FirstLaunchSeedsTheChannelsAndTheNextLaunchReadsThemBack()
        {
            // FirstLaunch removes the application's store first, so these counts come from the
            // app's built-in defaults and not from an earlier test.
            Phone.FirstLaunch();
            var subscribed = Names(App.ViewModel.NewsColumn);
            var unsubscribed = Names(App.ViewModel.UnSubscribedNewsColumn);
            Assert.Equal(7, subscribed.Length);
            Assert.Equal(("新闻", "数码"), (subscribed.First(), subscribed.Last()));
            Assert.Equal(6, unsubscribed.Length);
            Assert.Equal(("女性", "旅游"), (unsubscribed.First(), unsubscribed.Last()));
            AssertTheNextLaunchShowsTheSameLists();
        }

        [Fact]
        public void SettingsPageMovesChannelsAndTheNextLaunchKeepsTheMoves()
        {
            Phone.FirstLaunch();
            var vm = App.ViewModel;
            var page = new SettingsPage();
            // Before the move the unsubscribed list reads 女性 房产 游戏 读书 汽车 旅游. Selecting indices 0
            // and 2 and clicking button1 appends 女性 and 游戏 after the seven subscribed channels, in
            // selection order, and leaves the other four in their order.
            page.m_UnSubscribedList.SelectedItems.Add(vm.UnSubscribedNewsColumn[0]);
            page.m_UnSubscribedList.SelectedItems.Add(vm.UnSubscribedNewsColumn[2]);
            page.button1.OnClick();
            Assert.Equal(new[] { "女性", "游戏" }, Names(vm.NewsColumn).Skip(7));
            Assert.Equal(new[] { "房产", "读书", "汽车", "旅游" }, Names(vm.UnSubscribedNewsColumn));

            // Index 3 of the subscribed list is 体育. Button2 moves it to the end of the
            // unsubscribed list.
            page.m_SubscribedList.SelectedItems.Add(vm.NewsColumn[3]);
            page.button2.OnClick();
            Assert.DoesNotContain("体育", Names(vm.NewsColumn));
            Assert.Equal("体育", vm.UnSubscribedNewsColumn.Last().ColText);
            AssertTheNextLaunchShowsTheSameLists();
        }

        [Fact]
        public void MainPageShowsEachChannelsNewsAndATappedNewsIsReadAndCurrent()
        {
            Phone.FirstLaunch();
            foreach (var column in App.ViewModel.NewsColumn)
            {
                // Gives every subscribed channel's URL a feed with a single item, so each
                // channel's one title shows where its news came from.
                Phone.WriteFeed(column.ColURL, "<item><title>" + column.ColText + "头条</title><link>http://163.com/1.html</link><description>摘要</description></item>");
            }
            var frame = new NavigationService();
            // OnNavigatedTo starts each channel's update. Navigating inside OnUiThread lets those
            // requests finish before the asserts run.
            Phone.OnUiThread(() => frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative)));
            var page = (MainPage)frame.Content;
            Assert.Same(App.ViewModel, page.DataContext);
            Assert.All(App.ViewModel.NewsColumn, c => Assert.Equal(c.ColText + "头条", Assert.Single(c.News).Title));

            var news = App.ViewModel.NewsColumn[1].News[0];
            // The tap goes through News_Tap with a source element whose DataContext is the news
            // item.
            page.m_Columns.OnTap(new GestureEventArgs { OriginalSource = new FrameworkElement { DataContext = news } });
            Assert.True(news.HasRead);
            Assert.Same(news, App.ViewModel.CurrentViewNews);
            Phone.Close();
        }
    }
}
