// Stand-in for what the phone SDK generates from SettingsPage.xaml: its named elements and their Click handlers.
using System.Windows.Controls;

namespace 芒果新闻
{
    public partial class SettingsPage
    {
        internal ListBox m_SubscribedList;
        internal Button button1;
        internal Button button2;
        internal ListBox m_UnSubscribedList;

        public void InitializeComponent()
        {
            m_SubscribedList = new ListBox();
            button1 = new Button();
            button1.Click += button1_Click;
            button2 = new Button();
            button2.Click += button2_Click;
            m_UnSubscribedList = new ListBox();
        }
    }
}
