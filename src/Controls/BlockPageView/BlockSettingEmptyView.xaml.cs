using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSettingEmptyView : UserControl
    {
        public BlockSettingEmptyView()
        {
            InitializeComponent();
        }
    }
}
