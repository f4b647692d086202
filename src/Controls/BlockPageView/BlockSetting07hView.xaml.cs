using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting07hView : UserControl
    {
        public BlockSetting07hView()
        {
            InitializeComponent();
        }
    }
}
