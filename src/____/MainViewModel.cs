/*
 * Holds the app-wide lists of news columns and keeps them in the application's isolated-storage
 * settings. NewsColumn holds the subscribed columns and UnSubscribedNewsColumn the rest.
 * LoadSettings either rebuilds both lists from stored "name,url" strings or, when the IsFirstRun
 * key is absent, fills in built-in defaults and stores them. SaveSettings writes the current lists
 * back under the same two keys. CurrentViewNews and NewsListBoxMargin raise PropertyChanged only
 * when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Windows;

namespace 芒果新闻
{
    /// <summary>
    /// SettingsPage edits NewsColumn and UnSubscribedNewsColumn through App.ViewModel, and
    /// SaveSettings stores whatever membership the two lists have at the moment it is called.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        public MainViewModel()
        {
            // Both lists are created here and never reassigned, so LoadSettings clears and refills
            // them in place and views bound to them stay attached.
            NewsColumn = new ObservableCollection<NewsColumnViewModel>();
            UnSubscribedNewsColumn = new ObservableCollection<NewsColumnViewModel>();
        }


        /// <summary>
        /// A collection for NewsColumnViewModel objects.
        /// </summary>
        public ObservableCollection<NewsColumnViewModel> NewsColumn { get; private set; }
        /// <summary>
        /// Columns the user has not subscribed to; SettingsPage moves items between this list and
        /// NewsColumn.
        /// </summary>
        public ObservableCollection<NewsColumnViewModel> UnSubscribedNewsColumn { get; private set; }
        private ANewsViewModel _currentViewNews;
        public ANewsViewModel CurrentViewNews
        {
            get { return _currentViewNews; }
            set
            {
                // Reference comparison: assigning the same ANewsViewModel instance again raises no
                // event.
                if (value != _currentViewNews)
                {
                    _currentViewNews = value;
                    NotifyPropertyChanged("CurrentViewNews");
                }
            }
        }

        /// <summary>
        /// Left 20, top 0, right 0, bottom 160, in Thickness's left, top, right, bottom order.
        /// </summary>
        private Thickness _newsListboxMargin = new Thickness(20,0,0,160);
        public Thickness NewsListBoxMargin
        {
            get { return _newsListboxMargin; }
            // Thickness compares all four sides, so assigning an equal margin raises no
            // PropertyChanged.
            set { if (value != _newsListboxMargin) { _newsListboxMargin = value; NotifyPropertyChanged("NewsListBoxMargin"); } }
        }

        /// <summary>
        /// Sample ViewModel property; this property is used to store view specific data in this class.
        /// </summary>
        private string _sampleProperty = "Sample Runtime Property Value";
        public string SampleProperty
        {
            get
            {
                return _sampleProperty;
            }
            set
            {
                if (value != _sampleProperty)
                {
                    _sampleProperty = value;
                    NotifyPropertyChanged("SampleProperty");
                }
            }
        }

        /// <summary>
        /// A data binding source property whose value is true when data has been
        /// loaded and otherwise is false.
        /// </summary>
        public bool IsDataLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Marks the data as loaded.
        /// </summary>
        public void LoadData()
        {
            // Only sets the flag; the column lists are filled by LoadSettings, not by this call.
            IsDataLoaded = true;
        }


        /// <summary>
        /// Flattens each column to "ColText,ColURL" text, so a column named 体育 with feed address u
        /// is stored as "体育,u", and LoadSettings later splits it back on the comma.
        /// </summary>
        public void SaveSettings()
        {
            //保存我的频道
            List<string> columnStrings = new List<string>();

            foreach (var item in NewsColumn)
            {
                columnStrings.Add(string.Format("{0},{1}", item.ColText, item.ColURL));
            }
            // The indexer adds the key or replaces its old value, so repeated saves overwrite the
            // previous list instead of failing as Add would.
            IsolatedStorageSettings.ApplicationSettings["NewsColumn"] = columnStrings;

            //保存未订阅的
            List<string> unSubColumnStrings = new List<string>();

            foreach (var item in UnSubscribedNewsColumn)
            {
                unSubColumnStrings.Add(string.Format("{0},{1}", item.ColText, item.ColURL));
            }
            // Same format, under the second key that LoadSettings reads for the unsubscribed list.
            IsolatedStorageSettings.ApplicationSettings["UnSubNewsColumn"] = unSubColumnStrings;


        }

        /// <summary>
        /// 加载设置
        /// </summary>
        public void LoadSettings()
        {
            //false means first run
            if (IsolatedStorageSettings.ApplicationSettings.Contains("IsFirstRun"))
            {
                //recover sub.
                List<string> columnStrings = IsolatedStorageSettings.ApplicationSettings["NewsColumn"] as List<string>;
                // Clearing before refilling keeps a second LoadSettings call from duplicating
                // columns, while the same collection instance is kept.
                NewsColumn.Clear();
                foreach (var item in columnStrings)
                {
                    // Only the first two comma-separated parts are used: "体育,u" gives ColText 体育
                    // and ColURL u.
                    var parts = item.Split(',');
                    // A rebuilt column starts with an empty News list until UpdateNews is called
                    // on it.
                    NewsColumn.Add(new NewsColumnViewModel()
                    {
                        ColText = parts[0],
                        ColURL = parts[1]
                    });
                }
                //recover unSubed
                List<string> unSubColumnStrings = IsolatedStorageSettings.ApplicationSettings["UnSubNewsColumn"] as List<string>;
                // Same rebuild for the unsubscribed list, from its own key.
                UnSubscribedNewsColumn.Clear();
                foreach (var item in unSubColumnStrings)
                {
                    var parts = item.Split(',');
                    UnSubscribedNewsColumn.Add(new NewsColumnViewModel()
                    {
                        ColText = parts[0],
                        ColURL = parts[1]
                    });
                }
            }
            else
            {
                //first run , create reference.
                IsolatedStorageSettings.ApplicationSettings.Add("IsFirstRun", true);
                //默认加载的新闻频道
                NewsColumn.Add(new NewsColumnViewModel(){ColText="新闻",
                    ColURL="http://news.163.com/special/00011K6L/rss_newstop.xml"});
                // Default subscribed columns, added in the order NewsColumn will list them.
                NewsColumn.Add(new NewsColumnViewModel() {ColText = "科技",
                    ColURL = "http://tech.163.com/special/000944OI/headlines.xml"
                });
                NewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "手机",
                    ColURL = "http://tech.163.com/mobile/special/001144R8/mobile163.xml"
                });
                NewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "体育",
                    ColURL = "http://sports.163.com/special/00051K7F/rss_sportslq.xml"
                });
                NewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "娱乐",
                    ColURL = "http://ent.163.com/special/00031K7Q/rss_toutiao.xml"
                });
                NewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "财经",
                    ColURL = "http://money.163.com/special/00252EQ2/toutiaorss.xml"
                });
                NewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "数码",
                    ColURL = "http://tech.163.com/digi/special/00161K7K/rss_digixj.xml"
                });
                
                //未订阅
                UnSubscribedNewsColumn.Add(new NewsColumnViewModel() { ColText = "女性",
                    ColURL = "http://lady.163.com/special/00261R8C/ladyrss1.xml" });
                // These defaults start out unsubscribed; SettingsPage can move them into
                // NewsColumn.
                UnSubscribedNewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "房产",
                    ColURL = "http://gz.house.163.com/special/00873E0M/rss.xml"
                });
                UnSubscribedNewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "游戏",
                    ColURL = "http://game.163.com/special/003144N4/rss_gametop.xml"
                });
                UnSubscribedNewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "读书",
                    ColURL = "http://book.163.com/special/0092451H/rss_online.xml"
                });
                UnSubscribedNewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "汽车",
                    ColURL = "http://auto.163.com/special/00081K7D/rsstoutiao.xml"
                });
                UnSubscribedNewsColumn.Add(new NewsColumnViewModel()
                {
                    ColText = "旅游",
                    ColURL = "http://travel.163.com/special/00061K7R/rss_hline.xml"
                });

                //save to isolate storage;
                List<string> columnStrings = new List<string>();

                // The defaults are stored in the same "ColText,ColURL" form that SaveSettings
                // writes. On the next LoadSettings the IsFirstRun key is found, so the first
                // branch reads them back.
                foreach (var item in NewsColumn)
                {
                    columnStrings.Add(string.Format("{0},{1}", item.ColText, item.ColURL));
                }
                // Add throws if the key already exists; this branch runs only when IsFirstRun was
                // missing.
                IsolatedStorageSettings.ApplicationSettings.Add("NewsColumn", columnStrings);

                //保存未订阅的频道
                List<string> unSubColumnStrings = new List<string>();

                foreach (var item in UnSubscribedNewsColumn)
                {
                    unSubColumnStrings.Add(string.Format("{0},{1}", item.ColText, item.ColURL));
                }
                IsolatedStorageSettings.ApplicationSettings.Add("UnSubNewsColumn", unSubColumnStrings);

            }
            
            
            
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        // Used to notify Silverlight that a property has changed.
        private void NotifyPropertyChanged(String propertyName)
        {
            // The handler is copied to a local so that one removed after the null check is not
            // invoked through a null field.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
