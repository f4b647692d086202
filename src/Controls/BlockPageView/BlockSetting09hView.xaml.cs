using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting09hView : UserControl
    {
        public BlockSetting09hView()
        {
            InitializeComponent();
        }
    }
}
