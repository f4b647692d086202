using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting62hView : UserControl
    {
        public BlockSetting62hView()
        {
            InitializeComponent();
        }
    }
}
