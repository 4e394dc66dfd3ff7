// Stand-in for the phone: launches 芒果新闻, shows its pages on one UI thread, prints what the page on
// screen shows and does the user's taps, given in order as arguments:
//   subscribe NAME | unsubscribe NAME | open NAME N (the N-th news of a channel)
// At the end it closes the app, which saves its settings.
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Shell;
using 芒果新闻;

var ui = new DispatcherSynchronizationContext();
SynchronizationContext.SetSynchronizationContext(ui);
new App();
PhoneApplicationService.Current.Launch();
var frame = new NavigationService();
frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
ShowMainPage();
for (int i = 0; i < args.Length; i += 2)
{
    var main = (MainPage)frame.Content;
    if (args[i] == "open")
    {
        var news = App.ViewModel.NewsColumn.First(c => c.ColText == args[i + 1]).News[int.Parse(args[i + 2]) - 1];
        Console.WriteLine($"> 打开 {args[i + 1]} 的第 {args[i + 2]} 条新闻");
        main.m_Columns.OnTap(new GestureEventArgs { OriginalSource = new FrameworkElement { DataContext = news } });
        i++;
    }
    else
    {
        main.m_Settings.OnClick();
        var settings = (SettingsPage)frame.Content;
        var subscribe = args[i] == "subscribe";
        var list = subscribe ? settings.m_UnSubscribedList : settings.m_SubscribedList;
        list.SelectedItems.Add((subscribe ? App.ViewModel.UnSubscribedNewsColumn : App.ViewModel.NewsColumn).First(c => c.ColText == args[i + 1]));
        Console.WriteLine($"> 设置: {(subscribe ? "订阅" : "取消订阅")} {args[i + 1]}");
        (subscribe ? settings.button1 : settings.button2).OnClick();
        Console.WriteLine("已订阅: " + string.Join(" ", App.ViewModel.NewsColumn.Select(c => c.ColText)));
        Console.WriteLine("未订阅: " + string.Join(" ", App.ViewModel.UnSubscribedNewsColumn.Select(c => c.ColText)));
        frame.GoBack();
    }
    ShowMainPage();
}
PhoneApplicationService.Current.Close();

void ShowMainPage()
{
    ui.RunUntilIdle(TimeSpan.FromSeconds(2));
    foreach (var column in App.ViewModel.NewsColumn)
    {
        Console.WriteLine($"[{column.ColText}]");
        foreach (var news in column.News)
        {
            Console.WriteLine($"  {(news.HasRead ? "✓" : "·")} {news.Title}: {news.Shorts}");
        }
    }
    var current = App.ViewModel.CurrentViewNews;
    Console.WriteLine(current == null ? "当前: (无)" : $"当前: {current.Title}: {current.Shorts}");
}
