using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting61hView : UserControl
    {
        public BlockSetting61hView()
        {
            InitializeComponent();
        }
    }
}
