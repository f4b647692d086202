using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting04hView : UserControl
    {
        public BlockSetting04hView()
        {
            InitializeComponent();
        }
    }
}
