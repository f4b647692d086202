using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting02hView : UserControl
    {
        public BlockSetting02hView()
        {
            InitializeComponent();
        }
    }
}
