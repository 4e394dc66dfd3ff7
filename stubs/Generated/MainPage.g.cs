// Stand-in for what the phone SDK generates from MainPage.xaml: its named elements and their handlers.
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace 芒果新闻
{
    public partial class MainPage
    {
        internal Pivot m_Columns;
        internal Button m_Settings;

        public void InitializeComponent()
        {
            m_Columns = new Pivot();
            m_Columns.Tap += News_Tap;
            m_Settings = new Button();
            m_Settings.Click += Settings_Click;
        }
    }
}
