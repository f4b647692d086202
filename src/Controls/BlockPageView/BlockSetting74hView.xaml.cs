using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting74hView : UserControl
    {
        public BlockSetting74hView()
        {
            InitializeComponent();
        }
    }
}
