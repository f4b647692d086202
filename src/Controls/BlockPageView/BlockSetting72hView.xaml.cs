using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting72hView : UserControl
    {
        public BlockSetting72hView()
        {
            InitializeComponent();
        }
    }
}
