using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting05hView : UserControl
    {
        public BlockSetting05hView()
        {
            InitializeComponent();
        }
    }
}
