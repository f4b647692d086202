using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting76hView : UserControl
    {
        public BlockSetting76hView()
        {
            InitializeComponent();
        }
    }
}
