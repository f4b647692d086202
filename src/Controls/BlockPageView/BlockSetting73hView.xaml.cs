using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting73hView : UserControl
    {
        public BlockSetting73hView()
        {
            InitializeComponent();
        }
    }
}
