using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting71hView : UserControl
    {
        public BlockSetting71hView()
        {
            InitializeComponent();
        }
    }
}
