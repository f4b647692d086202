using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting08hView : UserControl
    {
        public BlockSetting08hView()
        {
            InitializeComponent();
        }
    }
}
