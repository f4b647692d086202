using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting06hView : UserControl
    {
        public BlockSetting06hView()
        {
            InitializeComponent();
        }
    }
}
