using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting75hView : UserControl
    {
        public BlockSetting75hView()
        {
            InitializeComponent();
        }
    }
}
