using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSettingUnsupportedView : UserControl
    {
        public BlockSettingUnsupportedView()
        {
            InitializeComponent();
        }
    }
}
