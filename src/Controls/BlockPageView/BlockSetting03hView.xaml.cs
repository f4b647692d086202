using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting03hView : UserControl
    {
        public BlockSetting03hView()
        {
            InitializeComponent();
        }
    }
}
