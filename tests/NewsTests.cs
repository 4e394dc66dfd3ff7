/*
 * Serves a GB2312 feed through the proxy and checks that UpdateNews turns each item into a news
 * entry with its title, link and summary. A second feed then replaces the first one's news, and
 * its channel image adds no entry of its own.
 */
using Xunit;

namespace 芒果新闻.Tests
{
    public class NewsTests
    {
        private const string Url = "http://news.163.com/special/00011K6L/rss_newstop.xml";

        [Fact]
        public void UpdateNewsReadsEveryFieldOfAFeedWithoutWhiteSpaceAndReplacesTheOldNews()
        {
            // The description is escaped twice, so the expected summary also shows the HTML
            // entities decoded into text.
            Phone.WriteFeed(Url,
                "<item><title>地铁新线开通</title><link>http://news.163.com/1.html</link>" +
                "<description>&amp;lt;b&amp;gt;全长&amp;lt;/b&amp;gt;&amp;nbsp;二十公里</description></item>" +
                "<item><title>多地降温</title><link>http://news.163.com/2.html</link><description>注意保暖</description></item>");
            var column = new NewsColumnViewModel { ColURL = Url };
            Phone.OnUiThread(column.UpdateNews);
            Assert.Equal(2, column.News.Count);
            Assert.Equal(("地铁新线开通", "http://news.163.com/1.html", "<b>全长</b> 二十公里"),
                (column.News[0].Title, column.News[0].URL, column.News[0].Shorts));
            Assert.Equal(("多地降温", "http://news.163.com/2.html", "注意保暖"),
                (column.News[1].Title, column.News[1].URL, column.News[1].Shorts));

            // A channel image before the first item: its fields belong to no news.
            Phone.WriteFeed(Url, "<image><title>网易新闻</title><link>http://news.163.com/</link><description>图标</description></image>" +
                "<item><title>新消息</title><link>http://news.163.com/3.html</link><description>正文</description></item>");
            // The earlier two entries must be gone, which proves an update replaces the news
            // rather than adding to it. The image's fields come before any item, so they belong to
            // no entry.
            Phone.OnUiThread(column.UpdateNews);
            Assert.Equal("新消息", Assert.Single(column.News).Title);
        }
    }
}
