using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Phone.Shell;
using Xunit;

// The app's settings and its UI thread are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 芒果新闻.Tests
{
    /// <summary>What the tests do in the phone's place: launch and close the app, run its UI thread, serve its feeds.</summary>
    internal static class Phone
    {
        private static readonly string Feeds = Directory.CreateTempSubdirectory().FullName;

        static Phone()
        {
            var proxy = FeedProxy.Create(new[] { "--urls", "http://127.0.0.1:0", "--feeds", Feeds });
            proxy.StartAsync().Wait();
            WebRequest.DefaultWebProxy = new WebProxy(proxy.Urls.First());
        }

        public static void FirstLaunch()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.Remove();
            }
            Launch();
        }

        public static void Launch()
        {
            new App();
            PhoneApplicationService.Current.Launch();
        }

        public static void Close()
        {
            PhoneApplicationService.Current.Close();
        }

        /// <summary>Does the action on the UI thread, then runs that thread until the news requests are answered.</summary>
        public static void OnUiThread(Action action)
        {
            var previous = SynchronizationContext.Current;
            var ui = new DispatcherSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                action();
                ui.RunUntilIdle(TimeSpan.FromSeconds(2));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Lays out the feed at a site's URL as a GB2312 RSS file holding these items (FeedProxy.Create registered GB2312).</summary>
        public static void WriteFeed(string url, string items)
        {
            var path = Path.Combine(Feeds, url.Substring("http://".Length));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Encoding.GetEncoding("gb2312").GetBytes(
                "<?xml version=\"1.0\" encoding=\"gb2312\"?><rss version=\"2.0\"><channel>" + items + "</channel></rss>"));
        }
    }
}
