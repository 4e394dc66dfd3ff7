/*
 * Turns a column's RSS feed into a list of article view models that a view can bind to. UpdateNews
 * takes the calling thread's SynchronizationContext and starts an asynchronous web request built
 * from ColURL. OnRecevied runs when the response arrives, reads the XML node by node and hands
 * every change to News back to that context. Each item element adds a blank ANewsViewModel, and
 * the title, link and description elements inside it fill the entry added last. Both view model
 * classes raise PropertyChanged only when a setter gets a value different from the stored one.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Xml;
using System.IO;

namespace 芒果新闻
{
    /// <summary>
    /// 一条新闻
    /// </summary>
    public class ANewsViewModel : INotifyPropertyChanged
    {
        //标题
        private string _title = string.Empty;
        public string Title
        {
            get { return _title; }
            set
            {
                if (value != _title)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }
        //短描述
        private string _shorts = string.Empty;
        public string Shorts
        {
            get { return _shorts; }
            set
            {
                if (value != _shorts)
                {
                    _shorts = value;
                    NotifyPropertyChanged("Shorts");
                }
            }
        }
        //地址
        private string _URL = string.Empty;
        public string URL
        {
            get { return _URL; }
            set
            {
                if (value != _URL)
                {
                    _URL = value;
                    NotifyPropertyChanged("URL");
                }
            }
        }
        /// <summary>
        /// 新闻是否已读 
        /// </summary>
        private bool _HasRead;
        /// <summary>
        /// Nothing in this file sets HasRead; like the other setters, it notifies only when the
        /// flag actually flips.
        /// </summary>
        public bool HasRead
        {
            get { return _HasRead; }
            set { if (value != _HasRead) { _HasRead = value; NotifyPropertyChanged("HasRead"); } }
        }
        #region INotifyPropertyChanged Members

        // Used to notify Silverlight that a property has changed.
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }


    /// <summary>
    /// 一个新闻栏目的包装
    /// </summary>
    public class NewsColumnViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// News is created once and never replaced, so a view bound to a column keeps the same
        /// collection while OnRecevied clears and refills it.
        /// </summary>
        public NewsColumnViewModel()
        {
            News = new ObservableCollection<ANewsViewModel>();
        }

        public ObservableCollection<ANewsViewModel> News { get; private set; }

        private string _colText = string.Empty;
        public string ColText
        {
            get { return _colText; }
            set
            {
                if (value != _colText)
                {
                    _colText = value;
                    NotifyPropertyChanged("ColText");
                }
            }
        }

        private string _ColURL = string.Empty;
        public string ColURL
        {
            get { return _ColURL; }
            set { if (value != _ColURL) { _ColURL = value; NotifyPropertyChanged("ColURL"); } }
        }

        // The UI thread's context, taken in UpdateNews; OnRecevied updates News through it.
        private SynchronizationContext sc;

        /// <summary>
        /// Call this from the thread that should receive changes to News, normally the UI thread,
        /// because the SynchronizationContext taken here is the one OnRecevied sends its work to.
        /// </summary>
        public void UpdateNews()
        {
            sc = SynchronizationContext.Current;
            // The column's feed address is appended as the url query value of a fixed proxy
            // address. The request object itself travels as the async state so the callback can
            // end it.
            WebRequest GetNews = WebRequest.Create("http://feedproxy.example/GBKTOUTF8.php?url="+ColURL);
            GetNews.BeginGetResponse(new AsyncCallback(OnRecevied), GetNews);
        }
        /// <summary>
        /// 解析XML
        /// </summary>
        /// <param name="result"></param>
        private void OnRecevied(IAsyncResult result)
        {
            // The cast holds because the request was created for an http address, which gives an
            // HttpWebRequest.
            HttpWebRequest httpRq = (HttpWebRequest)result.AsyncState;
            // EndGetResponse throws on network or HTTP errors; the channel then keeps the news it has.
            HttpWebResponse rp;
            try
            {
                rp = (HttpWebResponse)httpRq.EndGetResponse(result);
            }
            catch (WebException) { return; }
            // Disposing the stream and reader when the using blocks end releases the response.
            using (Stream resposeS = rp.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(resposeS))
                {
                    // The reader pulls nodes one at a time from the response stream; nothing here
                    // loads the whole document first.
                    XmlReader xmlReader =
                        XmlReader.Create(reader, new XmlReaderSettings());
                    // sc is the context that UpdateNews took on the UI thread; the Post and Send calls
                    // below marshal work to that thread.
                    //清空内容区
                    sc.Post((state) =>
                    {
                        // Post queues the clear without waiting, while the Send calls below block
                        // this thread until the UI thread has run them.
                        News.Clear();
                    }, null);
                    //已解析的文章数
                    int i = 0;
                    // The depth-2 element the reader is in; only the children of an item are news fields.
                    string parent = null;
                    // ReadElementContentAsString leaves the reader on the next node, which the
                    // next pass then takes as it is instead of reading past it.
                    bool readAhead = false;
                    // A readAhead flag set in a Send callback is already visible here, because
                    // Send returns only after that callback has finished.
                    while (readAhead || xmlReader.Read())
                    {
                        readAhead = false;
                        const string title = "title";
                        const string shorts = "description";
                        const string link = "link";
                        const string item = "item";
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // With rss at depth 0 and channel at 1, depth 2 holds the
                                // channel's children. Parent therefore becomes item inside an
                                // article, and title or link for the channel's own fields.
                                if (xmlReader.Depth == 2)
                                {
                                    parent = xmlReader.LocalName;
                                }
                                // Each item element adds a blank entry and bumps i, so the i-th
                                // item fills News[i - 1]: the third item has i = 3 and writes to
                                // News[2].
                                if (xmlReader.LocalName == item)
                                {
                                    i++;
                                    sc.Send((state) =>
                                    {
                                        News.Add(new ANewsViewModel());
                                    }, null);
                                }
                                //如果当前节点是item下深度为3的节点,开始解析
                                if (xmlReader.Depth == 3 && parent == item)
                                {
                                    // Only depth-3 children of an item reach here, such as
                                    // rss/channel/item/title. The channel's own title sits at
                                    // depth 2 with parent title, so it never sets an article
                                    // field.
                                    sc.Send((state) =>
                                    {
                                        // The reader is advanced inside the UI callback, and Send
                                        // keeps this loop waiting until that is finished.
                                        switch (xmlReader.LocalName)
                                        {
                                            case title:    //标题
                                                // If reading the title throws, readAhead stays false
                                                // and the entry keeps its empty title.
                                                try
                                                {
                                                    News[i - 1].Title = xmlReader.ReadElementContentAsString();
                                                    readAhead = true;
                                                }
                                                catch (Exception) { }
                                                break;
                                            case link:    //链接
                                                try
                                                {
                                                    // Same pattern for the article link, stored in URL.
                                                    News[i - 1].URL = xmlReader.ReadElementContentAsString();
                                                    readAhead = true;
                                                }
                                                catch (Exception) { }
                                                break;
                                            case shorts:    //描述
                                                try
                                                {
                                                    // The description text is read first and its entity
                                                    // text replaced afterwards, e.g. "a&gt;b" becomes
                                                    // "a>b".
                                                    String s = xmlReader.ReadElementContentAsString();
                                                    readAhead = true;
                                                    // This decodes entities that arrived double-escaped
                                                    // in the description text. "&amp;" is left as it is.
                                                    s = s.Replace("&nbsp;", " ");
                                                    s = s.Replace("&gt;", ">");
                                                    s = s.Replace("&lt;", "<");
                                                    News[i - 1].Shorts = s;
                                                }
                                                catch (Exception)
                                                {
                                                    // A description that cannot be read shows "......",
                                                    // while a failed title or link stays empty.
                                                    News[i - 1].Shorts = "......";
                                                }


                                                break;
                                            // Any other child of an item is left to the outer
                                            // loop, whose next Read moves past it.
                                            default: break;
                                        }
                                    }, null
                                        );
                                }
                                break;
                            // Attribute and Text nodes need no work here; field text is taken only
                            // through ReadElementContentAsString above.
                            case XmlNodeType.Attribute:
                                    break;
                            case XmlNodeType.Text:
                                    break;
                        }
                    }
                }
            }
        }
        #region INotifyPropertyChanged Members

        // Used to notify Silverlight that a property has changed.
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copied to a local before the null check, as in the other view models.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
