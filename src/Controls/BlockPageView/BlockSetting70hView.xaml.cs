using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting70hView : UserControl
    {
        public BlockSetting70hView()
        {
            InitializeComponent();
        }
    }
}
