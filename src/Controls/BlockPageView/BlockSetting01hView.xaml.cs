using System.Windows.Controls;

namespace BlockEditor2.Controls.BlockPageView
{
    public partial class BlockSetting01hView : UserControl
    {
        public BlockSetting01hView()
        {
            InitializeComponent();
        }
    }
}
